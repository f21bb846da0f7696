/*
 * Licenses the device and validates, checks or reads its license, all asynchronously.
 */
namespace CYTADOR.EQTR.Mobile.Network;

public interface ILicensingService
{
    Task<bool> License(LicenseDeviceRequestParams input);

    Task<LicenseValidationResult> ValidateLicense(ValidateLicenseRequestParams request);

    Task<bool> IsDeviceLicensed();

    Task<DeviceLicenseInfo> GetLicenseInfo();
}
