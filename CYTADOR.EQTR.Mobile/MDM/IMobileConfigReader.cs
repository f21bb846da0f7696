/*
 * Contract whose Read method produces a MobileConfig for the device.
 */
namespace CYTADOR.EQTR.Mobile.MDM;

public interface IMobileConfigReader
{
    MobileConfig Read();
}
