// A plain stand-in of the Android device as the Unity engine reaches it: a static field reads as
// its own name, an object keeps the calls made on it, and startActivity prints them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add(methodName + " " + string.Join(" ", args));
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args) =>
            Console.WriteLine("android: " + methodName + " [" + string.Join("; ", ((AndroidJavaObject)args[0]).calls) + "]");

        public T GetStatic<T>(string fieldName) => (T)(typeof(T) == typeof(string) ? fieldName : (object)new AndroidJavaObject(fieldName));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
