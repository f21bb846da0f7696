/*
 * Async licensing API calls that log in, license a device, validate a license and fetch a device's
 * license info by its uuid string. Each call takes an optional cancellation token.
 */
using CYTADOR.EQTR.Mobile.Network.Api.Dto.Licensing;

namespace CYTADOR.EQTR.Mobile.Network.Api;

public interface ILicenseApiClient
{
    Task<LicensingApiAuthModel> LoginAsync(LicensingLoginRequestParams input, CancellationToken cancellationToken = default);

    Task<LicenseDeviceResult> LicenseDevice(LicenseDeviceRequestParams input, CancellationToken cancellationToken = default);

    Task<ValidateLicenseResult> ValidateLicense(ValidateLicenseRequestParams input, CancellationToken cancellationToken = default);

    Task<DeviceLicenseInfoResult> GetDeviceLicenseInfo(string uuid, CancellationToken cancellationToken = default);
}
