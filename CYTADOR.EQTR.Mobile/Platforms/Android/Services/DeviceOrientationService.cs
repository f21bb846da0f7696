/*
 * Android implementation that fixes the current activity to portrait or landscape by setting its
 * requested orientation. Only those two MAUI orientations are in the lookup map. Any other value,
 * or having no current activity, leaves the orientation as it was.
 */
using Android.Content.PM;
using CYTADOR.EQTR.DependencyInjection;
using CYTADOR.EQTR.Mobile.Services;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using System.Collections.Generic;

namespace CYTADOR.EQTR.Mobile.Platforms.Android.Services;

public class DeviceOrientationService : IDeviceOrientationService, ISingletonDependency
{
    private static readonly IReadOnlyDictionary<DisplayOrientation, ScreenOrientation> _androidDisplayOrientationMap
        = new Dictionary<DisplayOrientation, ScreenOrientation>
        {
            [DisplayOrientation.Portrait] = ScreenOrientation.Portrait,
            [DisplayOrientation.Landscape] = ScreenOrientation.Landscape,
        };

    public void SetDeviceOrientation(DisplayOrientation displayOrientation)
    {
        // The empty property pattern both checks for null and binds the activity.
        if (ActivityStateManager.Default.GetCurrentActivity() is { } activity)
        {
            if (_androidDisplayOrientationMap.TryGetValue(displayOrientation, out ScreenOrientation screenOrientation))
            {
                activity.RequestedOrientation = screenOrientation;
            }
        }
    }
}
