/*
 * Hides the Android soft keyboard. It asks the input method manager to hide input for the window
 * of the currently focused view, then clears focus from the activity's decor view.
 */
using CYTADOR.EQTR.DependencyInjection;
using CYTADOR.EQTR.Mobile.Services.DeviceInfo;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Microsoft.Maui.ApplicationModel;

namespace CYTADOR.EQTR.Mobile.Platforms.Android.Services;

internal class KeyboardHelper : IKeyboardHelper, ISingletonDependency
{
    public void HideKeyboard()
    {
        var context = Platform.AppContext;

        if (context.GetSystemService(Context.InputMethodService) is InputMethodManager inputMethodManager)
        {
            Activity? activity = Platform.CurrentActivity;
            // When no view has focus, the token is null.
            IBinder? windowToken = activity.CurrentFocus?.WindowToken;
            inputMethodManager.HideSoftInputFromWindow(windowToken, HideSoftInputFlags.None);

            activity.Window.DecorView.ClearFocus();
        }
    }
}
