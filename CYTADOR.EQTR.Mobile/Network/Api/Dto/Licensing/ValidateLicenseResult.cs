/*
 * Outcome of a license validation: a validity flag and an optional message.
 */
namespace CYTADOR.EQTR.Mobile.Network.Api.Dto.Licensing;

public class ValidateLicenseResult
{
    public bool IsValid { get; set; }
    public string? Message { get; set; }
}
