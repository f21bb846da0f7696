/*
 * Envelope of licensing API replies; callers read Result only after checking Success.
 */
using Newtonsoft.Json;

namespace CYTADOR.EQTR.Mobile.Network.Api.Dto.Licensing;

public class LicensingApiResponse<T>
{
    public T? Result { get; set; }
    public bool Success { get; set; }
    public LicensingApiReponseError? Error { get; set; }
    public bool UnAuthorizedRequest { get; set; }
}
