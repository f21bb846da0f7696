namespace CYTADOR.EQTR.Mobile.Services.AppInfo;

/// <summary> AppInfo service. </summary>
public interface IApplicationInfoService
{  
    /// <summary>AppDataFolder path.</summary>
    public string AppDataFolder { get; }

    /// <summary>FaultCodesData path.</summary>
    public string FaultCodesData { get; }

    public string Version { get; }
}
