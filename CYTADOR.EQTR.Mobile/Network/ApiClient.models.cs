/*
 * Request input for the fault-code download; Version is placed into the URL query string as given.
 */
namespace CYTADOR.EQTR.Mobile.Network
{
    public class GetFaultCodesDataRequestParams
    {
        public string Version { get; set; }
    }
}
