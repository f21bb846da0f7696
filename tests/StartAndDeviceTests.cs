/*
 * Starts the app through TestApp and checks its services against the Android device objects the
 * tests prepare. The checks cover container registration, the first window's template,
 * preferences-backed local storage, the licence-agreement setting, app folders and version, device
 * id and camera, keyboard hiding and orientation requests. Several tests change shared device
 * state, such as secure settings, system features, system services and the current activity. They
 * rely on TestApp disabling parallel test runs.
 */
using Android.Content.PM;
using Android.OS;
using Android.Views.InputMethods;
using AndroidStandIn;
using CYTADOR.EQTR.DependencyInjection;
using CYTADOR.EQTR.Mobile.LocalStorage;
using CYTADOR.EQTR.Mobile.Services;
using CYTADOR.EQTR.Mobile.Services.AppInfo;
using CYTADOR.EQTR.Mobile.Services.AppSettings;
using CYTADOR.EQTR.Mobile.Services.DeviceInfo;
using CYTADOR.EQTR.Mobile.Services.UiMessaging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Activity = Android.App.Activity;
using AndroidView = Android.Views.View;

namespace CYTADOR.EQTR.Mobile.Tests;

public class StartAndDeviceTests
{
    [Fact]
    public void The_start_resolves_every_registered_service_and_opens_the_window_with_the_background_template()
    {
        var app = TestApp.Start();
        // Collects every interface that a concrete class marked ITransientDependency or
        // ISingletonDependency implements, minus the two marker interfaces themselves. Each of
        // these must then resolve from the started container.
        var services = typeof(MauiProgram).Assembly.GetTypes()
            .Where(t => t.IsClass && !t.IsAbstract && (typeof(ITransientDependency).IsAssignableFrom(t) || typeof(ISingletonDependency).IsAssignableFrom(t)))
            .SelectMany(t => t.GetInterfaces().Where(i => i != typeof(ITransientDependency) && i != typeof(ISingletonDependency)))
            .ToList();

        // Ensures the list is not empty; with no entries, the Assert.All below would pass without
        // checking anything.
        Assert.Contains(typeof(IUiMessagingService), services);
        Assert.All(services, s => Assert.NotNull(app.Services.GetRequiredService(s)));

        var page = TestApp.OpenWindow();
        // The page's ControlTemplate must be the very instance held in the Application's
        // resources, not an equal copy.
        Assert.Same(((Application)TestApp.Get<IApplication>()).Resources["BackgroundImageContentPageTemplate"], page.ControlTemplate);
        // With the default phone idiom, the background shows the portrait image.
        Assert.Equal("portrait_image.png", TestApp.BackgroundImage(page));
    }

    [Fact]
    public void Local_storage_keeps_values_as_json_under_domain_dot_key()
    {
        var storage = TestApp.Get<IApplicationLocalStorage>();

        // The array is stored as JSON text under the preference key formed from the domain, a dot
        // and the key, here "Tests.Storage.Numbers".
        storage.SetValue("Tests.Storage", "Numbers", new[] { 1, 2 });

        Assert.Equal("[1,2]", AndroidDevice.Preferences.Get<string?>("Tests.Storage.Numbers", null));
        Assert.Equal(new[] { 1, 2 }, storage.GetValue<int[]>("Tests.Storage", "Numbers"));
        // A missing key yields the type's default, null for string and 0 for int, rather than an
        // exception.
        Assert.Null(storage.GetValue<string>("Tests.Storage", "Missing"));
        Assert.Equal(0, storage.GetValue<int>("Tests.Storage", "Missing"));
    }

    [Fact]
    public void Local_storage_refuses_an_empty_domain_or_key()
    {
        var storage = TestApp.Get<IApplicationLocalStorage>();

        // An empty domain or key is rejected with ArgumentException, both when reading and when
        // writing.
        Assert.Throws<ArgumentException>(() => storage.HasValue("", "Key"));
        Assert.Throws<ArgumentException>(() => storage.SetValue("Domain", "", 1));
    }

