/*
 * Keeps typed values addressed by a domain plus key, with an existence check before reading.
 */
namespace CYTADOR.EQTR.Mobile.LocalStorage
{
    public interface IApplicationLocalStorage
    {
        bool HasValue(string domain, string key);

        T GetValue<T>(string domain, string key);

        T SetValue<T>(string domain, string key, T value);
    }
}
