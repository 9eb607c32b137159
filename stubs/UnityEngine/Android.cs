// Stand-in for UnityEngine's AndroidJavaObject, AndroidJavaClass, AndroidJNI and AndroidJNIHelper:
// there is no Java side; each Java call prints one line `class.method(args)`, each constructed
// object `new class(args)`, and a java.util.HashMap keeps what is put in it.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {

    public class AndroidJavaObject : IDisposable {
        internal string className;
        // How the object prints as an argument: a string's value, a field's name, a map's pairs.
        internal string text;
        internal List<KeyValuePair<string, string>> pairs;
        IntPtr handle;
        IntPtr classHandle;

        public AndroidJavaObject(string className, params object[] args) : this(true, className, className) {
            if (className == "java.lang.String" && args.Length == 1) text = JavaSide.Text(args[0]);
            if (className == "java.util.HashMap") pairs = new List<KeyValuePair<string, string>>();
            Engine.Print("new " + className + "(" + JavaSide.Join(args) + ")");
        }

        // An object that Java already holds, a class or the value of a static field: nothing is printed.
        internal AndroidJavaObject(bool existing, string className, string text) {
            this.className = className;
            this.text = text;
            handle = JavaSide.Register(this);
            classHandle = JavaSide.Register(className);
        }

        public void CallStatic(string methodName, params object[] args) {
            Engine.Print(className + "." + methodName + "(" + JavaSide.Join(args) + ")");
        }

        // Only object fields are known: their value is an object named class.field.
        public T GetStatic<T>(string fieldName) {
            if (!typeof(T).IsAssignableFrom(typeof(AndroidJavaObject))) return default(T);
            return (T)(object)new AndroidJavaObject(true, className + "." + fieldName, className + "." + fieldName);
        }

        public IntPtr GetRawObject() {
            return handle;
        }

        public IntPtr GetRawClass() {
            return classHandle;
        }

        public void Dispose() {
            JavaSide.handles.Remove(handle);
            JavaSide.handles.Remove(classHandle);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) : base(true, className, className) {
        }
    }

#pragma warning disable CS8981 // the name is Unity's
    public struct jvalue {
        public IntPtr l;
    }
#pragma warning restore CS8981

    public static class AndroidJNIHelper {
        // The id stands for the method's name; the signature is not checked.
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) {
            return JavaSide.Register(methodName);
        }

        // Every argument is passed by a handle that leads back to it.
        public static jvalue[] CreateJNIArgArray(object[] args) {
            jvalue[] values = new jvalue[args.Length];
            for (int i = 0; i < args.Length; i++) {
                if (args[i] is AndroidJavaObject) values[i].l = ((AndroidJavaObject)args[i]).GetRawObject();
                else if (args[i] != null) values[i].l = JavaSide.Register(args[i]);
            }
            return values;
        }
    }

    public static class AndroidJNI {
        // Prints the call that the handles name; a HashMap's put keeps the pair.
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) {
            AndroidJavaObject target = (AndroidJavaObject)JavaSide.Lookup(obj);
            string method = (string)JavaSide.Lookup(methodID);
            object[] values = new object[args.Length];
            for (int i = 0; i < args.Length; i++) values[i] = JavaSide.Lookup(args[i].l);
            Engine.Print(target.className + "." + method + "(" + JavaSide.Join(values) + ")");
            if (target.pairs != null && method == "put" && values.Length == 2) {
                string key = JavaSide.Text(values[0]);
                target.pairs.RemoveAll(p => p.Key == key);
                target.pairs.Add(new KeyValuePair<string, string>(key, JavaSide.Text(values[1])));
            }
            return IntPtr.Zero;
        }
    }

    // The table of handles that the raw calls pass instead of objects.
    internal static class JavaSide {
        internal static Dictionary<IntPtr, object> handles = new Dictionary<IntPtr, object>();
        static long next;

        internal static IntPtr Register(object o) {
            IntPtr h = new IntPtr(++next);
            handles[h] = o;
            return h;
        }

        internal static object Lookup(IntPtr h) {
            object o;
            return handles.TryGetValue(h, out o) ? o : null;
        }

        internal static string Text(object o) {
            if (o == null) return "null";
            if (o is bool) return (bool)o ? "true" : "false";
            AndroidJavaObject jo = o as AndroidJavaObject;
            if (jo != null && jo.pairs != null) {
                List<string> parts = new List<string>();
                foreach (KeyValuePair<string, string> p in jo.pairs) parts.Add(p.Key + "=" + p.Value);
                return "{" + string.Join(", ", parts) + "}";
            }
            if (jo != null) return jo.text;
            if (o is IFormattable) return ((IFormattable)o).ToString(null, CultureInfo.InvariantCulture);
            return o.ToString();
        }

        internal static string Join(object[] args) {
            if (args == null) return "";
            string[] parts = new string[args.Length];
            for (int i = 0; i < args.Length; i++) parts[i] = Text(args[i]);
            return string.Join(", ", parts);
        }
    }
}
