/*
 * Values are kept in MAUI Preferences as JSON text under a combined "domain.key" name. SetValue
 * serializes and writes the value. GetValue first checks that the key exists and returns
 * default(T) if it doesn't; otherwise it deserializes the stored text. Both hold the same lock, so
 * a read's check-then-fetch cannot interleave with a write made through this class. BuildKey
 * rejects a null or empty domain or key before any storage call.
 */
using CYTADOR.EQTR.DependencyInjection;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using System;

namespace CYTADOR.EQTR.Mobile.LocalStorage;

/// <summary> State saved locally to disk. </summary>
public class PreferencesApplicationStorage : IApplicationLocalStorage, ISingletonDependency
{
    /// <summary>
    /// Shared by GetValue and SetValue so their storage calls run one at a time.
    /// </summary>
    private object _locker = new ();

    /// <inheritdoc cref="IApplicationLocalStorage"/>
    public T GetValue<T>(string domain, string key)
    {
        lock (_locker)
        {
            if (!HasValue(domain, key))
            {
                // A missing key yields the type's default, e.g. false for bool and null for
                // reference types.
                return default(T);
            }

            var valueString = Preferences.Get(BuildKey(domain, key), null);
            return JsonConvert.DeserializeObject<T>(valueString);
        }
    }

    /// <inheritdoc cref="IApplicationLocalStorage"/>
    public bool HasValue(string domain, string key)
    {
        return Preferences.ContainsKey(BuildKey(domain, key));
    }

    /// <inheritdoc cref="IApplicationLocalStorage"/>
    public T SetValue<T>(string domain, string key, T value)
    {
        lock (_locker)
        {
            Preferences.Set(BuildKey(domain, key), JsonConvert.SerializeObject(value));

            return value;
        }
    }

    /// <summary>Builds the lookup key through domain and key.</summary>
    /// <param name="domain">Domain path.</param>
    /// <param name="key">The Method.</param>
    /// <returns>The lookup key.</returns>
    private string BuildKey(string domain, string key)
    {
        if (string.IsNullOrEmpty(domain))
        {
            throw new ArgumentException(domain);
        }

        if (string.IsNullOrEmpty(key))
        {
            throw new ArgumentException(key);
        }

        // Example: domain "Settings" and key "Theme" give "Settings.Theme".
        return domain + "." + key;
    }
}
