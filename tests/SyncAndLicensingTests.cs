/*
 * Runs synchronization and licensing against two local HTTP servers that Servers starts once and
 * shares across all tests. Its static constructor points the app at them through two environment
 * variables. SignIn wipes local storage and stores a user name and password under a service's
 * storage domain, which is where these services read their credentials from. The tests then check
 * results against the servers' known versions, error messages and request log.
 */
using AndroidStandIn;
using CYTADOR.EQTR.Mobile.FaultCodes.Search;
using CYTADOR.EQTR.Mobile.LocalStorage;
using CYTADOR.EQTR.Mobile.Network;
using CYTADOR.EQTR.Mobile.Network.Exceptions;
using CYTADOR.EQTR.Mobile.Services.AppInfo;
using StandInServers;

namespace CYTADOR.EQTR.Mobile.Tests;

/// <summary>Both stand-in servers on loopback, with the app's clients pointed at them.</summary>
public static class Servers
{
    /// <summary>
    /// Each server is started on a thread-pool task and blocked on until ready, so a plain static
    /// field can hold it. Static field initialisers run before the static constructor body, so both
    /// BaseUrl values exist when the variables are set.
    /// </summary>
    public static readonly DataServer Data = Task.Run(() => DataServer.StartAsync("tester", "secret")).GetAwaiter().GetResult();
    public static readonly LicensingServer Licensing = Task.Run(() => LicensingServer.StartAsync("tester", "secret")).GetAwaiter().GetResult();

    static Servers()
    {
        Environment.SetEnvironmentVariable("EQTR_API_BASE_URL", Data.BaseUrl);
        Environment.SetEnvironmentVariable("EQTR_LICENSING_API_BASE_URL", Licensing.BaseUrl);
    }

    /// <summary>
    /// Clearing storage first drops any licence, version or flag that an earlier test stored. The
    /// default password is the one the servers were started with.
    /// </summary>
    public static void SignIn(string domain, string password = "secret")
    {
        TestApp.ClearStorage();
        TestApp.Store(domain, "Username", Data.Username);
        TestApp.Store(domain, "Password", password);
    }
}

public class SynchronizationTests
{
    /// <summary>
    /// The storage domain under which the synchronization service finds the credentials and the
    /// recorded device data version.
    /// </summary>
    private const string Domain = "CYTADOR.EQTR.Mobile.Synchronization";
    private readonly string _latest = Servers.Data.LatestVersion;
    private readonly IApplicationInfoService _appInfo = TestApp.Get<IApplicationInfoService>();

    [Fact]
    public async Task Download_extracts_the_latest_index_where_the_searcher_finds_its_codes_and_records_the_version()
    {
        Servers.SignIn(Domain);
        var sync = TestApp.Get<ISynchronizationService>();

        // Nothing has been downloaded yet, so the device's version differs from the server's
        // latest and an update is available.
        Assert.Equal(_latest, await sync.GetServerDataVersion());
        Assert.True(await sync.IsUpdateAvailable());
        await sync.DownloadFaultCodesData(_appInfo.FaultCodesData);

        // The searcher reads FaultCodesData directly, which shows the downloaded index was
        // extracted into that folder.
        var found = TestApp.Get<IFaultCodeSearcher>().Search(_appInfo.FaultCodesData, "2842Q005");
        Assert.Equal("Fuel quantity disagree", Assert.Single(found).Title);
        Assert.Equal(_latest, sync.GetDeviceDataVersion());
        Assert.InRange(sync.GetLastSyncDate()!.Value, DateTime.Now.AddMinutes(-1), DateTime.Now);
        // Once the downloaded version is recorded, the device matches the server and no update is
        // reported.
        Assert.False(await sync.IsUpdateAvailable());
    }

    [Fact]
    public async Task A_pinned_version_downloads_that_version()
    {
        Servers.SignIn(Domain);
        var sync = TestApp.Get<ISynchronizationService>();
        // The server offers exactly two versions. Single picks the one that is not the latest, and
        // throws if that count ever differs.
        var older = Servers.Data.Versions.Single(v => v != _latest);

        await sync.DownloadFaultCodesData(_appInfo.FaultCodesData, older);

        Assert.Equal(older, sync.GetDeviceDataVersion());
        // The older index lacks 2842Q005. Because the recorded version is behind the latest, an
        // update is reported as available again.
        Assert.Empty(TestApp.Get<IFaultCodeSearcher>().Search(_appInfo.FaultCodesData, "2842Q005"));
        Assert.True(await sync.IsUpdateAvailable());
    }

