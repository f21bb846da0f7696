/*
 * Downloads fault-code data to a path, "latest" by default, and reports update availability, data
 * versions and a last sync date that may be null.
 */
namespace CYTADOR.EQTR.Mobile.Network;

public interface ISynchronizationService
{
    Task DownloadFaultCodesData(string savePath, string dataVersion = "latest");
    Task<bool> IsUpdateAvailable();
    DateTime? GetLastSyncDate();
    Task<string> GetServerDataVersion();
    string GetDeviceDataVersion();
}
