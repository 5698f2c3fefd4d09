// Stand-in for Unity's bridge to Java: the Java classes stand here as C# classes of the same full name.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected Type type;

        public AndroidJavaObject(string className, params object[] args)
        {
            type = typeof(AndroidJavaObject).Assembly.GetType(className);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName) { return (T)type.GetField(fieldName).GetValue(null); }

        public void CallStatic(string methodName, params object[] args) { type.GetMethod(methodName).Invoke(null, args); }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }

        // A call from Java reaches the method of that name, private ones too.
        public virtual AndroidJavaObject Invoke(string methodName, params object[] args)
        {
            GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .First(m => m.Name == methodName && m.GetParameters().Length == args.Length).Invoke(this, args);
            return null;
        }
    }
}

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static UnityEngine.AndroidJavaObject currentActivity = new UnityEngine.AndroidJavaObject("android.app.Activity");
    }
}