    [Fact]
    public async Task Missing_credentials_give_a_ConfigurationException()
    {
        TestApp.ClearStorage();
        // Only a user name is stored, so the missing password makes the call fail with
        // ConfigurationException.
        TestApp.Store(Domain, "Username", "tester");

        await Assert.ThrowsAsync<ConfigurationException>(() => TestApp.Get<ISynchronizationService>().GetServerDataVersion());
    }

    [Fact]
    public async Task Wrong_credentials_give_the_servers_message()
    {
        Servers.SignIn(Domain, password: "wrong");

        var error = await Assert.ThrowsAsync<ServerErrorException>(() => TestApp.Get<ISynchronizationService>().IsUpdateAvailable());

        // The server's error text is passed through unchanged as the exception message.
        Assert.Equal("Invalid user name or password.", error.Message);
    }

    [Fact]
    public async Task An_unknown_version_gives_the_servers_message_and_leaves_the_recorded_version()
    {
        Servers.SignIn(Domain);
        // Recording the latest version first lets the test show that a failed download leaves the
        // recorded version unchanged.
        TestApp.Store(Domain, "DeviceFaultCodesVersion", _latest);
        var sync = TestApp.Get<ISynchronizationService>();

        var error = await Assert.ThrowsAsync<ServerErrorException>(() => sync.DownloadFaultCodesData(_appInfo.FaultCodesData, "1999.01.01"));

        Assert.Equal("Data version '1999.01.01' does not exist.", error.Message);
        Assert.Equal(_latest, sync.GetDeviceDataVersion());
    }
}

public class LicensingTests
{
    private const string Domain = "CYTADOR.EQTR.Mobile.Licensing";

    /// <summary>
    /// xUnit creates a new instance per test, so each licensing test starts signed in with
    /// otherwise empty storage.
    /// </summary>
    public LicensingTests() => Servers.SignIn(Domain);

    [Fact]
    public async Task License_is_refused_with_the_servers_message_and_caches_nothing()
    {
        var licensing = TestApp.Get<ILicensingService>();

        var error = await Assert.ThrowsAsync<ServerErrorException>(() =>
            licensing.License(new LicenseDeviceRequestParams { Code = "ABC-123", UUID = "device-1", DeviceName = "Tablet 7", UserEmail = "a@b.example" }));

        Assert.Equal("The licence code was refused.", error.Message);
        // A refused licence request stores no licence info, and the device still reports itself as
        // unlicensed.
        Assert.False(TestApp.Get<IApplicationLocalStorage>().HasValue(Domain, "LocalStorageLicenseInfo"));
        Assert.False(await licensing.IsDeviceLicensed());
    }

    [Fact]
    public async Task ValidateLicense_gives_IsValid_false_with_the_servers_message()
    {
        // ValidateLicense reports a refusal through IsValid and ErrorMessage rather than by
        // throwing.
        var result = await TestApp.Get<ILicensingService>().ValidateLicense(new ValidateLicenseRequestParams { UUID = "device-1" });

        Assert.False(result.IsValid);
        Assert.Equal("No licence is granted to device 'device-1'.", result.ErrorMessage);
    }

    [Fact]
    public async Task Loading_the_licence_from_the_server_needs_the_device_uuid_and_is_refused()
    {
        // The flag makes the service ask the server for the licence. With no device UUID stored,
        // this fails with ConfigurationException. Once a UUID is stored, the request carries it in
        // its query string, as the server's request log shows.
        TestApp.Store(Domain, "TryLoadLicenseInfoFromServer", true);
        var licensing = TestApp.Get<ILicensingService>();
        await Assert.ThrowsAsync<ConfigurationException>(() => licensing.IsDeviceLicensed());

        TestApp.Store(Domain, "DeviceLicenseUUID", "device-2");
        var error = await Assert.ThrowsAsync<ServerErrorException>(() => licensing.GetLicenseInfo());

        Assert.Equal("No licence is granted to device 'device-2'.", error.Message);
        Assert.Contains("/api/services/app/Licensing/GetDeviceLicenseInfo?uuid=device-2", Servers.Licensing.Requests);
    }

    [Fact]
    public async Task A_token_is_reused_while_it_is_alive()
    {
        var licensing = TestApp.Get<ILicensingService>();
        // Counts authentication calls in the server's log. Because that log is shared with other
        // tests, only the increase is compared: two validations adding one login show the first
        // token was reused.
        int Logins() => Servers.Licensing.Requests.Count(r => r == "/api/TokenAuth/Authenticate");
        var before = Logins();

        await licensing.ValidateLicense(new ValidateLicenseRequestParams { UUID = "device-1" });
        await licensing.ValidateLicense(new ValidateLicenseRequestParams { UUID = "device-1" });

        Assert.Equal(before + 1, Logins());
    }
}
