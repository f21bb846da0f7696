/*
 * Persists settings through IApplicationLocalStorage under one fixed domain, using each property's
 * name as its key. Reading the agreement flag before it has ever been set yields false, because
 * GetValue returns default for a missing key.
 */
using CYTADOR.EQTR.DependencyInjection;
using CYTADOR.EQTR.Mobile.LocalStorage;

namespace CYTADOR.EQTR.Mobile.Services.AppSettings;

/// <summary> AppSettings service. </summary>
internal class AppSettingsService : IAppSettingsService, ISingletonDependency
{
    /// <summary> Path to the app settings. </summary>
    private const string DATA_DOMAIN_NAME = "CYTADOR.EQTR.Mobile.AppSettings";
    private readonly IApplicationLocalStorage _applicationLocalStorage;

    /// <param name="applicationLocalStorage">Application local storage.</param>
    public AppSettingsService(IApplicationLocalStorage applicationLocalStorage)
    {
        _applicationLocalStorage = applicationLocalStorage;
    }

    /// <inheritdoc cref="IAppSettingsService"/>
    public bool EndUserLicenseAgreement
    {
        get => _applicationLocalStorage.GetValue<bool>(DATA_DOMAIN_NAME, nameof(EndUserLicenseAgreement));
        // The bool is stored as JSON text by the storage's SetValue.
        set => _applicationLocalStorage.SetValue(DATA_DOMAIN_NAME, nameof(EndUserLicenseAgreement), value);
    }
}
