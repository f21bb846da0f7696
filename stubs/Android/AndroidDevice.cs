// Stand-in for the Android device and for MAUI's Android platform services (Preferences, FileSystem,
// DeviceInfo, DeviceDisplay, Launcher, dispatcher), which throw NotImplementedInReferenceAssemblyException
// on net10.0. Install puts them in place, as the Android host would before the app starts.
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using Android.App;
using Android.Views.InputMethods;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Storage;

namespace AndroidStandIn
{
    public static class AndroidDevice
    {
        public static StandInPreferences Preferences { get; private set; } = null!;
        public static StandInFileSystem FileSystem { get; private set; } = null!;
        public static StandInDeviceInfo DeviceInfo { get; } = new();
        public static StandInDeviceDisplay DeviceDisplay { get; } = new();
        public static StandInLauncher Launcher { get; } = new();

        /// <summary>Installs the device's services; the app's data lives in dataFolder.</summary>
        public static void Install(string dataFolder)
        {
            Directory.CreateDirectory(dataFolder);
            FileSystem = new StandInFileSystem(dataFolder);
            Preferences = new StandInPreferences(Path.Combine(dataFolder, "preferences.json"));
            DispatcherProvider.SetCurrent(new StandInDispatcherProvider());
            SetService(typeof(Microsoft.Maui.Storage.Preferences), "SetDefault", Preferences);
            SetService(typeof(Microsoft.Maui.Storage.FileSystem), "SetCurrent", FileSystem);
            SetService(typeof(Microsoft.Maui.Devices.DeviceInfo), "SetCurrent", DeviceInfo);
            SetService(typeof(Microsoft.Maui.Devices.DeviceDisplay), "SetCurrent", DeviceDisplay);
            SetService(typeof(Microsoft.Maui.ApplicationModel.Launcher), "SetDefault", Launcher);
            Android.App.Application.Context.SystemServices[Android.Content.Context.InputMethodService] = new InputMethodManager();
            ActivityStateManager.Default.Init(new Activity());
        }

        private static void SetService(Type facade, string setter, object implementation) =>
            facade.GetMethod(setter, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)!.Invoke(null, new[] { implementation });
    }

    /// <summary>Key-value store kept in one JSON file, as Android keeps shared preferences.</summary>
    public class StandInPreferences : IPreferences
    {
        private readonly string _file;
        private readonly Dictionary<string, string> _values;

        public StandInPreferences(string file)
        {
            _file = file;
            _values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))! : new();
        }

        public bool ContainsKey(string key, string? sharedName = null)
        {
            lock (_values) return _values.ContainsKey(FullKey(key, sharedName));
        }

        public void Remove(string key, string? sharedName = null) => Update(() => _values.Remove(FullKey(key, sharedName)));

        public void Clear(string? sharedName = null) => Update(() =>
        {
            foreach (var key in _values.Keys.Where(k => k.StartsWith(FullKey("", sharedName))).ToList())
            {
                _values.Remove(key);
            }
        });

        public void Set<T>(string key, T value, string? sharedName = null) =>
            Update(() => _values[FullKey(key, sharedName)] = Convert.ToString(value, CultureInfo.InvariantCulture)!);

        public T Get<T>(string key, T defaultValue, string? sharedName = null)
        {
            lock (_values)
            {
                return _values.TryGetValue(FullKey(key, sharedName), out var value)
                    ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture)
                    : defaultValue;
            }
        }

        /// <summary>
        /// Every shared name lives in the one file under a "name/" key prefix, where Android keeps
        /// a separate store for each shared name.
        /// </summary>
        private static string FullKey(string key, string? sharedName) => $"{sharedName}/{key}";

        private void Update(Action change)
        {
            lock (_values)
            {
                change();
                File.WriteAllText(_file, JsonSerializer.Serialize(_values));
            }
        }
    }

    /// <summary>App data in a folder; app-package files are the ones copied beside the app.</summary>
    public class StandInFileSystem : IFileSystem
    {
        public StandInFileSystem(string appDataDirectory)
        {
            AppDataDirectory = appDataDirectory;
        }

        public string AppDataDirectory { get; }

        /// <summary>
        /// This folder is not created here, unlike Android's cache folder, which always exists.
        /// </summary>
        public string CacheDirectory => Path.Combine(AppDataDirectory, "cache");

        public Task<Stream> OpenAppPackageFileAsync(string filename) =>
            Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));

        public Task<bool> AppPackageFileExistsAsync(string filename) =>
            Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));
    }

    public class StandInDeviceInfo : IDeviceInfo
    {
        /// <summary>
        /// These are fixed values for a virtual Android 14 phone, where MAUI reads them from the
        /// device's build.
        /// </summary>
        public string Model => "Android stand-in";
        public string Manufacturer => "stand-in";
        public string Name => "Android stand-in";
        public string VersionString => "14";
        public Version Version => new(14, 0);
        public DevicePlatform Platform => DevicePlatform.Android;
        public DeviceIdiom Idiom { get; set; } = DeviceIdiom.Phone;
        public DeviceType DeviceType => DeviceType.Virtual;
    }

    public class StandInDeviceDisplay : IDeviceDisplay
    {
        private DisplayInfo _mainDisplayInfo = new(1080, 2400, 2.75, DisplayOrientation.Portrait, DisplayRotation.Rotation0);

        /// <summary>
        /// The value is only stored and the screen is not kept on, unlike MAUI, which sets the
        /// window's keep-screen-on flag.
        /// </summary>
        public bool KeepScreenOn { get; set; }

        /// <summary>Setting it is the device turning or changing its display.</summary>
        public DisplayInfo MainDisplayInfo
        {
            get => _mainDisplayInfo;
            set
            {
                _mainDisplayInfo = value;
                MainDisplayInfoChanged?.Invoke(this, new DisplayInfoChangedEventArgs(value));
            }
        }

        public event EventHandler<DisplayInfoChangedEventArgs>? MainDisplayInfoChanged;
    }

    /// <summary>Opens nothing: it keeps the URIs it was asked to open.</summary>
    public class StandInLauncher : ILauncher
    {
        public List<Uri> OpenedUris { get; } = new();

        /// <summary>
        /// This always gives true, unlike MAUI, which asks Android whether any app handles the URI.
        /// </summary>
        public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

        public Task<bool> OpenAsync(Uri uri)
        {
            lock (OpenedUris) OpenedUris.Add(uri);
            return Task.FromResult(true);
        }

        /// <summary>
        /// It opens no file and gives false.
        /// </summary>
        public Task<bool> OpenAsync(OpenFileRequest request) => Task.FromResult(false);

        public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);
    }

    /// <summary>One UI thread for the whole process: dispatched actions run at once, on the caller.</summary>
    public class StandInDispatcherProvider : IDispatcherProvider, IDispatcher
    {
        public IDispatcher? GetForCurrentThread() => this;

        public bool IsDispatchRequired => false;

        public bool Dispatch(Action action)
        {
            action();
            return true;
        }

        public bool DispatchDelayed(TimeSpan delay, Action action)
        {
            // The action runs on a thread-pool thread after the delay, not on the UI thread as
            // with MAUI's Android dispatcher.
            Task.Delay(delay).ContinueWith(_ => action());
            return true;
        }

        /// <summary>
        /// MAUI's dispatcher gives a timer, while this stub throws.
        /// </summary>
        public IDispatcherTimer CreateTimer() => throw new NotSupportedException("The stand-in dispatcher has no timers.");
    }
}
