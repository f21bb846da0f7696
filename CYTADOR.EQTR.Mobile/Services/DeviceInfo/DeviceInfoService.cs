/*
 * Android device facts. The identifier is the secure settings Android ID. The camera check asks
 * the package manager for any camera feature and wraps the synchronous answer in an already
 * completed task.
 */
using CYTADOR.EQTR.DependencyInjection;
using Android.App;
using Android.Content.PM;
using Android.Provider;
using System.Threading.Tasks;

namespace CYTADOR.EQTR.Mobile.Services.DeviceInfo;

internal class DeviceInfoService : IDeviceInfoService, ISingletonDependency
{
    public string GetIdentifier()
    {
        return Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, Settings.Secure.AndroidId);
    }

    /// <inheritdoc cref="IDeviceInfoService"/>
    public Task<bool> HasCamera()
    {
        var hasCamera = Android.App.Application.Context.PackageManager.HasSystemFeature(PackageManager.FeatureCameraAny);
        return Task.FromResult(hasCamera);
    }
}
