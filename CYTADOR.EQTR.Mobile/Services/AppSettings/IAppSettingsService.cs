namespace CYTADOR.EQTR.Mobile.Services.AppSettings;

/// <summary> AppSettings service. </summary>
public interface IAppSettingsService
{
    /// <summary>Indicates if the user has accepted de Eula.</summary>
    /// <returns>Indication if user agreed.</returns>
    public bool EndUserLicenseAgreement { get; set; }
}
