/*
 * Login body, where the JsonProperty attributes set the JSON key names sent to the server.
 */
using Newtonsoft.Json;

namespace CYTADOR.EQTR.Mobile.Network.Api.Dto.Licensing;

public class LicensingLoginRequestParams
{
    [JsonProperty("UserNameOrEmailAddress")]
    public string? UsernameOrEmail { get; set; }

    [JsonProperty("Password")]
    public string? Password { get; set; }
}
