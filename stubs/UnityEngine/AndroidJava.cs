// Stand-in for Unity's Java bridge. Off Android every constructor throws, as with no Java VM. On
// Android it stands in for the device and the ad SDKs: each call is recorded in order (read-only,
// for tests); a result of type AndroidJavaObject is a new object named after the member, any other
// result is the type's default, except the density of an android.util.DisplayMetrics, which is the
// device's as Android defines it: Screen.dpi / 160, or 1 where Screen.dpi is unknown (0).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        static readonly List<string> calls = new List<string>();
        readonly string javaName;

        public static IReadOnlyList<string> Calls { get { return calls; } }

        public AndroidJavaObject(string className, params object[] args) : this(className, true) { }

        AndroidJavaObject(string javaName, bool needsVm)
        {
            if (needsVm && Application.platform != RuntimePlatform.Android)
            {
                throw new AndroidJavaException("No Java VM: " + javaName + " can only be reached on Android.");
            }
            this.javaName = javaName;
        }

        public void Call(string methodName, params object[] args) { Record<object>(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Record<T>(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Record<object>(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Record<T>(methodName, args); }
        public T Get<T>(string fieldName) { return Record<T>(fieldName, null); }
        public T GetStatic<T>(string fieldName) { return Record<T>(fieldName, null); }
        public void Dispose() { }
        public override string ToString() { return javaName; }

        T Record<T>(string member, object[] args)
        {
            string arguments = args == null ? "" : "(" + string.Join(", ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")";
            calls.Add(javaName + "." + member + arguments);
            if (javaName == "android.util.DisplayMetrics" && member == "density")
            {
                return (T)(object)(Screen.dpi > 0f ? Screen.dpi / 160f : 1f);
            }
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(member, false) : default(T);
        }

        internal static void Reset() { calls.Clear(); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
