// Stand-in for Unity's bridge to Android's Java classes: it records the calls made on an object,
// and startActivity prints the intent it would open.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;
        private readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public override string ToString() => className + (calls.Count > 0 ? " " + string.Join(" ", calls) : "");

        public T Call<T>(string method, params object[] args)
        {
            Call(method, args);
            return this is T self ? self : default;
        }

        public void Call(string method, params object[] args)
        {
            string call = method + "(" + string.Join(", ", args.Select(a => a?.ToString())) + ")";
            if (method == "startActivity") Engine.Print("Android: " + className + "." + call);
            calls.Add(call);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        // A static field reads as its qualified name; an object field as an object of that name.
        public T GetStatic<T>(string field)
        {
            string qualified = className + "." + field;
            if (typeof(T) == typeof(string)) return (T)(object)qualified;
            return (T)(object)new AndroidJavaObject(qualified);
        }
    }
}
