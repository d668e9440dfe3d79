// Stands in for the Unity player's screen and touch input: the commands a script or a person
// gives the running game.
//   screen                                   print every active object's path, its Text, which objects take taps
//   tap <path>                               click the object (and raise EasyTouch's tap)
//   type <path> <text>                       fill the InputField
//   call <path> <Component>.<Method> [args]  call a public method, as a prefab's button wiring would
//   wait <seconds>                           let the game run
//   drop                                     drop the game's connection to the server (the host's network loss)
//   quit
// A path names objects as `screen` prints them; Name#k is the k-th active child named Name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public sealed partial class Game
    {
        /// <summary>Runs one command line; false when it is "quit".</summary>
        public bool Run(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return true;
            }
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            Console.WriteLine("> " + line);
            try
            {
                switch (command)
                {
                    case "screen":
                        Console.Write(Screen());
                        break;
                    case "tap":
                        Tap(FindOrSay(rest));
                        break;
                    case "type":
                        TypeText(rest);
                        break;
                    case "call":
                        Call(rest);
                        break;
                    case "wait":
                        Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                        break;
                    case "drop":
                        DropConnection();
                        break;
                    case "quit":
                        return false;
                    default:
                        Console.WriteLine("unknown command: " + command);
                        break;
                }
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(command + " failed: " + e.Message);
            }
            catch (Exception e)
            {
                Console.WriteLine(command + " failed: " + e);
            }
            return true;
        }

        /// <summary>Each active object's path, its Text contents, [tap] where it takes taps, [input] for input fields.</summary>
        public string Screen()
        {
            StringBuilder screen = new StringBuilder();
            foreach (GameObject root in Engine.RootObjects.ToList())
            {
                Describe(root.transform, root.name, screen);
            }
            return screen.ToString();
        }

        private static void Describe(Transform transform, string path, StringBuilder screen)
        {
            // scaled to zero is hidden too, as the game's UIUtil.SetScale hides its buttons
            if (!transform.gameObject.activeSelf || transform.localScale == Vector3.zero)
            {
                return;
            }
            screen.Append(path);
            Component[] components = transform.gameObject.GetComponents<Component>();
            if (components.Any(c => c is IPointerClickHandler || c is IPointerDownHandler || c is IPointerUpHandler
                || c is EventTrigger || c is Button || c is Toggle))
            {
                screen.Append(" [tap]");
            }
            foreach (Component component in components)
            {
                if (component is InputField input)
                {
                    screen.Append(" [input] \"" + input.text + "\"");
                }
                else if (component is Text text && !string.IsNullOrEmpty(text.text))
                {
                    screen.Append(" \"" + text.text.Replace("\n", "\\n") + "\"");
                }
            }
            screen.AppendLine();
            Dictionary<string, int> seen = new Dictionary<string, int>();
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (!child.gameObject.activeSelf)
                {
                    continue;
                }
                seen[child.name] = seen.TryGetValue(child.name, out int k) ? k + 1 : 1;
                Describe(child, path + "/" + child.name + (seen[child.name] > 1 ? "#" + seen[child.name] : ""), screen);
            }
        }

        /// <summary>The object at a path as `screen` prints it ("root/child/..."), active ones first; "Name#k" is the
        /// k-th active child of that name, as `screen` numbers them.</summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            Transform found = null;
            foreach (GameObject root in Engine.RootObjects.Where(r => r.name == names[0]).OrderBy(r => !r.activeSelf))
            {
                found = Descend(root.transform, names, 1);
                if (found != null)
                {
                    break;
                }
            }
            return found == null ? null : found.gameObject;
        }

        private static Transform Descend(Transform transform, string[] names, int index)
        {
            if (index == names.Length)
            {
                return transform;
            }
            string name = names[index];
            int hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int k) && k > 0)
            {
                Transform nth = transform.Cast<Transform>()
                    .Where(c => c.gameObject.activeSelf && c.name == name.Substring(0, hash)).Skip(k - 1).FirstOrDefault();
                return nth == null ? null : Descend(nth, names, index + 1);
            }
            Transform inactive = null;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (child.name != name)
                {
                    continue;
                }
                Transform found = Descend(child, names, index + 1);
                if (found != null && found.gameObject.activeInHierarchy)
                {
                    return found;
                }
                inactive = inactive ?? found;
            }
            return inactive;
        }

        // A click as the EventSystem sends it, seen through the 2D map's camera for objects outside the UI, then the
        // same touch as EasyTouch's gesture events, picking the tapped object when it has a collider.
        private static void Tap(GameObject target)
        {
            GameObject mapCamera = GameObject.FindGameObjectWithTag("2DCamera");
            Vector2 screen = PointerInput.Click(target, mapCamera != null ? mapCamera.GetComponents<Camera>().FirstOrDefault() : null);
            // GetComponents: a placeholder's GetComponent would make up the collider
            bool pickable = target.GetComponents<Collider>().Length > 0 || target.GetComponents<Collider2D>().Length > 0;
            EasyTouch.RaiseTap(screen, pickable ? target : null);
        }

        private static GameObject FindOrSay(string path)
        {
            GameObject go = Find(path);
            if (go == null)
            {
                throw new ArgumentException("no object at " + path);
            }
            return go;
        }

        // "<path> <text>": the path is the shortest leading part that names an object (paths may hold spaces).
        private static void TypeText(string rest)
        {
            string path = rest;
            string text = "";
            for (int i = rest.IndexOf(' '); i >= 0; i = rest.IndexOf(' ', i + 1))
            {
                if (Find(rest.Substring(0, i)) != null)
                {
                    path = rest.Substring(0, i);
                    text = rest.Substring(i + 1);
                    break;
                }
            }
            FindOrSay(path).GetComponents<Component>().OfType<InputField>().First().text = text;
        }

        // "<path> <Component>.<Method> [args]": args are converted to the method's parameter types.
        private static void Call(string rest)
        {
            string[] words = rest.Split(' ');
            for (int i = 1; i < words.Length; i++)
            {
                string path = string.Join(" ", words.Take(i));
                int dot = words[i].IndexOf('.');
                GameObject go = dot > 0 ? Find(path) : null;
                if (go == null)
                {
                    continue;
                }
                string componentName = words[i].Substring(0, dot);
                string methodName = words[i].Substring(dot + 1);
                string[] args = words.Skip(i + 1).ToArray();
                Component component = go.GetComponents<Component>().First(c => c.GetType().Name == componentName);
                MethodInfo method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
                object[] values = method.GetParameters().Select((p, n) => ToValue(args[n], p.ParameterType)).ToArray();
                object result = method.Invoke(component, values);
                if (method.ReturnType != typeof(void))
                {
                    Console.WriteLine(result);
                }
                return;
            }
            throw new ArgumentException("expected <path> <Component>.<Method> [args]: " + rest);
        }

        // The host's network loss: the socket under the game's TCP connection closes.
        private static void DropConnection()
        {
            object tcpSocket = FieldOfType(Tiny.Network.NetManager.Instance.Tcp, typeof(Tiny.Network.TcpSocket));
            ((System.Net.Sockets.Socket)FieldOfType(tcpSocket, typeof(System.Net.Sockets.Socket))).Close();
        }

        private static object FieldOfType(object owner, System.Type type)
        {
            return owner.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).First(f => f.FieldType == type).GetValue(owner);
        }

        private static object ToValue(string value, System.Type type)
        {
            if (type.IsEnum)
            {
                return Enum.Parse(type, value);
            }
            if (type == typeof(GameObject))
            {
                return FindOrSay(value);
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