    [Fact]
    public void Eula_acceptance_is_false_until_set_and_read_back_by_a_new_settings_service()
    {
        // Storage is cleared so the flag starts unset. The second Start builds a new container
        // with a new settings service, so reading true there shows the value was persisted to
        // storage rather than kept in one instance.
        TestApp.ClearStorage();
        var settings = TestApp.Start().Services.GetRequiredService<IAppSettingsService>();
        Assert.False(settings.EndUserLicenseAgreement);

        settings.EndUserLicenseAgreement = true;

        Assert.True(TestApp.Start().Services.GetRequiredService<IAppSettingsService>().EndUserLicenseAgreement);
    }

    [Fact]
    public void App_info_gives_the_data_folders_and_a_version_with_the_release_date()
    {
        var info = TestApp.Get<IApplicationInfoService>();

        Assert.Equal(TestApp.DataFolder, info.AppDataFolder);
        // The fault-code index folder sits two levels below the app data folder.
        Assert.Equal(Path.Combine(TestApp.DataFolder, "FaultCodes", "Lucene_Indexes"), info.FaultCodesData);
        Assert.Equal($"0.0.0.0_{Helpers.AppVersionHelper.ReleaseDate}", info.Version);
        Assert.InRange(Helpers.AppVersionHelper.ReleaseDate, DateTime.UtcNow.AddDays(-1), DateTime.UtcNow);
    }

    [Fact]
    public async Task Device_info_gives_the_device_id_and_whether_it_has_a_camera()
    {
        var context = Android.App.Application.Context;
        // The identifier is read from the android_id secure setting. Clearing the system features
        // makes the camera check start with no camera present.
        context.ContentResolver.SecureSettings["android_id"] = "9774d56d682e549c";
        context.PackageManager.SystemFeatures.Clear();
        var deviceInfo = TestApp.Get<IDeviceInfoService>();

        Assert.Equal("9774d56d682e549c", deviceInfo.GetIdentifier());
        Assert.False(await deviceInfo.HasCamera());
        // The any-camera feature on its own is enough for HasCamera to report true.
        context.PackageManager.SystemFeatures.Add(PackageManager.FeatureCameraAny);
        Assert.True(await deviceInfo.HasCamera());
    }

    [Fact]
    public void HideKeyboard_hides_the_soft_keyboard_and_clears_the_focus()
    {
        var keyboard = TestApp.Get<IKeyboardHelper>();
        var activity = new Activity();
        var focused = new AndroidView { WindowToken = new WindowToken() };
        activity.Window.DecorView.FocusedChild = focused;
        ActivityStateManager.Default.Init(activity);
        var systemServices = Android.App.Application.Context.SystemServices;

        // With no input method service registered, HideKeyboard must not throw and leaves the
        // focus where it was.
        systemServices.Remove(Android.Content.Context.InputMethodService);
        keyboard.HideKeyboard();
        Assert.Same(focused, activity.CurrentFocus);

        // The soft input starts bound to the focused view's token. HideKeyboard must clear that
        // binding and also the activity's current focus.
        var inputMethods = new InputMethodManager { SoftInputWindow = focused.WindowToken };
        systemServices[Android.Content.Context.InputMethodService] = inputMethods;
        keyboard.HideKeyboard();
        Assert.Null(inputMethods.SoftInputWindow);
        Assert.Null(activity.CurrentFocus);
    }

    [Fact]
    public void Orientation_service_requests_portrait_or_landscape_on_the_current_activity_only()
    {
        var orientation = TestApp.Get<IDeviceOrientationService>();
        var activity = new Activity();
        ActivityStateManager.Default.Init(activity);

        orientation.SetDeviceOrientation(DisplayOrientation.Landscape);
        Assert.Equal(ScreenOrientation.Landscape, activity.RequestedOrientation);
        // Unknown leaves the previously requested orientation untouched.
        orientation.SetDeviceOrientation(DisplayOrientation.Unknown);
        Assert.Equal(ScreenOrientation.Landscape, activity.RequestedOrientation);
        orientation.SetDeviceOrientation(DisplayOrientation.Portrait);
        Assert.Equal(ScreenOrientation.Portrait, activity.RequestedOrientation);

        // With no current activity, a new request changes nothing, not even on the previously
        // current activity.
        ActivityStateManager.Default.Init(null);
        orientation.SetDeviceOrientation(DisplayOrientation.Landscape);
        Assert.Equal(ScreenOrientation.Portrait, activity.RequestedOrientation);
    }

    /// <summary>
    /// An empty IBinder whose only role is to give the focused view a window token identity.
    /// </summary>
    private class WindowToken : IBinder
    {
    }
}
