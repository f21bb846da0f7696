/*
 * Talks to the licensing REST API over one HttpClient per instance, sending JSON bodies and
 * reading LicensingApiResponse envelopes. LoginAsync caches the mapped auth model and sets the
 * Bearer header on the shared client, so the other calls carry that header only after a login on
 * the same instance. All four public calls go through RequestDataAsync, which turns non-success
 * status codes and unexpected failures into ServerErrorException. Each public call also throws one
 * when the envelope reports Success false.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using CYTADOR.EQTR.DependencyInjection;
using CYTADOR.EQTR.Mobile.DataMapper;
using CYTADOR.EQTR.Mobile.Helpers;
using CYTADOR.EQTR.Mobile.Network.Api.Dto.Licensing;
using CYTADOR.EQTR.Mobile.Network.Exceptions;
using Newtonsoft.Json;
using System.Net;

namespace CYTADOR.EQTR.Mobile.Network.Api
{
    public class LicensingApiClient : ILicenseApiClient, ITransientDependency
    {
        /// <summary>
        /// Used as the base address when EQTR_LICENSING_API_BASE_URL is not set.
        /// </summary>
        private const string API_BASE_URL = "https://licensing.example/api/";
        private const int TENANT_ID = 4; // Static Tenant ID

        private readonly HttpClient _httpClient;
        private readonly IDataMapper _dataMapper;

        public LicensingApiClient(IDataMapper dataMapper)
        {
            _dataMapper = dataMapper;
            _httpClient = BuildHttpClient();
        }

        /// <summary>
        /// Null until the first successful login, and reset to null by IsTokenAlive once the token
        /// has expired.
        /// </summary>
        private LicensingApiAuthModel AuthModel { get; set; }

        public async Task<LicensingApiAuthModel> LoginAsync(LicensingLoginRequestParams input,
            CancellationToken cancellationToken = default)
        {
            // A live cached token skips the network round trip. In both branches the Authorization
            // header is applied again from AuthModel.
            if (!IsTokenAlive())
            {
                var loginResponse = await RequestDataAsync<LicensingApiResponse<LicenseLoginResult>>(input,
                        "TokenAuth/Authenticate",
                        HttpMethod.Post,
                        cancellationToken)
                    .ConfigureAwait(
                        false);

                // Success false throws before AuthModel is touched, so any earlier cached value
                // stays as it was.
                if (!loginResponse.Success)
                {
                    ThrowServerErrorException(loginResponse.Error);
                }

                // The mapping stamps AuthDateTime with the current time and converts the second
                // counts to lifetimes.
                AuthModel = _dataMapper.Map<LicensingApiAuthModel>(loginResponse.Result);
            }

            _httpClient.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue("Bearer", AuthModel.Token);

            return AuthModel;
        }

        public async Task<LicenseDeviceResult> LicenseDevice(LicenseDeviceRequestParams input,
            CancellationToken cancellationToken = default)
        {
            // The request model goes out as the JSON body, and authorization comes from the header
            // set by LoginAsync.
            var result = await RequestDataAsync<LicensingApiResponse<LicenseDeviceResult>>(input,
                    "services/app/Licensing/LicenseDevice",
                    HttpMethod.Post,
                    cancellationToken)
                .ConfigureAwait(
                    false);

            if (!result.Success)
            {
                ThrowServerErrorException(result.Error);
            }

            return result.Result;
        }

        public async Task<ValidateLicenseResult> ValidateLicense(ValidateLicenseRequestParams input,
            CancellationToken cancellationToken = default)
        {
            // No body is sent; the UUID travels URL-encoded in the query string, although the
            // method is POST.
            var result = await RequestDataAsync<LicensingApiResponse<ValidateLicenseResult>>(null,
                    $"services/app/Licensing/ValidateDeviceLicense?uuid={HttpUtility.UrlEncode(input.UUID)}",
                    HttpMethod.Post,
                    cancellationToken)
                .ConfigureAwait(
                    false);

            if (!result.Success)
            {
                ThrowServerErrorException(result.Error);
            }

            return result.Result;
        }

        public async Task<DeviceLicenseInfoResult?> GetDeviceLicenseInfo(string uuid,
            CancellationToken cancellationToken = default)
        {
            // The result is nullable because the envelope's Result may be absent even when Success
            // is true.
            var result = await RequestDataAsync<LicensingApiResponse<DeviceLicenseInfoResult>?>(null,
                    $"services/app/Licensing/GetDeviceLicenseInfo?uuid={HttpUtility.UrlEncode(uuid)}",
                    HttpMethod.Get,
                    cancellationToken)
                .ConfigureAwait(false);

            if (!result.Success)
            {
                ThrowServerErrorException(result.Error);
            }

            return result.Result;
        }

        private HttpClient BuildHttpClient(IWebProxy? proxy = null)
        {
            // Ten-minute timeout. Request paths are relative and resolve against this base
            // address, so an override URL also needs a trailing slash or its last segment is
            // replaced.
            var httpClient = new HttpClient
            {
                Timeout = TimeSpan.FromMinutes(10),
                BaseAddress = new Uri(Environment.GetEnvironmentVariable("EQTR_LICENSING_API_BASE_URL") ?? API_BASE_URL),
                DefaultRequestHeaders = { { "clientinfo-platform", "EQTR_APPLICATION" } }
            };

            httpClient.DefaultRequestHeaders.Add("Abp.TenantId", TENANT_ID.ToString());
            // The build date is written in the current culture's default DateTime format.
            httpClient.DefaultRequestHeaders.Add("clientinfo-buildDateUTC", AppVersionHelper.ReleaseDate.ToUniversalTime().ToString());

            return httpClient;
        }

        private bool IsTokenAlive()
        {
            if (AuthModel == null)
            {
                return false;
            }

            // For example, a login at 10:00 with a 3600-second lifetime stays alive until 11:00
            // local time. After that the cache is cleared, so the next LoginAsync authenticates
            // again.
            if (AuthModel.AuthDateTime + AuthModel.TokenLifeTime < DateTime.Now)
            {
                AuthModel = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Details, when present, become the inner exception. A null error or message falls back to
        /// a generic text.
        /// </summary>
        private static void ThrowServerErrorException(LicensingApiReponseError? apiError)
        {
            Exception? exDetails = null;
            if (apiError?.Details != null)
            {
                exDetails = new Exception("Server error: " + apiError.Details);
            }

            throw new ServerErrorException(apiError?.Message ?? "Unknown server error",
                exDetails);
        }

        /// <summary>
        /// Handles error bodies of non-success HTTP responses. A body that parses as an envelope
        /// throws with its Error; a body that fails to parse, or parses to null, throws with the
        /// raw text as the message.
        /// </summary>
        private static void ThrowServerErrorException(string errorContent)
        {
            LicensingApiResponse<object?>? parsedError = null;
            try
            {
                parsedError = JsonConvert.DeserializeObject<LicensingApiResponse<object?>>(errorContent);
            }
            catch (Exception e)
            {
            }

            if (parsedError != null)
            {
                ThrowServerErrorException(parsedError.Error);
            }

            throw new ServerErrorException(errorContent);
        }

        private async Task<T> RequestDataAsync<T>(object? content, string urlRequest, HttpMethod type,
            CancellationToken cancellationToken)
        {
            try
            {
                using (var request = new HttpRequestMessage(type, urlRequest))
                {
                    // Null content sends the request without a body.
                    if (content != null)
                    {
                        request.Content =
                            new StringContent(JsonConvert.SerializeObject(content), Encoding.UTF8, "application/json");
                    }

                    using (var response = await _httpClient.SendAsync(request, cancellationToken))
                    {
                        // Cancellation is checked again once the response has arrived.
                        cancellationToken.ThrowIfCancellationRequested();

                        var result = await response.Content.ReadAsStringAsync();
                        if (response.IsSuccessStatusCode)
                        {
                            // String results return the raw body. Bool results go through
                            // Convert.ChangeType, so the body must be true or false text.
                            if (typeof(T) == typeof(string) || typeof(T) == typeof(bool))
                            {
                                return (T)Convert.ChangeType(result, typeof(T));
                            }

                            return JsonConvert.DeserializeObject<T>(result)!;
                        }

                        // ThrowServerErrorException always throws, so the return below is never
                        // reached.
                        ThrowServerErrorException(result);

                        return default;
                    }
                }
            }
            catch (Exception ex)
            {
                // Cancellation, including an HttpClient timeout surfacing as
                // OperationCanceledException, and server errors pass through unchanged. Anything
                // else, such as a network or JSON parse failure, is wrapped in an unexpected-error
                // ServerErrorException.
                if (ex is OperationCanceledException or ServerErrorException)
                {
                    throw;
                }

                throw new ServerErrorException("Unexpected error", ex);
            }
        }
    }
}
