// Stand-in for the device behind the Android plug-ins (JNI). The messaging app's presence check answers that the
// stand-in app is there; the notification plug-in keeps what is scheduled. Any other call answers a default value.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Static calls made on the device, oldest first: class name, method, arguments.</summary>
        public static readonly List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();

        public AndroidJavaObject(string className, params object[] args) { ClassName = className; }

        public string ClassName { get; private set; }

        public void CallStatic(string methodName, params object[] args) { Calls.Add(new KeyValuePair<string, object[]>(ClassName + "." + methodName, args)); }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            if (typeof(T) == typeof(bool) && methodName.StartsWith("has")) return (T)(object)true;
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(ClassName + "." + fieldName);
            return default(T);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class AndroidJNI
    {
        public static IntPtr FindClass(string name) { return new IntPtr(1); }
        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig) { return new IntPtr(1); }
        public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID) { return 0; }
    }
}
