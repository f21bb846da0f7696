/*
 * Holds a static Init entry point for application-layer setup, and its body is empty.
 */
using CYTADOR.EQTR.Mobile.Network;

namespace CYTADOR.EQTR.Mobile
{
    public static class ApplicationLayerBuilder
    {
        public static void Init()
        {

        }
    }
}
