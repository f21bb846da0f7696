/*
 * Error body of a failed licensing call: a message plus optional details.
 */
namespace CYTADOR.EQTR.Mobile.Network.Api.Dto.Licensing;

public class LicensingApiReponseError
{
    public string? Message { get; set; }
    public string? Details { get; set; }
}
