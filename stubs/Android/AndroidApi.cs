// Stand-in for the Android API (Mono.Android), which needs the Android workload and SDK: only the
// types and members that the app's Android services call, over a small device state.
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.OS
{
    public interface IBinder
    {
    }
}

namespace Android.Content
{
    public class Context
    {
        public const string InputMethodService = "input_method";

        public ContentResolver ContentResolver { get; } = new();

        public PackageManager PackageManager { get; } = new();

        /// <summary>The system services this device offers, by name.</summary>
        public Dictionary<string, object> SystemServices { get; } = new();

        public object? GetSystemService(string name) => SystemServices.GetValueOrDefault(name);
    }

    public class ContentResolver
    {
        /// <summary>The device's secure settings, such as its android_id.</summary>
        public Dictionary<string, string> SecureSettings { get; } = new();
    }
}

namespace Android.Content.PM
{
    public class PackageManager
    {
        public const string FeatureCameraAny = "android.hardware.camera.any";

        /// <summary>The hardware features this device has.</summary>
        public HashSet<string> SystemFeatures { get; } = new();

        public bool HasSystemFeature(string name) => SystemFeatures.Contains(name);
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
    }
}

namespace Android.Provider
{
    public class Settings
    {
        public class Secure
        {
            public const string AndroidId = "android_id";

            public static string? GetString(Content.ContentResolver resolver, string name) => resolver.SecureSettings.GetValueOrDefault(name);
        }
    }
}

namespace Android.App
{
    public class Application
    {
        public static Content.Context Context { get; set; } = new();
    }

    public class Activity : Content.Context
    {
        public Views.Window Window { get; } = new();

        public Views.View? CurrentFocus => Window.DecorView.FocusedChild;

        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
    }
}

namespace Android.Views
{
    public class View
    {
        public IBinder? WindowToken { get; set; }

        /// <summary>The view in this tree that has the focus, if any.</summary>
        public View? FocusedChild { get; set; }

        public void ClearFocus()
        {
            FocusedChild?.ClearFocus();
            FocusedChild = null;
        }
    }

    public class Window
    {
        public View DecorView { get; } = new();
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags
    {
        None = 0,
    }

    public class InputMethodManager
    {
        /// <summary>The window whose input the soft keyboard serves now; null when it is hidden.</summary>
        public IBinder? SoftInputWindow { get; set; }

        public bool HideSoftInputFromWindow(IBinder? windowToken, HideSoftInputFlags flags)
        {
            if (windowToken is null || windowToken != SoftInputWindow)
            {
                return false;
            }

            SoftInputWindow = null;
            return true;
        }
    }
}

namespace _Microsoft.Android.Resource.Designer
{
    public class Resource
    {
    }
}
