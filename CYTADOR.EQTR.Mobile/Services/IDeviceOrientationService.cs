/*
 * Contract for forcing the screen into a requested display orientation.
 */
using Microsoft.Maui.Devices;

namespace CYTADOR.EQTR.Mobile.Services;

public interface IDeviceOrientationService
{
    void SetDeviceOrientation(DisplayOrientation displayOrientation);
}
