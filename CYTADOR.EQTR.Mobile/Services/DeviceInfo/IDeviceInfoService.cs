using System.Threading.Tasks;

namespace CYTADOR.EQTR.Mobile.Services.DeviceInfo;

/// <summary>Device information service.</summary>
public interface IDeviceInfoService
{
    /// <summary> Obtains a unique identifier for current device. </summary>
    /// <returns> A unique device id. </returns>
    public string GetIdentifier();

    /// <summary> Gets a value indicating if device has a camera. </summary>
    /// <returns> A task that represents the work queued to execute. This task can be awaited and determines if device has a Camera. </returns>
    public Task<bool> HasCamera();
}
