/*
 * Static helpers for a Unity game, plus a hex colour parser and a pointer-event component. Tools
 * covers several jobs: RGB and hex colour conversion, digit and IPv4 checks, millisecond and
 * second timestamps, abbreviation of large numbers with 万 and 亿, re-parenting with a reset
 * transform, and point conversion between world, screen and UI space. Tools also derives a device
 * id, round-trips strings through GZip and Base64, measures screen adaptation padding, and finds
 * subclasses by reflection. The helpers share state through the GameData, UIManager and
 * BuildManager singletons and through the PlayerPrefs key "DeviceId". UIEventListener relays
 * EventSystem callbacks to public delegates and adds long-press detection driven from Update.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using Tiny.UIFrame;
using System.Net.Sockets;
using Tiny.Gamelogic;
using Tiny.Utility;
using System.IO;
using System.IO.Compression;
using System.Reflection;

namespace Tiny
{
    public class Tools
    {

        /// <summary>
        /// 通过 0-255 范围内得RGB值获取Unity颜色值
        /// </summary>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static Color GetColor(int r, int g, int b)
        {
            // Each channel is divided as a float so 0–255 maps onto Unity's 0–1 range, e.g. 128
            // gives about 0.502; inputs outside 0–255 are not clamped here.
            float R = (float)r / 255;
            float G = (float)g / 255;
            float B = (float)b / 255;
            return new Color(R, G, B);
        }

        /// <summary>
        /// 判断字符串是否为数字
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool IsNumber(string s)
        {
            // The whitespace check matters because the pattern uses * and would match an empty
            // string, so "" returns false here rather than true.
            if (string.IsNullOrWhiteSpace(s))
            {
                return false;
            }
            else
            {
                Regex rg = new Regex(@"^[0-9]*$");
                return rg.IsMatch(s);
            }
        }

        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <returns></returns>
        public static long GetTimestamp()
        {
            // DateTime ticks are 100 ns, so subtracting the fixed tick offset and dividing by
            // 10000 gives whole milliseconds as a long.
            return (DateTime.UtcNow.Ticks - 621355968000000000L) / 10000;
        }

        /// <summary>
        /// 获取客户端时间以秒为单位
        /// </summary>
        /// <returns></returns>
        public static int GetClientTime()
        {
            // Milliseconds are divided by 1000 and narrowed to int, giving whole seconds.
            return (int)(GetTimestamp() / 1000);
        }

        /// <summary>
        /// 获取服务器时间以秒为单位
        /// </summary>
        /// <returns></returns>
        public static int GetSyncServerTime()
        {
            // Adds GameData.timeDifference, in seconds, to the local seconds, so the result is
            // only as current as the last value stored in that field.
            return (int)(GetTimestamp() / 1000) + Singleton<GameData>.Instance.timeDifference;
        }

        //判断是不是闰年
        public static bool IsLeapyear(int year)
        {
            // Gregorian rule: divisible by 4 but not 100, or divisible by 400; e.g. 1900 gives
            // false and 2000 gives true.
            if (((year % 4 == 0) && (year % 100 != 0)) || (year % 400 == 0))
            {
                return true;
            }
            return false;
        }

        #region data string format
        /// <summary>
        /// These overloads forward to string.Format, so the source string's {0}..{3} placeholders
        /// must not exceed the number of arguments given, or string.Format throws a
        /// FormatException.
        /// </summary>
        public static string StringFormat(string source, string arg1)
        {
            return string.Format(source, arg1);
        }

        public static string StringFormat(string source, string arg1, string arg2)
        {
            return string.Format(source, arg1, arg2);
        }

        public static string StringFormat(string source, string arg1, string arg2, string arg3)
        {
            return string.Format(source, arg1, arg2, arg3);
        }

        public static string StringFormat(string source, string arg1, string arg2, string arg3, string arg4)
        {
            return string.Format(source, arg1, arg2, arg3, arg4);
        }
        #endregion

        /// <summary>
        /// 由16进制颜色获取颜色值
        /// </summary>
        public static Color GetColorForHtmlString(string htmlStr)
        {
            Color color;
            // Accepts whatever Unity's ColorUtility parses, such as "#RRGGBB", "#RRGGBBAA" or
            // named colours; the success flag is not checked.
            ColorUtility.TryParseHtmlString(htmlStr, out color);
            return color;
        }

        /// <summary>
        /// 验证ip地址
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        public static bool ValidateIPAddress(string ipAddress)
        {
            Regex regex = new Regex(@"^(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\.){3}([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])$");
            // The input is trimmed before matching, so surrounding spaces are accepted.
            if (ipAddress != "" && regex.IsMatch(ipAddress.Trim()))
            {
                // 有效
                return true;
            }
            else
            {
                // 无效
                return false;
            }
        }


        /// <summary>
        /// 值的变化
        /// </summary>
        public static string MoneyChange2(long value)
        {
            // The sign is stripped first so the unit logic only sees non-negative values, then
            // restored as a "-" prefix at the end.
            bool isLess = false;
            if (value < 0)
            {
                value = -value;
                isLess = true;
            }

            string result = "";
            if (value >= 100000000)
            {
                // Keeps two decimals of 亿 by truncating, not rounding; e.g. 123456789 gives
                // 123.456… which becomes 123 and prints "1.23亿".
                int count = (int)((double)value / 100000000 * 100);
                // Trailing zero decimals are dropped: count 1200 prints "12", count 150 prints
                // "1.5", count 123 prints "1.23".
                if (count % 100 == 0)
                {
                    result = string.Format("{0}亿", count / 100);
                }
                else if (count % 10 == 0)
                {
                    result = string.Format("{0}.{1}亿", count / 100, count % 100 / 10);
                }
                else
                {
                    result = string.Format("{0}.{1}{2}亿", count / 100, count % 100 / 10, count % 10);
                }
            }
            else if (value >= 10000)
            {
                // Same two-decimal truncation in units of 万; e.g. 12345 gives count 123, printed
                // as "1.23万", and 120000 gives 1200, printed as "12万".
                int count = (int)((double)value / 10000 * 100);
                if (count % 100 == 0)
                {
                    result = string.Format("{0}万", count / 100);
                }
                else if (count % 10 == 0)
                {
                    result = string.Format("{0}.{1}万", count / 100, count % 100 / 10);
                }
                else
                {
                    result = string.Format("{0}.{1}{2}万", count / 100, count % 100 / 10, count % 10);
                }
            }
            else
            {
                // Values below 10000 are printed as plain integers with no unit.
                result = value.ToString();
            }

            if (isLess)
            {
                result = "-" + result;
            }
            return result;
        }

        /// <summary>
        /// 值的变化
        /// </summary>
        public static string MoneyChange(long value)
        {
            bool isLess = false;
            if (value < 0)
            {
                value = -value;
                isLess = true;
            }

            string result = "";
            if (value >= 100000000)
            {
                // Unlike MoneyChange2 this keeps a single truncated decimal; e.g. 150000000 gives
                // count 15, printed as "1.5亿".
                int count = (int)((double)value / 100000000 * 10);
                if (count % 10 == 0)
                {
                    result = string.Format("{0}亿", count / 10);
                }
                else
                {
                    result = string.Format("{0}.{1}亿", count / 10, count % 10);
                }
            }
            else if (value >= 10000)
            {
                // e.g. 15000 gives count 15, printed as "1.5万", 20000 gives 20, printed as "2万",
                // and 19999 gives 19, printed as "1.9万" because of truncation.
                int count = (int)((double)value / 10000 * 10);
                if (count % 10 == 0)
                {
                    result = string.Format("{0}万", count / 10);
                }
                else
                {
                    result = string.Format("{0}.{1}万", count / 10, count % 10);
                }
            }
            else
            {
                result = value.ToString();
            }

            if (isLess)
            {
                result = "-" + result;
            }
            return result;
        }

        /// <summary>
        /// 添加子节点克隆
        /// </summary>
        public static GameObject AddChild(GameObject _parent, GameObject _obj)
        {
            // The clone is created unparented; parenting keeps its world pose, so the local
            // position, scale and rotation are reset next to sit it at the parent's origin at unit
            // scale.
            GameObject go = GameObject.Instantiate(_obj) as GameObject;
            go.transform.SetParent(_parent.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.Euler(Vector3.zero);
            return go;
        }

        /// <summary>
        /// 使用物体重新设置父级
        /// </summary>
        public static GameObject SetParent(GameObject _parent, GameObject _obj)
        {
            // Same reset as AddChild but moves the existing object instead of cloning it, so any
            // previous local offset, scale or rotation is discarded.
            _obj.transform.SetParent(_parent.transform);
            _obj.transform.localPosition = Vector3.zero;
            _obj.transform.localScale = Vector3.one;
            _obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
            return _obj;
        }




        // 获取总秒数
        public static int ConvertDateTimeInt()
        {
            // Converts 1970-01-01 to local time and subtracts it from the local now, so the result
            // is seconds since that epoch as an int.
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            return (int)(System.DateTime.Now - startTime).TotalSeconds;
        }

        // 00:00
        public static string TimeFormat1(int seconds)
        {
            int totalSeconds = seconds;

            // Hours are discarded by the modulo, so 3725 seconds prints "02:05" and 3600 prints
            // "00:00".
            int minutes = (totalSeconds % 3600) / 60;
            int secondsRemaining = (totalSeconds % 3600) % 60;

            return string.Format("{0:00}:{1:00}", minutes, secondsRemaining);
        }

        // 00:00:00
        public static string TimeFormat2(int seconds)
        {
            int totalSeconds = seconds;

            // Hours are not wrapped at 24, so 3725 prints "01:02:05" and 90000 prints "25:00:00".
            int hours = totalSeconds / 3600;
            int minutes = (totalSeconds % 3600) / 60;
            int secondsRemaining = (totalSeconds % 3600) % 60;

            return string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, secondsRemaining);
        }



        /// <summary>
        /// 世界空间转成父物体的ui空间的坐标
        /// </summary>
        public static Vector3 WorldToLocalPoint(Transform parent, Vector3 worldPos, Camera resourceCamera, Camera targetCamera)
        {
            // The point is projected to screen space with the camera that renders it, then mapped
            // into the parent's rect with the camera of the target canvas; parent is cast with as,
            // so it is expected to be a RectTransform.
            Vector3 pos = (Vector3)RectTransformUtility.WorldToScreenPoint(resourceCamera, worldPos);
            Vector2 localPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parent as RectTransform, pos, targetCamera, out localPos);
            return localPos;
        }

        /// <summary>
        /// Projects with UIManager's uiCamera and maps into the parent with popCamera, for moving a
        /// point from the main UI layer into the pop-up layer.
        /// </summary>
        public static Vector3 GetWorldUIToLocalUIPoint(Transform parent, Vector3 worldPos)
        {
            Vector3 pos = (Vector3)RectTransformUtility.WorldToScreenPoint(MonoSingleton<UIManager>.Instance.uiCamera, worldPos);
            Vector2 localPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parent as RectTransform, pos, MonoSingleton<UIManager>.Instance.popCamera, out localPos);
            return localPos;
        }

        /// <summary>
        /// 3D转2D
        /// </summary>
        public static Vector3 WorldToLocalPoint(Transform parent, Vector3 worldPos)
        {
            // Uses BuildManager's camera3D as the source camera and the UI camera as the target,
            // so a 3D scene position can anchor a UI element.
            Camera camera3D = MonoSingleton<BuildManager>.Instance.camera3D;
            return WorldToLocalPoint(parent, worldPos, camera3D, MonoSingleton<UIManager>.Instance.uiCamera);
        }

        /// <summary>
        /// UI转UI
        /// </summary>
        public static Vector3 UIWorldToLocalPoint(Transform parent, Vector3 worldPos)
        {
            // Source and target camera are the same UI camera, so only the change of parent rect
            // is applied.
            Camera camera = MonoSingleton<UIManager>.Instance.uiCamera;
            return WorldToLocalPoint(parent, worldPos, camera, camera);
        }

        /// <summary>
        /// 世界空间转屏幕坐标
        /// </summary>
        public static Vector2 WorldToScreenPoint(Vector3 pos)
        {
            // Projects through the pop-up camera, not the main UI or 3D camera.
            return MonoSingleton<UIManager>.Instance.popCamera.WorldToScreenPoint(pos);
        }












        /// <summary>
        /// 获取Mac地址
        /// </summary>
        public static string GetMacAddress()
        {
            // This first pass only logs each interface's name, description, type and lowercased
            // address, and does not affect the result.
            NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface _interface in interfaces)
            {
                UnityEngine.Debug.Log("Name = " + _interface.Name);
                UnityEngine.Debug.Log("Des = " + _interface.Description);
                UnityEngine.Debug.Log("Type = " + _interface.NetworkInterfaceType.ToString());
                UnityEngine.Debug.Log("Mac地址 = " + _interface.GetPhysicalAddress().ToString().ToLower());
                UnityEngine.Debug.Log("------------------------------------------------");
            }
            string result = "";
            NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adaper in nis)
            {
                // Prefers an interface whose description is "wlan0", compared in lowercase.
                if (adaper.Description.ToLower()== "wlan0")
                {
                    result = adaper.GetPhysicalAddress().ToString();
                    break;
                }
            }
            if (result == "")
            {
                // Fallback: the first interface, in enumeration order, whose physical address
                // string is not empty; if none has one, the result stays "".
                foreach (NetworkInterface adaper in nis)
                {
                    if (!string.IsNullOrEmpty(adaper.GetPhysicalAddress().ToString()))
                    {
                        result = adaper.GetPhysicalAddress().ToString();
                        break;
                    }
                }
            }
            // Lowercased in every case, so the stored id matches the logged form.
            return result.ToLower();
        }

        /// <summary>
        /// 获取设备ID
        /// </summary>
        public static string GetDeviceId()
        {
            string deviceId = "";
            // The MAC lookup runs, and logs, even when an id is already cached and its value goes
            // unused.
            string macAdress = GetMacAddress();
            // Once "DeviceId" is in PlayerPrefs, it is returned unchanged on every later call, so
            // the id stays stable across launches even if the MAC changes.
            if (PlayerPrefs.HasKey("DeviceId"))
            {
                deviceId = PlayerPrefs.GetString("DeviceId");
                UnityEngine.Debug.Log("---------------------------------- 本地存在账号");
            }
            else
            {


                if (macAdress == "")
                {
                    // With no MAC, the id is the millisecond timestamp followed by a random
                    // integer from 1 to 9999, since Random.Range's int upper bound is exclusive.
                    deviceId = GetTimestamp().ToString() + UnityEngine.Random.Range(1, 10000).ToString();
                    UnityEngine.Debug.Log("---------------------------------- 无法获取Mac地址，自动生成账号");
                }
                else
                {
                    deviceId = macAdress;
                    UnityEngine.Debug.Log("---------------------------------- 获取到Mac地址，设置账号");
                }

                // The new id is written to PlayerPrefs; this relies on PlayerPrefs being saved
                // later for the id to survive a crash before that save.
                PlayerPrefs.SetString("DeviceId", deviceId);
            }
            UnityEngine.Debug.Log("---------------------------------- deviceId = " + deviceId);
            return deviceId;
        }

        public static string CompressJsonString(string str)
        {
            // The string is encoded as UTF-8, GZip-compressed, then Base64-encoded;
            // DecompressJsonString reverses these steps in the opposite order.
            return Convert.ToBase64String(CompressJson(System.Text.Encoding.GetEncoding("UTF-8").GetBytes(str)));
        }

        public static byte[] CompressJson(byte[] data)
        {
            try
            {
                MemoryStream ms=new MemoryStream();
                // leaveOpen is true so that closing the GZipStream, which flushes the compressed
                // trailer, does not also close ms before its bytes are read back.
                GZipStream zipStream = new GZipStream(ms, CompressionMode.Compress, true);
                zipStream.Write(data, 0, data.Length);
                zipStream.Close();
                byte[] buffer = new byte[ms.Length];
                // The stream must be rewound after writing, or Read would start at the end and
                // return nothing.
                ms.Position = 0;
                ms.Read(buffer, 0, buffer.Length);
                ms.Close();
                return buffer;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception carrying only the original message.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 解压Json字符串
        /// </summary>
        public static string DecompressJsonString(string str)
        {
            // Expects the Base64 text made by CompressJsonString; input that is not Base64 throws
            // from Convert.FromBase64String before any decompression.
            byte[] buffer = DecompressJson(Convert.FromBase64String(str));
            return System.Text.Encoding.GetEncoding("UTF-8").GetString(buffer);
        }

        public static byte[] DecompressJson(byte[] data)
        {
            try
            {
                MemoryStream ms = new MemoryStream(data);
                GZipStream zipStream = new GZipStream(ms, CompressionMode.Decompress, true);
                MemoryStream outBuffer = new MemoryStream();
                // Decompressed size is unknown in advance, so data is read in 4096-byte blocks
                // until Read returns 0.
                byte[] block = new byte[4096];
                while (true)
                {
                    int bytesRead = zipStream.Read(block, 0, block.Length);
                    if (bytesRead <= 0)
                        break;
                    else
                        outBuffer.Write(block, 0, bytesRead);
                }
                zipStream.Close();
                ms.Close();
                outBuffer.Position = 0;
                // ToArray copies only the bytes written, so the returned array has the exact
                // decompressed length.
                block = outBuffer.ToArray();
                outBuffer.Close();
                return block;
            }
            catch (Exception ex)
            {

                // As in CompressJson, a corrupt GZip stream surfaces as a plain Exception holding
                // only the message.
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// 获取适配中Height和Width需要添加的值
        /// Width需要添加 => Vector2.x
        /// Height需要添加 => Vector2.y
        /// </summary>
        /// <returns></returns>
        public static Vector2 GetAdaptionAddWidthAndHeight()
        {
            float excelWidth = 720;     //策划给的宽基准值
            float excleHeight = 1280;   //策划给的高基准值


            //处理高 
            float ratio = excleHeight / excelWidth;
            // Height the screen would need at its actual width to keep the 1280:720 aspect; e.g. a
            // 1080x2340 screen gives 1920, so addHeight is 420.
            float height = Screen.width * ratio;      //把宽设为720,要达到合适的全面屏效果 高应设为 1280 * (Screen.width / 720)
            float addHeight = Screen.height - height;
            if (addHeight < 0)
                addHeight = 0;

            Debug.LogFormat("--------- 高度 height = {0}, 增加高度 addHeight = {1}", height, addHeight);

            //处理宽
            float width = Screen.height / ratio;    //因为高 Screen.height/width = excleHeight/excelWidth 
            float addWidth = Screen.width - width;
            if (addWidth < 0)
                addWidth = 0;
            
            Debug.LogFormat("--------- 宽度 width = {0}, 增加宽度 addWidth = {1}", width, addWidth);

            // At most one component is normally non-zero: taller screens pad height and wider
            // screens pad width, e.g. 1536x2048 returns (384, 0); values are in screen pixels.
            return new Vector2(addWidth,addHeight);
        }

        /// <summary>
        /// 获取父类的所有子类
        /// </summary>
        /// <param name="parentType"></param>
        /// <returns></returns>
        public static Type[] GetChildTypes(Type parentType)  //父类
        {
            List<Type> list = new List<Type>();
            // Only the assembly that declares parentType is scanned, so subclasses defined in
            // other assemblies are not found.
            Type[] types = Assembly.GetAssembly(parentType).GetTypes();
            foreach (Type type in types)
            {
                // Matches direct subclasses only; a class deriving from a subclass is not
                // included.
                if (type.BaseType == parentType)
                {
                    list.Add(type);
                }
            }
            return list.ToArray();
        }
        
    }

    public class ColorUtil
    {
        /// <summary>
        /// Parses "RRGGBB" or "RRGGBBAA" with an optional '#'; e.g. "#FF8000" gives r 1, g about
        /// 0.502, b 0.
        /// </summary>
        public static Color Str2Color(string str)
        {
            // Starting from white means alpha stays 1 unless an eighth hex pair is present.
            Color clr = Color.white;
            string hexStr = str.Replace("#", "");

            // Fewer than six hex digits makes Substring throw, and non-hex characters make
            // Convert.ToInt32 throw.
            clr.r = System.Convert.ToInt32(hexStr.Substring(0, 2), 16) / 255f;
            clr.g = System.Convert.ToInt32(hexStr.Substring(2, 2), 16) / 255f;
            clr.b = System.Convert.ToInt32(hexStr.Substring(4, 2), 16) / 255f;

            if (hexStr.Length == 8)

                clr.a = System.Convert.ToInt32(hexStr.Substring(6, 2), 16) / 255f;

            return clr;

        }
    }

    /// <summary>
    /// Attach it through Get so each object reuses one listener; callers then assign the public
    /// delegates, and long presses are timed between pointer down and up or exit.
    /// </summary>
    public class UIEventListener : EventTrigger
    {
        /// <summary>
        /// Seconds the pointer must stay down before OnLongPress fires and OnPressUpdate starts
        /// reporting.
        /// </summary>
        [TooltipAttribute("How long must pointer be down on this object to trigger a long press")]
        public float DurationThreshold = 1.0f;
        public event Action<UIEventListener> OnLongPress;
        public event Action<UIEventListener, float> OnPressUpdate;
        public delegate void PointerDelegate(UIEventListener go, PointerEventData eventData = null);
        public delegate void BaseDelegate(UIEventListener go, BaseEventData eventData = null);

        public PointerDelegate onClick;
        public PointerDelegate onMorePointClick;
        public PointerDelegate onEnter;
        public PointerDelegate onExit;
        public PointerDelegate onDown;
        public PointerDelegate onUp;
        public PointerDelegate onStartDrag;
        public PointerDelegate onDrag;
        public PointerDelegate onEndDrag;
        public BaseDelegate onSelect;
        public BaseDelegate onUpdateSelect;

        public RectTransform ReTr;
        
        private bool _isPointerDown = false;
        private bool _longPressTriggered = false;
        private float _timePressStarted;

        private void Awake()
        {
            // A RectTransform is added if missing so ReTr is non-null for callers.
            ReTr = GetComponent<RectTransform>();
            if (ReTr == null)
            {
                ReTr = gameObject.AddComponent<RectTransform>();
            }
        }

        /// <summary>
        /// Returns the existing listener if the object already has one, so repeated calls share one
        /// component and its delegates.
        /// </summary>
        static public UIEventListener Get(GameObject go)
        {
            UIEventListener listener = go.GetComponent<UIEventListener>();
            if (listener == null)
            {
                listener = go.AddComponent<UIEventListener>();
            }
            return listener;
        }

        static public UIEventListener Get(Transform tr)
        {
            UIEventListener listener = tr.gameObject.GetComponent<UIEventListener>();
            if (listener == null)
            {
                listener = tr.gameObject.AddComponent<UIEventListener>();
            }
            return listener;
        }

        /// <summary>
        /// 为这个Mono添加监听器，如果没有添加就创建一个
        /// </summary>
        static public UIEventListener Get(MonoBehaviour mono)
        {
            UIEventListener listener = mono.GetComponent<UIEventListener>();
            if (listener == null)
            {
                listener = mono.gameObject.AddComponent<UIEventListener>();
            }
            return listener;
        }

        void Update()
        {
            // Fires OnLongPress once per press; the flag blocks repeats until the next
            // OnPointerDown clears it.
            if (_isPointerDown && !_longPressTriggered && Time.time - _timePressStarted > DurationThreshold)
            {
                _longPressTriggered = true;
                if (OnLongPress != null)
                {
                    OnLongPress(this);
                }

            }
            // After the threshold this fires every frame with the elapsed seconds, including the
            // frame on which OnLongPress fires, until the pointer is released or leaves.
            if (_isPointerDown && Time.time - _timePressStarted > DurationThreshold)
            {
                if (OnPressUpdate != null)
                {
                    OnPressUpdate(this, Time.time - _timePressStarted);
                }
            }
        }

        private void OnDestroy() {
           
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            // A click that ends a long press is swallowed, so onClick and onMorePointClick do not
            // both follow a long press.
            if (_longPressTriggered)
            {
                return;
            }
            // onClick is skipped while two or more touches are active, whereas onMorePointClick
            // fires regardless of touch count.
            if (onClick != null && Input.touchCount <=1)
            {
                onClick(this, eventData);
            }

            if(onMorePointClick != null)
            {
                onMorePointClick(this, eventData);
            }
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            // Each press restarts the timer and re-arms long-press detection for this press.
            _timePressStarted = Time.time;
            _isPointerDown = true;
            _longPressTriggered = false;
            if (onDown != null)
            {
                onDown(this, eventData);
            }
        }
        public override void OnPointerUp(PointerEventData eventData)
        {
            _isPointerDown = false;
            if (onUp != null)
            {
                onUp(this, eventData);
            }
        }
        public override void OnPointerEnter(PointerEventData eventData)
        {
            if (onEnter != null)
            {
                onEnter(this, eventData);
            }
        }
        public override void OnPointerExit(PointerEventData eventData)
        {
            // Leaving the object also ends the press, so dragging off it stops long-press timing
            // without an up event.
            _isPointerDown = false;
            if (onExit != null)
            {
                onExit(this, eventData);
            }
        }
        public override void OnBeginDrag(PointerEventData eventData)
        {
            if (onStartDrag != null)
            {
                onStartDrag(this, eventData);
            }
        }

        public override void OnDrag(PointerEventData eventData)
        {
            if (onDrag != null)
            {
                onDrag(this, eventData);
            }
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            if (onEndDrag != null)
            {
                onEndDrag(this, eventData);
            }
        }

        public override void OnSelect(BaseEventData eventData)
        {
            if (onSelect != null)
            {
                onSelect(this, eventData);
            }
        }

        public override void OnUpdateSelected(BaseEventData eventData)
        {
            if (onUpdateSelect != null)
            {
                onUpdateSelect(this, eventData);
            }
        }
    }
}
