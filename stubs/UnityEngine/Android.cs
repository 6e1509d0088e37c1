// Stands in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass): a Java class name resolves to the C# class of that full name, reached by reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal Type type;
        internal object instance;

        internal AndroidJavaObject(Type type, object instance)
        {
            this.type = type;
            this.instance = instance;
        }

        public void Call(string methodName, params object[] args) => Invoke(instance, methodName, args);
        public T Call<T>(string methodName, params object[] args) => Wrap<T>(Invoke(instance, methodName, args));
        public T CallStatic<T>(string methodName, params object[] args) => Wrap<T>(Invoke(null, methodName, args));
        public T GetStatic<T>(string fieldName) => Wrap<T>(Field(fieldName, BindingFlags.Static).GetValue(null));

        /// <summary>
        /// This releases nothing, while Unity's Dispose frees the underlying Java reference.
        /// </summary>
        public void Dispose() { }

        internal static Type FindClass(string className)
        {
            string name = className.Replace('/', '.').Replace('$', '+');
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                ?? throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        FieldInfo Field(string name, BindingFlags kind) => type.GetField(name, kind | BindingFlags.Public)
            ?? throw new AndroidJavaException("java.lang.NoSuchFieldError: " + name);

        object Invoke(object target, string methodName, object[] args)
        {
            args = Unwrap(args);
            MethodInfo method = type.GetMethods(BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance))
                .FirstOrDefault(m => m.Name == methodName && Fits(m.GetParameters(), args))
                ?? throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
            // The called method's own exception propagates as it is, while Unity reports an
            // exception thrown on the Java side as AndroidJavaException.
            return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static bool Fits(ParameterInfo[] ps, object[] args) =>
            ps.Length == args.Length && ps.Zip(args, (p, a) => a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a)).All(ok => ok);

        static object[] Unwrap(object[] args) => (args ?? new object[0]).Select(a => a is AndroidJavaObject j ? j.instance : a).ToArray();

        static T Wrap<T>(object result)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return result == null ? default : (T)(object)new AndroidJavaObject(result.GetType(), result);
            return (T)result;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindClass(className), null) { }
    }
}
