/*
 * Implements INativeBridge over a single AndroidJavaClass created from the given class name, and
 * forwards every call to a static method or static field of that class.
 */
using UnityEngine;

namespace Extentons.Bridge
{
    /// <summary>
    /// Forwards calls to the static methods and fields of a Java class.
    /// </summary>
    public class AndroidStaticBridge : INativeBridge
    {
        private readonly AndroidJavaClass _class;

        public AndroidStaticBridge(string className)
        {
            _class = new AndroidJavaClass(className);
        }

        public void Invoke(string method)
        {
            _class.CallStatic(method);
        }

        public void Invoke(string method, params object[] value)
        {
            // The array is handed on as the params array, so each element becomes one Java
            // argument.
            _class.CallStatic(method, value);
        }

        public T Invoke<T>(string method, params object[] value)
        {
            return _class.CallStatic<T>(method, value);
        }

        public T Get<T>(string field)
        {
            return _class.GetStatic<T>(field);
        }
    }
}
