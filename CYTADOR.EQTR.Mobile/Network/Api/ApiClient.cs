/*
 * Wraps one HttpClient for the EQTR web API. Each public method builds a relative URL and sends it
 * through RequestDataAsync or RequestStreamAsync, and failures become
 * InternetConnectivityException or ServerErrorException. LoginAsync caches the mapped token in
 * AuthModel and sets it as a Bearer header on the shared HttpClient. It must therefore run before
 * the data calls, which send no credentials of their own. IsTokenAlive decides whether the cached
 * token is reused or a new login is posted.
 */
using CYTADOR.EQTR.DependencyInjection;
using CYTADOR.EQTR.Mobile.DataMapper;
using CYTADOR.EQTR.Mobile.Network.Exceptions;
using Newtonsoft.Json;
using System.Net;
using System.Text;

namespace CYTADOR.EQTR.Mobile.Network.Api
{
    public class ApiClient : IApiClient, ITransientDependency
    {
        #region private variables
        private const string BASE_URL = "https://service.example/";

        private readonly HttpClient _httpClient;
        private readonly IDataMapper _dataMapper;

        #endregion

        public ApiClient(
            IDataMapper dataMapper)
        {
            _dataMapper = dataMapper;

            _httpClient = BuildHttpClient();
        }

        private ApiAuthModel? AuthModel { get; set; }

        #region API Methods
        public async Task<Stream> GetFaultCodesDataAsync(GetFaultCodesDataRequestParams input, CancellationToken cancellationToken = default)
        {
            // The version goes into the query string as given. The stream is returned unread, so
            // the caller must dispose it to release the response.
            var response = await RequestStreamAsync(null, $"/api/QueueManagement/GetLatestData?version={input.Version}", HttpMethod.Get, cancellationToken)
                .ConfigureAwait(false);

            return response.Stream;
        }

        public async Task<string> GetFaultCodesDataVersionAsync(CancellationToken cancellationToken = default)
        {
            var response = await RequestDataAsync<ApiResponse<string>>(null, $"/api/QueueManagement/GetDataVersion", HttpMethod.Get, cancellationToken)
                .ConfigureAwait(false);

            // An HTTP 2xx reply can still report Success false in its body, and that case becomes
            // a ServerErrorException carrying the body's error message.
            if (!response.Success)
            {
                ThrowServerErrorException(response.Error);
            }

            return response.Result;
        }

