/*
 * Plain settable holder for a device name, company code and email.
 */
namespace CYTADOR.EQTR.Mobile.MDM;

public class MobileConfig
{
    public string DeviceName { get; set; }
    public string CompanyCode { get; set; }
    public string Email { get; set; }
}
