/*
 * Downloads fault-code data as a zip, extracts it to disk, and records the version and time of the
 * sync in application local storage. IsUpdateAvailable compares the server's version string with
 * the stored one. Every call that reaches the server first logs in with credentials kept under
 * this service's storage domain. That login lets ApiClient set the Bearer token the following data
 * request relies on.
 */
using CYTADOR.EQTR.DependencyInjection;
using CYTADOR.EQTR.Mobile.DataMapper;
using CYTADOR.EQTR.Mobile.LocalStorage;
using CYTADOR.EQTR.Mobile.Network.Api;
using CYTADOR.EQTR.Mobile.Network.Exceptions;
using System.IO.Compression;
using CYTADOR.EQTR.Mobile.Helpers;
namespace CYTADOR.EQTR.Mobile.Network
{
    public class SynchronizationService : ISynchronizationService, ITransientDependency
    {
        const string DATA_DOMAIN_NAME = "CYTADOR.EQTR.Mobile.Synchronization";

        private readonly IApiClient _apiClient;
        private readonly IApplicationLocalStorage _applicationLocalStorage;

        public SynchronizationService(
            IApiClient apiClient,
            IApplicationLocalStorage applicationLocalStorage)
        {
            _apiClient = apiClient;
            _applicationLocalStorage = applicationLocalStorage;
        }

        private DateTime LastSyncDate
        {
            get => _applicationLocalStorage.GetValue<DateTime>(DATA_DOMAIN_NAME, "LastSyncDate");
            set => _applicationLocalStorage.SetValue<DateTime>(DATA_DOMAIN_NAME, "LastSyncDate", value);
        }

        private string? DeviceFaultCodesVersion
        {
            get => _applicationLocalStorage.GetValue<string>(DATA_DOMAIN_NAME, "DeviceFaultCodesVersion");
            set => _applicationLocalStorage.SetValue<string>(DATA_DOMAIN_NAME, "DeviceFaultCodesVersion", value);
        }

        public async Task DownloadFaultCodesData(string savePath, string dataVersion = "latest")
        {
            var syncDataVersion = dataVersion;
            // "latest" is resolved to a concrete version first, which also logs in, so both
            // branches log in once and "latest" itself is not stored. For example, if the server
            // reports 2.1, the request asks for version=2.1 and 2.1 is stored.
            if (syncDataVersion == "latest")
            {
                syncDataVersion = await GetServerDataVersion();
            }
            else
            {
                await LoginApi();
            }

            var stream = await _apiClient.GetFaultCodesDataAsync(new GetFaultCodesDataRequestParams
            {
                Version = syncDataVersion
            });
            // Creates the parent folder of savePath. A bare file name makes GetDirectoryName
            // return an empty string, which CreateDirectory rejects with an ArgumentException.
            Directory.CreateDirectory(Path.GetDirectoryName(savePath));
            using (stream)
            {
                stream.ExtractZipFromStream(savePath, true);
            }

            // Version and date are written only after extraction returns, so a failed download or
            // extraction keeps the previous values.
            DeviceFaultCodesVersion = syncDataVersion;
            LastSyncDate = DateTime.Now;
        }

        public async Task<bool> IsUpdateAvailable()
        {
            var serverDataVersion = await GetServerDataVersion();
            var deviceDataVersion = GetDeviceDataVersion();

            // This is an ordinal string comparison, so any difference, including case or an older
            // server version, counts as an update.
            return serverDataVersion != deviceDataVersion;
        }

        public DateTime? GetLastSyncDate()
        {
            // Never null, since the value is lifted from the non-nullable DateTime property.
            return LastSyncDate;
        }

        public async Task<string?> GetServerDataVersion()
        {
            await LoginApi();
            return await _apiClient.GetFaultCodesDataVersionAsync();
        }

        public string? GetDeviceDataVersion()
        {
            return DeviceFaultCodesVersion;
        }

        private async Task LoginApi()
        {
            if (!_applicationLocalStorage.HasValue(DATA_DOMAIN_NAME, "Username"))
            {
                throw new ConfigurationException($"IApplicationLocalStorage must contains the value 'UserName' under domain '{DATA_DOMAIN_NAME}'");
            }
            if (!_applicationLocalStorage.HasValue(DATA_DOMAIN_NAME, "Password"))
            {
                throw new ConfigurationException($"IApplicationLocalStorage must contains the value 'Password' under domain '{DATA_DOMAIN_NAME}'");
            }

            string username = _applicationLocalStorage.GetValue<string>(DATA_DOMAIN_NAME, "Username");
            string password = _applicationLocalStorage.GetValue<string>(DATA_DOMAIN_NAME, "Password");
            await _apiClient.LoginAsync(new LoginRequestParams { UsernameOrEmail = username, Password = password });
        }
    }
}
