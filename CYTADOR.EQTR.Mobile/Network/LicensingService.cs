/*
 * Keeps a device's license record in application local storage and calls the licensing API only to
 * fill or change it. GetLicenseInfo fetches from the server only when the record is missing and
 * the TryLoadLicenseInfoFromServer flag is set. License overwrites the record with the server's
 * answer, and ValidateLicense stores nothing. Every server path first logs in with credentials
 * read from the same storage domain.
 */
using System;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
using CYTADOR.EQTR.Mobile.Network.Api;
using CYTADOR.EQTR.Mobile.DataMapper;
using CYTADOR.EQTR.Mobile.LocalStorage;
using CYTADOR.EQTR.Mobile.Network.Api.Dto.Licensing;
using CYTADOR.EQTR.DependencyInjection;
using CYTADOR.EQTR.Mobile.Network.Exceptions;

namespace CYTADOR.EQTR.Mobile.Network
{
    public class LicensingService : ILicensingService, ITransientDependency
    {
        const string DATA_DOMAIN_NAME = "CYTADOR.EQTR.Mobile.Licensing";

        private readonly ILicenseApiClient _apiClient;
        private readonly IApplicationLocalStorage _applicationLocalStorage;
        private readonly IDataMapper _dataMapper;

        public LicensingService(
            ILicenseApiClient apiClient,
            IApplicationLocalStorage applicationLocalStorage,
            IDataMapper dataMapper)
        {
            _apiClient = apiClient;
            // A missing storage is replaced with a NullApplictionLocalStorage instance, so the
            // members below never dereference null.
            _applicationLocalStorage = applicationLocalStorage ?? new NullApplictionLocalStorage();
            _dataMapper = dataMapper;
        }

        /// <summary>
        /// Every access reads or writes storage directly, with no in-memory copy, so GetLicenseInfo
        /// reads it twice.
        /// </summary>
        private DeviceLicenseInfo? LocalStorageLicenseInfo
        {
            get => _applicationLocalStorage.GetValue<DeviceLicenseInfo>(DATA_DOMAIN_NAME, "LocalStorageLicenseInfo");
            set => _applicationLocalStorage.SetValue<DeviceLicenseInfo>(DATA_DOMAIN_NAME, "LocalStorageLicenseInfo", value);
        }

        public async Task<DeviceLicenseInfo?> GetLicenseInfo()
        {
            var loadLicenseInfoFromServer = _applicationLocalStorage.GetValue<bool>(DATA_DOMAIN_NAME, "TryLoadLicenseInfoFromServer");
            if(LocalStorageLicenseInfo ==null && loadLicenseInfoFromServer)
            {
                // The UUID is checked before logging in, so a misconfigured device fails without
                // any network call.
                if (!_applicationLocalStorage.HasValue(DATA_DOMAIN_NAME, "DeviceLicenseUUID"))
                {
                    throw new ConfigurationException($"When domain {DATA_DOMAIN_NAME} has value 'TryLoadLicenseInfoFromServer' set to 'true', IApplicationLocalStorage must contains the value 'DeviceLicenseUUID' under domain '{DATA_DOMAIN_NAME}'");
                }

                await LoginApi();
                var data = await _apiClient.GetDeviceLicenseInfo(_applicationLocalStorage.GetValue<string>(DATA_DOMAIN_NAME, "DeviceLicenseUUID"));
                // The fetched record is stored, so later calls return it from storage and skip the
                // server.
                LocalStorageLicenseInfo = _dataMapper.Map<DeviceLicenseInfo>(data);
            }

            return LocalStorageLicenseInfo;
        }

        public async Task<bool> IsDeviceLicensed()
        {
            // Only presence is checked; fields such as IsActive or ValidToUtc are not examined
            // here.
            return (await GetLicenseInfo()) != null;
        }

        public async Task<bool> License(LicenseDeviceRequestParams input)
        {
            await LoginApi();
            var data = await _apiClient.LicenseDevice(input);
            LocalStorageLicenseInfo = _dataMapper.Map<DeviceLicenseInfo>(data);

            // Always true. Failures surface as exceptions from the login, the API call or the
            // mapping, and they leave the previously stored record in place.
            return true;
        }

        public async Task<LicenseValidationResult> ValidateLicense(ValidateLicenseRequestParams request)
        {
            await LoginApi();
            var validationResult = await _apiClient.ValidateLicense(request);
            return _dataMapper.Map<LicenseValidationResult>(validationResult);
        }

        /// <summary>
        /// Credentials are read from storage on each call, and both keys are checked before either
        /// is read.
        /// </summary>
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

            string username = _applicationLocalStorage.GetValue<String>(DATA_DOMAIN_NAME, "Username");
            string password = _applicationLocalStorage.GetValue<String>(DATA_DOMAIN_NAME, "Password");
            await _apiClient.LoginAsync(new LicensingLoginRequestParams { UsernameOrEmail = username, Password = password });
        }
    }
}
