/*
 * Computes each value on every read: the app data directory, a FaultCodes/Lucene_Indexes path
 * beneath it, and a version made of a fixed prefix plus the release date.
 */
using CYTADOR.EQTR.DependencyInjection;
using CYTADOR.EQTR.Mobile.Helpers;
using Microsoft.Maui.Storage;
using System.IO;

namespace CYTADOR.EQTR.Mobile.Services.AppInfo;

public class ApplicationInfoService : IApplicationInfoService, ISingletonDependency
{
    public string AppDataFolder { get => FileSystem.Current.AppDataDirectory; }
    public string FaultCodesData { get => Path.Combine(AppDataFolder, "FaultCodes", "Lucene_Indexes");  }
    public string Version { get => $"0.0.0.0_{AppVersionHelper.ReleaseDate}"; }
}
