/*
 * Declares calls by method name, with optional arguments and typed results, plus typed field reads
 * by name.
 */
namespace Extentons.Bridge
{
    public interface INativeBridge
    {
        void Invoke(string method);
        void Invoke(string method, params object[] value);
        T Invoke<T>(string method, params object[] value);
        T Get<T>(string field);
    }
}
