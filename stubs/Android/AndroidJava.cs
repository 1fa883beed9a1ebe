// Stand-in for the phone's Java side as the game reaches it through the Unity engine's AndroidJavaClass
// and AndroidJavaObject (the game's utility class, billing object, mail, push, alarms, analytics).
// Every call is recorded in AndroidJavaObject.Calls and answered from one table keyed by the Java
// method's name: getUUID gives a device id kept in a file under Application.persistentDataPath,
// getGcmOpenStatus/setGcmOpenStatus keep the notification switch there too, exit quits the program;
// every other method answers the plain default of the asked type (0, "", false). Ads are only recorded
// here. The billing object's purchase is answered as the store answers one not paid: on the next frame
// the object it was made for (its second argument) gets BuyItemInfo_CallBack with ret "false", as
// UnitySendMessage would bring it; nothing else replies to the game that way, except that a test's own call
// (PayNextPurchase) answers the one purchase after it as paid, with the test's receipt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>One call the game made to the Java side (not part of Unity's API; for tests).</summary>
    public sealed class AndroidJavaCall
    {
        internal AndroidJavaCall(string className, string method, object[] args, bool isStatic)
        {
            ClassName = className;
            Method = method;
            Args = args ?? new object[0];
            Static = isStatic;
        }
        public string ClassName { get; }
        /// <summary>The Java method's name; "&lt;init&gt;" for new AndroidJavaObject(...).</summary>
        public string Method { get; }
        public object[] Args { get; }
        public bool Static { get; }
        /// <summary>What the Java side answered (null for a void call).</summary>
        public object Result { get; internal set; }
        public override string ToString()
        {
            return ClassName + (Static ? "." : "#") + Method + "(" + string.Join(", ", Args.Select(a => a == null ? "null" : a.ToString())) + ")";
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Every call the game made to the Java side, in order (not part of Unity's API; for tests).</summary>
        public static readonly List<AndroidJavaCall> Calls = new List<AndroidJavaCall>();
        /// <summary>The recorded calls of one Java method.</summary>
        public static AndroidJavaCall[] CallsTo(string method) { return Calls.Where(c => c.Method == method).ToArray(); }

        const string DeviceIdFile = "AndroidDeviceId.txt";
        const string GcmStatusFile = "AndroidGcmStatus.txt";

        /// <summary>The Java side: what each method answers, by name. A method not here answers the plain default.</summary>
        static readonly Dictionary<string, Func<AndroidJavaCall, object>> s_JavaSide = new Dictionary<string, Func<AndroidJavaCall, object>>
        {
            { "getUUID", c => DeviceId() },
            { "getGcmOpenStatus", c => int.TryParse(ReadFile(GcmStatusFile), out int s) ? s : 1 },
            { "setGcmOpenStatus", c => { WriteFile(GcmStatusFile, Convert.ToString(c.Args.FirstOrDefault() ?? 0, CultureInfo.InvariantCulture)); return null; } },
            { "exit", c => { Application.Quit(); return null; } },
        };

        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args) : this(className)
        {
            m_ReplyTo = args != null && args.Length > 1 ? args[1] as string : null;
            Dispatch("<init>", args, false);
        }
        readonly string m_ReplyTo;
        internal AndroidJavaObject(string className) { m_ClassName = className ?? ""; }

        public void Call(string methodName, params object[] args) { Dispatch(methodName, args, false); }
        public T Call<T>(string methodName, params object[] args) { return As<T>(Dispatch(methodName, args, false)); }
        public void CallStatic(string methodName, params object[] args) { Dispatch(methodName, args, true); }
        public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Dispatch(methodName, args, true)); }
        public T Get<T>(string fieldName) { return As<T>(Dispatch(fieldName, null, false)); }
        public T GetStatic<T>(string fieldName) { return As<T>(Dispatch(fieldName, null, true)); }
        public void Dispose() { }

        object Dispatch(string method, object[] args, bool isStatic)
        {
            AndroidJavaCall call = new AndroidJavaCall(m_ClassName, method ?? "", args == null ? null : (object[])args.Clone(), isStatic);
            Calls.Add(call);
            if (s_JavaSide.TryGetValue(call.Method, out Func<AndroidJavaCall, object> answer)) call.Result = answer(call);
            Debug.Log("Java " + call);
            if (call.Method == "purchase" && m_ReplyTo != null) AnswerUnpaid(m_ReplyTo);
            return call.Result;
        }

        static T As<T>(object value)
        {
            if (value is T t) return t;
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(T)))
            {
                try { return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture); }
                catch (Exception) { }
            }
            if (typeof(T) == typeof(string)) return (T)(object)"";
            return default(T);
        }

        // ---------- the phone's own storage ----------
        static string DataFile(string name) { return Path.Combine(Application.persistentDataPath, name); }
        static string ReadFile(string name)
        {
            string path = DataFile(name);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
        }
        static void WriteFile(string name, string text)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(DataFile(name), text);
        }
        /// <summary>For tests only: the next purchase is answered paid with this receipt (desc), once.</summary>
        public static void PayNextPurchase(string receipt) { s_PaidReceipt = receipt; }
        static string s_PaidReceipt;

        /// <summary>A purchase not paid, sent to receiver's BuyItemInfo_CallBack on the next frame.</summary>
        static void AnswerUnpaid(string receiver)
        {
            string answer = "{\"ret\":\"false\",\"desc\":\"\",\"sign\":\"\",\"msg\":\"not paid\"}";
            if (s_PaidReceipt != null) answer = "{\"ret\":\"true\",\"desc\":\"" + s_PaidReceipt + "\",\"sign\":\"test\",\"msg\":\"\"}";
            s_PaidReceipt = null;
            GameObject go = GameObject.Find(receiver);
            MonoBehaviour mb = go == null ? null : go.GetComponent<MonoBehaviour>();
            if (mb != null) Engine.StartCoroutine(mb, NextFrame(() => go.SendMessage("BuyItemInfo_CallBack", answer)), "purchase");
        }
        static System.Collections.IEnumerator NextFrame(Action then) { yield return null; then(); }

        /// <summary>The device id: made once, then read from its file on every call and every start.</summary>
        static string DeviceId()
        {
            string id = ReadFile(DeviceIdFile);
            if (string.IsNullOrEmpty(id))
            {
                id = Guid.NewGuid().ToString("N").Substring(0, 16);
                WriteFile(DeviceIdFile, id);
            }
            return id;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
