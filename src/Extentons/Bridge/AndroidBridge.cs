/*
 * Adapts an AndroidJavaObject to INativeBridge: each Invoke calls the named Java instance method
 * with the given arguments, and the generic form returns that method's result as T.
 */
using UnityEngine;

namespace Extentons.Bridge
{
    public class AndroidBridge : INativeBridge
    {
        private readonly AndroidJavaObject _proxy;

        public AndroidBridge(AndroidJavaObject proxy)
        {
            _proxy = proxy;
        }

        public void Invoke(string method)
        {
            _proxy.Call(method);
        }

        public void Invoke(string method, params object[] value) {
            _proxy.Call(method, value);
        }

        public T Invoke<T>(string method, params object[] value)
        {
            return _proxy.Call<T>(method, value);
        }

        /// <summary>
        /// Reads a Java field.
        /// </summary>
        public T Get<T>(string field)
        {
            return _proxy.Get<T>(field);
        }
    }
}
