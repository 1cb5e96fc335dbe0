// Stand-in for the engine's Android bridge (AndroidJavaClass, AndroidJavaObject,
// AndroidJavaRunnable). There is no phone: a call is written to the console, and a runnable among
// its arguments runs, as runOnUiThread would. The phone's billing is not rebuilt: nothing answers
// a pay call, so a purchase stays unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        private static readonly Dictionary<string, AndroidJavaObject> statics = new Dictionary<string, AndroidJavaObject>();
        private readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        /// <summary>
        /// The same object for the same class and field.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            string key = className + "." + fieldName;
            if (!statics.ContainsKey(key))
            {
                statics[key] = new AndroidJavaObject(fieldName);
            }
            return (T)(object)statics[key];
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("[android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
            foreach (object arg in args)
            {
                (arg as AndroidJavaRunnable)?.Invoke();
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
