// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass: calls reach the stand-ins of
// the Java classes (JavaSide.cs) by method and field name, and each call is printed.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A Java object reached by method and field name.
    /// </summary>
    public class AndroidJavaObject
    {
        internal readonly JavaObject _target;

        internal AndroidJavaObject(JavaObject target)
        {
            _target = target;
        }

        public void Call(string methodName, params object[] args) => _target.Invoke(methodName, args);

        public T Call<T>(string methodName, params object[] args) => Convert<T>(_target.Invoke(methodName, args));

        /// <summary>
        /// In this stub, CallStatic reaches the same method table as Call, and GetStatic the same
        /// fields as Get; Unity keeps a Java class's static and instance members apart.
        /// </summary>
        public void CallStatic(string methodName, params object[] args) => _target.Invoke(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args) => Convert<T>(_target.Invoke(methodName, args));

        public T Get<T>(string fieldName) => Convert<T>(_target.Field(fieldName));

        public T GetStatic<T>(string fieldName) => Convert<T>(_target.Field(fieldName));

        private static T Convert<T>(object value)
        {
            if (value is JavaObject java)
            {
                return (T) (object) new AndroidJavaObject(java);
            }
            return value == null ? default : (T) System.Convert.ChangeType(value, typeof(T));
        }
    }

    /// <summary>
    /// The static side of a Java class.
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(JavaSide.Class(className))
        {
        }
    }

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A Java object or class of the stand-in device: named methods and fields.
    /// </summary>
    internal class JavaObject
    {
        private readonly string _className;
        private readonly System.Collections.Generic.Dictionary<string, Func<object[], object>> _methods =
            new System.Collections.Generic.Dictionary<string, Func<object[], object>>();
        private readonly System.Collections.Generic.Dictionary<string, object> _fields =
            new System.Collections.Generic.Dictionary<string, object>();

        internal JavaObject(string className)
        {
            _className = className;
        }

        internal JavaObject Method(string name, Func<object[], object> body)
        {
            _methods[name] = body;
            return this;
        }

        internal JavaObject Method(string name, Action<object[]> body = null)
        {
            return Method(name, args =>
            {
                body?.Invoke(args);
                return null;
            });
        }

        internal JavaObject SetField(string name, object value)
        {
            _fields[name] = value;
            return this;
        }

        internal object Invoke(string method, object[] args)
        {
            // This stub prints every call to the console, which Unity's AndroidJavaObject does not
            // do.
            Console.WriteLine("[Android] " + _className + "." + method + "(" + string.Join(", ", args.Select(a => a ?? "null")) + ")");
            if (!_methods.TryGetValue(method, out var body))
            {
                throw new AndroidJavaException("java.lang.NoSuchMethodError: no method with name='" + method + "' in class " + _className);
            }
            return body(args);
        }

        internal object Field(string name)
        {
            if (!_fields.TryGetValue(name, out var value))
            {
                throw new AndroidJavaException("java.lang.NoSuchFieldError: no field with name='" + name + "' in class " + _className);
            }
            return value;
        }
    }
}