        public async Task<ApiAuthModel> LoginAsync(LoginRequestParams input, CancellationToken cancellationToken = default)
        {
            // A live cached token skips the network entirely. Within the token's lifetime the
            // input is not sent and the cached AuthModel is returned.
            if (!IsTokenAlive())
            {
                var response = await RequestDataAsync<ApiResponse<LoginResult>>(input, "/Authorization/Login", HttpMethod.Post, cancellationToken)
                    .ConfigureAwait(false);
                if (!response.Success)
                {
                    ThrowServerErrorException(response.Error);
                }

                AuthModel = _dataMapper.Map<ApiAuthModel>(response.Result);
            }

            // The header is set on every call, including the cached path, and it stays on the
            // shared HttpClient for every later request from this instance.
            _httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", AuthModel.Token);
            return AuthModel;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// An EQTR_API_BASE_URL environment variable overrides the built-in base address. Request
        /// paths start with a slash, so they resolve from the host root: a base ending in /v1/ plus
        /// /api/X gives host/api/X. Expiry of the 10-minute timeout surfaces as an
        /// OperationCanceledException, which the request helpers rethrow unchanged.
        /// </summary>
        private HttpClient BuildHttpClient(IWebProxy proxy = null)
        {
            return new HttpClient
            {
                Timeout = TimeSpan.FromMinutes(10),
                BaseAddress = new Uri(Environment.GetEnvironmentVariable("EQTR_API_BASE_URL") ?? BASE_URL),
                DefaultRequestHeaders =
                {
                    { "clientinfo-platform", "EQTR_APPLICATION" },
                    { "clientinfo-buildDateUTC", Helpers.AppVersionHelper.ReleaseDate.ToUniversalTime().ToString() }
                }
            };
        }

        private static void ThrowServerErrorException(ApiReponseError apiError)
        {
            Exception innerException = null;
            // The inner exception carrying the error code is created only when the server gave a
            // message. A null error object yields a ServerErrorException with an empty message and
            // no inner exception.
            if (apiError?.Message != null)
            {
                innerException = new Exception($"Server error: {apiError?.ErrorCode}");
            }

            throw new ServerErrorException(apiError?.Message ?? "", innerException);
        }

        /// <summary>
        /// Parses a non-success body as ApiResponse, and a parse failure is swallowed. A body that
        /// is not JSON, such as an HTML error page, becomes the exception message verbatim.
        /// </summary>
        static void ThrowServerErrorException(string errorContent)
        {
            ApiResponse<object> response = null;
            try
            {
                response = JsonConvert.DeserializeObject<ApiResponse<object>>(errorContent);
            }
            catch (Exception)
            {
            }

            // A body that parses always throws through the error-object overload. The raw-text
            // throw below runs only when parsing failed or returned null, as it does for an empty
            // body.
            if (response != null)
            {
                ThrowServerErrorException(response.Error);
            }

            throw new ServerErrorException(errorContent);
        }

        private bool IsTokenAlive()
        {
            if (AuthModel == null) return false;
            // Expiry is measured in local time from when the login result was mapped. With
            // AuthDateTime 10:00 and a 3600-second lifetime, the token is alive until 11:00; after
            // that it is cleared and a new login is forced.
            if (AuthModel.AuthDateTime + AuthModel.TokenLifeTime < DateTime.Now)
            {
                AuthModel = null;
                return false;
            }

            return true;
        }

        async Task<T> RequestDataAsync<T>(object content, string urlRequest, HttpMethod type, CancellationToken cancellationToken)
        {
            try
            {
                using (var request = new HttpRequestMessage(type, urlRequest))
                {
                    if (content != null)
                    {
                        request.Content = new StringContent(JsonConvert.SerializeObject(content), Encoding.UTF8, "application/json");
                    }

                    using (var response = await _httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false))
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        var responseContent = await response.Content.ReadAsStringAsync();
                        if (response.IsSuccessStatusCode)
                        {
                            // string and bool results come from the raw body via
                            // Convert.ChangeType, so a bool body must read true or false in any
                            // case. Every other type, including ApiResponse<string>, is
                            // JSON-deserialized.
                            if (typeof(T) == typeof(string) || typeof(T) == typeof(bool))
                            {
                                return (T)Convert.ChangeType(responseContent, typeof(T));
                            }
                            return JsonConvert.DeserializeObject<T>(responseContent);
                        }
                        else
                        {
                            ThrowServerErrorException(responseContent);
                            // ThrowServerErrorException always throws, but the compiler cannot see
                            // that, so this return only satisfies the return type.
                            return default(T);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // WebException becomes a connectivity error with no inner exception.
                // Cancellations, including the HttpClient timeout, and ServerErrorException pass
                // through untouched. Anything else, such as a JSON deserialization failure, is
                // wrapped as an unexpected server error.
                if (ex is WebException)
                {
                    throw new InternetConnectivityException("No internet connection");
                }

                if (ex is OperationCanceledException || ex is ServerErrorException)
                {
                    throw;
                }

                throw new ServerErrorException("Unexpected error", ex);
            }
        }

        async Task<StreamResult> RequestStreamAsync(object content, string urlRequest, HttpMethod type, CancellationToken cancellationToken)
        {
            try
            {
                using (var request = new HttpRequestMessage(type, urlRequest))
                {
                    if (content != null)
                    {
                        request.Content = new StringContent(JsonConvert.SerializeObject(content), Encoding.UTF8, "application/json");
                    }

                    // On success the response is not disposed here because its stream goes back to
                    // the caller, who then owns and disposes it; an error response is disposed here.
                    var response = await _httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
                    cancellationToken.ThrowIfCancellationRequested();

                    if (response.IsSuccessStatusCode)
                    {
                        return new StreamResult
                        {
                            Stream = await response.Content.ReadAsStreamAsync(),
                            ContentLength = response.Content.Headers.ContentLength
                        };
                    }
                    else
                    {
                        using (response)
                        {
                            ThrowServerErrorException(await response.Content.ReadAsStringAsync());
                        }
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex is WebException)
                {
                    throw new InternetConnectivityException("No internet connection");
                }

                if (ex is OperationCanceledException || ex is ServerErrorException)
                {
                    throw;
                }

                throw new ServerErrorException("Unexpected error", ex);
            }
        }
        #endregion

        /// <summary>
        /// Pairs the body stream with the Content-Length header, which is null when the server
        /// sends none. Dispose releases only the stream.
        /// </summary>
        class StreamResult : IDisposable
        {
            public Stream Stream { get; set; }
            public long? ContentLength { get; set; }

            public void Dispose()
            {
                Stream.Dispose();
            }
        }
    }
}
