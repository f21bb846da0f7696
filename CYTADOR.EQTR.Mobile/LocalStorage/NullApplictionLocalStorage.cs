/*
 * Local storage that stores nothing: reads return default, HasValue is false and SetValue only
 * hands the value back.
 */
namespace CYTADOR.EQTR.Mobile.LocalStorage;

internal class NullApplictionLocalStorage : IApplicationLocalStorage
{      
    public T? GetValue<T>(string domain, string key)
    {
        return default;
    }

    public bool HasValue(string domain, string key)
    {
        return false;
    }

    public T? SetValue<T>(string domain, string key, T value)
    {
        return value;
    }
}
