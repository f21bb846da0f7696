
/*
 * Shapes for the API's JSON envelope and the cached login state. Replies are read as
 * ApiResponse<T>, whose Error feeds ServerErrorException when Success is false.
 */
using Newtonsoft.Json;

using System;
using System.Net;

namespace CYTADOR.EQTR.Mobile.Network.Api
{
    public class ApiReponseError
    {
        [JsonProperty("ErrorCode")]
        public int? ErrorCode { get; set; }

        [JsonProperty("Message")]
        public string Message { get; set; }
    }

    public class ApiResponse<T>
    {
        /// <summary>
        /// These private setters are still filled, because Newtonsoft.Json writes to members marked
        /// with JsonProperty.
        /// </summary>
        [JsonProperty("Success")]
        public bool Success { get; private set; }
        [JsonProperty("StatusCode")]
        public HttpStatusCode StatusCode { get; private set; }

        [JsonProperty("Result")]
        public T Result { get; private set; }

        [JsonProperty("Error")]
        public ApiReponseError Error { get; private set; }
    }

    public class ApiAuthModel
    {
        public string Token { get; set; }
        public string RefreshToken { get; set; }
        public TimeSpan TokenLifeTime { get; set; }
        public TimeSpan RefreshTokenLifeTime { get; set; }
        public DateTime AuthDateTime { get; set; }
    }
}
