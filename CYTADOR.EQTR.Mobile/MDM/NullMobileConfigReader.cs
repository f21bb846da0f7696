/*
 * IMobileConfigReader whose Read always returns null, so no configuration is supplied.
 */
using CYTADOR.EQTR.DependencyInjection;

namespace CYTADOR.EQTR.Mobile.MDM;

internal class NullMobileConfigReader : IMobileConfigReader
{
    public MobileConfig Read() => null;
}
