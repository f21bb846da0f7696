/*
 * Bindable input for device licensing: a code, device name, device OS and user email, each with
 * SetProperty change notification. Three further properties hold error text for the code, name and
 * email fields. The mapper ignores them when it fills this object from LicenseDeviceRequestParams,
 * so mapping never sets them.
 */
using Prism.Mvvm;

namespace CYTADOR.EQTR.Mobile.Models.ViewModels;

public class LicenseDeviceParamsViewModel : BindableBase
{
    private string _code;

    public string Code
    {
        get => _code;
        set => SetProperty(ref _code, value);
    }

    private string _deviceName;

    public string DeviceName
    {
        get => _deviceName;
        set => SetProperty(ref _deviceName, value);
    }

    private string _deviceOs;

    public string DeviceOs
    {
        get => _deviceOs;
        set => SetProperty(ref _deviceOs, value);
    }

    private string _userEmail;

    public string UserEmail
    {
        get => _userEmail;
        set => SetProperty(ref _userEmail, value);
    }

    /// <summary>
    /// Only the name, email and code have error text; DeviceOs has none.
    /// </summary>
    private string _deviceNameErrorMessage;

    public string DeviceNameErrorMessage
    {
        get => _deviceNameErrorMessage;
        set => SetProperty(ref _deviceNameErrorMessage, value);
    }

    private string _userEmailErrorMessage;

    public string UserEmailErrorMessage
    {
        get => _userEmailErrorMessage;
        set => SetProperty(ref _userEmailErrorMessage, value);
    }

    private string _codeErrorMessage;

    public string CodeErrorMessage
    {
        get => _codeErrorMessage;
        set => SetProperty(ref _codeErrorMessage, value);
    }   
}
