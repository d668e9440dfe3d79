/*
 * Fills a view's fields with objects found under its transform, then tells the view and each
 * nested panel object that filling is done. AutoInjectUi handles each live view once: it records
 * the view, passes its fields to SetUIComponent, sets the view's obj property to its own
 * GameObject and invokes its OnInjectComplete. Fields of Unity object types are found by their
 * UIPath path, or by their own name when unmarked. Other marked types are created, given their
 * node as obj and filled by SetFieldValue, which recurses through deeper panel classes.
 * fiedsValueList gathers everything filled during one run.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using FastReflectionLib;
using Tiny;
using UnityEngine;

namespace Tiny.UIFrame{
    public class InjectorFactory{
        private static InjectorFactory instance;
        /// <summary>
        /// Static, so it spans every call: the views already injected.
        /// </summary>
        private static List<MonoBehaviour> monoViewList = new List<MonoBehaviour>();
        /// <summary>
        /// Rebuilt at the start of each AutoInjectUi and appended to by both SetUIComponent and
        /// SetFieldValue. After a run it holds the view followed by every object filled at any
        /// depth, in the order they were filled.
        /// </summary>
        private List<object> fiedsValueList;

        public static InjectorFactory Instance{
            get{
                if (instance == null){
                    instance = new InjectorFactory();
                }

                return instance;
            }
        }

        public void AutoInjectUi(MonoBehaviour view){
            for (var i = monoViewList.Count - 1; i >= 0; i--){
                // Unity's == reports a destroyed view as null, so this drops views that no longer
                // exist.
                if (monoViewList[i] == null){
                    monoViewList.RemoveAt(i);
                }
            }

            //注入过的UI 不需要再次注入
            if (monoViewList.Contains(view)){
                return;
            }

            // A view that fails this check is logged and left out of monoViewList, so a later call
            // tries it again.
            if (!typeof(InjectInterface).IsAssignableFrom(view.GetType())){
                Debug.LogError(view.GetType().Name + "必须实现InjectInterface接口才能注入改类型对象");
                return;
            }

            // The view is recorded before any field is filled, so a call for the same view made
            // from its own OnInjectComplete returns at once.
            monoViewList.Add(view);


            fiedsValueList = new List<object>();
            // Returns instance fields, public and private; private fields declared in base classes
            // are not returned by this call.
            var allViewFields =
                view.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            // The view goes first, so index 0 of the list that OnInjectComplete receives is the
            // view itself.
            fiedsValueList.Add(view);
            SetUIComponent(view, allViewFields);


            var t = view.GetType();
            // Found by name as a public property. It is set after the fields, so nested objects'
            // OnInjectComplete calls run before the view's obj is assigned.
            var property = t.GetProperty("obj");
            if (property != null){
                property.SetValue(view, view.gameObject);
            }

            //主组件加载完成调用OnInjectComplete函数
            var m = view.GetType().GetMethod("OnInjectComplete");
            // The view's OnInjectComplete always runs after every nested object's, since those are
            // invoked inside SetUIComponent.
            if (m != null){
                m.Invoke(view, new object[]{fiedsValueList});
            }
        }

        /// <summary>
        /// 根组件回调
        /// </summary>
        /// <param name="view"></param>
        /// <param name="allViewFields"></param>
        private void SetUIComponent(MonoBehaviour view, FieldInfo[] allViewFields){
            // Each field takes the first matching case. UIValueBind-marked fields are skipped,
            // unmarked Unity object fields are looked up by name, and marked Unity object fields
            // by their UIPath. Any other marked field is treated as a panel class.
            foreach (var fieldInfo in allViewFields){
                var componentAttribute =
                    Attribute.GetCustomAttribute(fieldInfo, typeof(UIPath), true) as UIPath;
                var componentAttributeInfo =
                    Attribute.GetCustomAttribute(fieldInfo, typeof(UIValueBind), true) as UIValueBind;

                if (componentAttributeInfo is UIValueBind) continue;

                //没有标记的直接返回
                if (componentAttribute == null){
                    // GameObject and every Component type pass this test; unmarked fields of any
                    // other type, such as ints, strings or plain classes, are left untouched.
                    if (fieldInfo.FieldType.IsSubclassOf(typeof(MonoBehaviour)) ||
                        fieldInfo.FieldType.IsSubclassOf(typeof(UnityEngine.Object))){
                        //这里有可能会校验到没有设置的值，那么匹配的方式是通过和名称是否相同
                        if (view.transform.Find(fieldInfo.Name) == null){
                            Debug.Log("<color=#13FD1EFF>" + "该UI没有设置标签,同时在路径下无法找到该预设,所以不注入,路径：" + view.name + "/" +
                                      fieldInfo.Name +
                                      "</color>");
                            continue;
                        } 

                        {
                            var component = view.transform.Find(fieldInfo.Name).gameObject;
                            if (fieldInfo.FieldType == typeof(GameObject)){
                                fieldInfo.SetValue(view, (GameObject) component);
                                fiedsValueList.Add(component);
                            }
                            else if (component.GetComponent(fieldInfo.FieldType) == null){
                                // When the node lacks the component it is added, so injection can
                                // change the hierarchy: an Image field on a node without an Image
                                // gives that node a new Image.
                                var rectCom = component.AddComponent(fieldInfo.FieldType);
                                fieldInfo.SetValue(view, rectCom);
                                fiedsValueList.Add(rectCom);
                            }
                            else{
                                var rectCom = component.GetComponent(fieldInfo.FieldType);
                                fieldInfo.SetValue(view, rectCom);
                                fiedsValueList.Add(rectCom);
                            }
                        }
                    }

                    continue;
                }

                //这是一个monobehaviour
                if (fieldInfo.FieldType.IsSubclassOf(typeof(MonoBehaviour)) ||
                    fieldInfo.FieldType.IsSubclassOf(typeof(UnityEngine.Object))){
                    //处理属性
                    if (view.transform.Find(componentAttribute.UiPath) == null){
                        Debug.LogWarning("<color=#13FD1EFF>" + "该特性标注的UI部件注入失败,请检查UI部件设置路径是否正确：" +
                                         componentAttribute.UiPath +
                                         "</color>");
                    }
                    else{
                        var component = view.transform.Find(componentAttribute.UiPath).gameObject;
                        if (fieldInfo.FieldType == typeof(GameObject)){
                            fieldInfo.SetValue(view, component);
                            fiedsValueList.Add(component);
                        }
                        else if (component.GetComponent(fieldInfo.FieldType) == null){
                            var rectCom = component.AddComponent(fieldInfo.FieldType);
                            fieldInfo.SetValue(view, rectCom);
                            fiedsValueList.Add(rectCom);
                        }
                        else{
                            var rectCom = component.GetComponent(fieldInfo.FieldType);
                            fieldInfo.SetValue(view,
                                component.GetComponent(fieldInfo.FieldType));
                            fiedsValueList.Add(rectCom);
                        }
                    }

                    continue;
                }

                //这是一个类，
                //对父亲节点的类进行注入
                var rectObjValues = new List<object>();
                // Needs a public parameterless constructor. The new object is assigned to the
                // field before its node is checked, so a missing path still leaves an empty
                // instance in the field.
                var fatherObj = Activator.CreateInstance(fieldInfo.FieldType);
                //赋值以创建的实例
                fieldInfo.SetValue(view, fatherObj);
                //找到该父类的标签值
                var property = fieldInfo.FieldType.GetProperty("obj");
                GameObject gameobjRoot = null;
                if (property != null){
                    //找到父亲节点 节点下没有这个父亲节点名称那么就报错
                    if (view.transform.Find(componentAttribute.UiPath) == null){
                        Debug.Log("<color=#13FD1EFF>" + "该特性标注的UI部件注入失败，请检查UI部件设置路径是否正确：" +
                                  componentAttribute.UiPath + "</color>");
                        continue;
                    }

                    gameobjRoot = view.transform.Find(componentAttribute.UiPath).gameObject;
                    property.SetValue(fatherObj, gameobjRoot);
                    // The root is listed here for the view's run. The entry in rectObjValues is
                    // replaced by the list SetFieldValue returns, which also starts with the root.
                    fiedsValueList.Add(gameobjRoot);
                    rectObjValues.Add(gameobjRoot);
                }

                if (gameobjRoot != null){
                    SetFieldValue(view, gameobjRoot, fatherObj, out rectObjValues);
                }

                // Returning here ends SetUIComponent, so fields of the view after this one stay
                // unfilled, though AutoInjectUi still invokes the view's OnInjectComplete.
                if (!typeof(InjectInterface).IsAssignableFrom(fatherObj.GetType())){
                    Debug.LogError(fatherObj.GetType().Name + "必须实现InjectInterface接口才能注入改类型对象");
                    return;
                }

                var methodInfo = fatherObj.GetType().GetMethod("OnInjectComplete");
                if (methodInfo != null){
                    // The panel object receives its root node first, then each member filled under
                    // it. This happens only after all of its own members, nested panels included,
                    // are set.
                    methodInfo.Invoke(fatherObj, new object[]{rectObjValues});
                }
            }
        }

        /// <summary>
        /// Fills fatherObj's fields the same way SetUIComponent fills the view's, but resolves
        /// paths under gameobjRoot. Each filled object goes into the shared fiedsValueList and into
        /// components, which starts with gameobjRoot and becomes this panel's OnInjectComplete
        /// list.
        /// </summary>
        private void SetFieldValue(MonoBehaviour view, GameObject gameobjRoot, object fatherObj,
                                   out List<object> components){
            components = new List<object>();
            components.Add(gameobjRoot);

            var fieldInfoChild =
                fatherObj.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            foreach (var fieldInfo in fieldInfoChild){
                var componentAttribute =
                    Attribute.GetCustomAttribute(fieldInfo, typeof(UIPath), true) as UIPath;

                var componentAttributeInfo =
                    Attribute.GetCustomAttribute(fieldInfo, typeof(UIValueBind), true) as UIValueBind;

                if (componentAttributeInfo is UIValueBind) continue;

                //没有标记的直接返回
                if (componentAttribute == null){
                    // A field named obj is never looked up as a child node.
                    if (fieldInfo.Name.Equals("obj")) continue;

                    if (fieldInfo.FieldType.IsSubclassOf(typeof(MonoBehaviour)) ||
                        fieldInfo.FieldType.IsSubclassOf(typeof(UnityEngine.Object))){
                        //这里有可能会校验到没有设置的值，那么匹配的方式是通过和名称是否相同
                        if (gameobjRoot.transform.Find(fieldInfo.Name) == null){
                            Debug.LogWarning("<color=#13FD1EFF>" + "该UI部件没有标注特性,在节点" + gameobjRoot.name + "下没有找到该UI部件,路径" +
                                             gameobjRoot.name + "/" + fieldInfo.Name + "</color>");
                            continue;
                        } 

                        {
                            var component = gameobjRoot.transform.Find(fieldInfo.Name).gameObject;
                            if (fieldInfo.FieldType == typeof(GameObject)){
                                fieldInfo.SetValue(fatherObj, (GameObject) component);
                                fiedsValueList.Add(component);
                                components.Add(component);
                            }
                            else if (component.GetComponent(fieldInfo.FieldType) == null){
                                var rectCom = component.AddComponent(fieldInfo.FieldType);
                                fieldInfo.SetValue(fatherObj, rectCom);
                                fiedsValueList.Add(rectCom);
                                components.Add(rectCom);
                            }
                            else{
                                var rectCom = component.GetComponent(fieldInfo.FieldType);
                                fieldInfo.SetValue(fatherObj,
                                    component.GetComponent(fieldInfo.FieldType));
                                fiedsValueList.Add(rectCom);
                                components.Add(rectCom);
                            }
                        }
                    }

                    continue;
                }

                //这是一个monobehaviour
                if (fieldInfo.FieldType.IsSubclassOf(typeof(MonoBehaviour)) ||
                    fieldInfo.FieldType.IsSubclassOf(typeof(UnityEngine.Object))){
                    //处理属性
                    if (gameobjRoot.transform.Find(componentAttribute.UiPath) == null){
                        Debug.LogWarning("<color=#13FD1EFF>" + "该特性标注的UI部件注入失败，请检查UI部件设置路径是否正确：" + gameobjRoot.name + "/" +
                                         componentAttribute.UiPath + "</color>");
                    }
                    else{
                        var component = gameobjRoot.transform.Find(componentAttribute.UiPath).gameObject;
                        if (fieldInfo.FieldType == typeof(GameObject)){
                            fieldInfo.SetValue(fatherObj, (GameObject) component);
                            fiedsValueList.Add(component);
                            components.Add(component);
                        }
                        else if (component.GetComponent(fieldInfo.FieldType) == null){
                            var rectCom = component.AddComponent(fieldInfo.FieldType);
                            fieldInfo.SetValue(fatherObj, rectCom);
                            fiedsValueList.Add(rectCom);
                            components.Add(rectCom);
                        }
                        else{
                            var rectCom = component.GetComponent(fieldInfo.FieldType);
                            fieldInfo.SetValue(fatherObj, rectCom);
                            fiedsValueList.Add(rectCom);
                            components.Add(rectCom);
                        }
                    }
                }
                else{
                    var rectObjValues = new List<object>();
                    // Panel classes nest to any depth: each level creates its object, sets obj to
                    // its node and recurses with that node as the new root.
                    var childObj = Activator.CreateInstance(fieldInfo.FieldType);
                    //赋值以创建的实例
                    fieldInfo.SetValue(fatherObj, childObj);
                    //找到该父类的标签值
                    var property = fieldInfo.FieldType.GetProperty("obj");
                    GameObject childGameObj = null;
                    if (property != null){
                        //找到父亲节点 节点下没有这个父亲节点名称那么就报错
                        if (gameobjRoot.transform.Find(componentAttribute.UiPath) == null){
                            Debug.Log("<color=#13FD1EFF>" + "该特性标注的UI部件注入失败，请检查UI部件设置路径是否正确：" + componentAttribute.UiPath +
                                      "</color>");
                            continue;
                        }

                        childGameObj = gameobjRoot.transform.Find(componentAttribute.UiPath).gameObject;
                        property.SetValue(childObj, childGameObj);
                        fiedsValueList.Add(childGameObj);
                        components.Add(childGameObj);
                        rectObjValues.Add(childGameObj);
                    }

                    if (childGameObj != null){
                        SetFieldValue(view, childGameObj, childObj, out rectObjValues);
                    }


                    if (!typeof(InjectInterface).IsAssignableFrom(childObj.GetType())){
                        Debug.LogError(childObj.GetType().Name + "必须实现InjectInterface接口才能注入改类型对象");
                        // This return ends only the current SetFieldValue call. Callers further up
                        // carry on with their remaining fields, while this panel's later fields
                        // stay unfilled.
                        return;
                    }

                    var methodInfo = childObj.GetType().GetMethod("OnInjectComplete");
                    if (methodInfo != null){
                        // Children complete before their parent: this runs once the child's own
                        // members are set, and before the parent's OnInjectComplete is invoked.
                        methodInfo.FastInvoke(childObj, new object[]{rectObjValues});
                    }
                }
            }
        }
    }
}
