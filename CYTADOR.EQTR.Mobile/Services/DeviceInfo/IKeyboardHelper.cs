namespace CYTADOR.EQTR.Mobile.Services.DeviceInfo;

/// <summary>Keyboard utils.</summary>
public interface IKeyboardHelper
{
    /// <summary>Hides keyboard.</summary>
    public void HideKeyboard();
}
