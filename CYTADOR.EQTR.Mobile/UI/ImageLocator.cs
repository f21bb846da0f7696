/*
 * Supplies image file names. The landscape name is the same everywhere, while the portrait name
 * depends on the platform and device idiom.
 */
using Microsoft.Maui;
using Microsoft.Maui.Devices;

namespace CYTADOR.EQTR.Mobile.UI
{
    /// <summary>
    /// For Platform Specific Images
    /// </summary>
    public static class ImageLocator
    {
        public static string HorizontalImage => "landspace_image.png";

        /// <summary>
        /// The platform and idiom are checked on every read. iOS phones get the iPhone image, and
        /// every other iOS idiom, including desktop or unknown, gets the iPad image. Any non-iOS
        /// platform gets the generic portrait image.
        /// </summary>
        public static string VerticalImage
        {
            get
            {
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    if (DeviceInfo.Idiom == DeviceIdiom.Phone)
                    {
                        return "iphone_portrait_image.png";
                    }
                    else if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
                    {
                        return "ipad_portrait_image.png";
                    }
                    else
                    {
                        // En spesifik cihaz olmaması durumunda varsayılan tablet bg görseli
                        return "ipad_portrait_image.png";
                    }
                }
                return "portrait_image.png";
            }
        }
        public static string Arrow => "arrow.png";
    }
}
