// Stand-in for Unity's Android bridge and the publisher's activity (ads, privacy notice, sign-in):
// each call is printed. The activity's answers come back through SendMessage to the "MrN" object.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args)
            => Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args) + ")");

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(className + "." + fieldName);
    }
}
