// Stand-in for the Android part of MAUI's application model, which the net10.0 build of MAUI lacks:
// Platform.AppContext, Platform.CurrentActivity and ActivityStateManager.
using Android.App;
using Android.Content;

namespace Microsoft.Maui.ApplicationModel
{
    public static class AndroidPlatformExtensions
    {
        extension(Platform)
        {
            public static Context AppContext => Android.App.Application.Context;

            public static Activity? CurrentActivity => ActivityStateManager.Default.GetCurrentActivity();
        }
    }

    public class ActivityStateManager
    {
        private Activity? _currentActivity;

        public static ActivityStateManager Default { get; } = new();

        /// <summary>What an activity's start does on a phone: it becomes the current activity.</summary>
        public void Init(Activity? activity) => _currentActivity = activity;

        public Activity? GetCurrentActivity() => _currentActivity;
    }
}
