/*
 * Halves a double for use as a corner radius, so 40 becomes 20; converting back is not supported
 * and throws.
 */
using System;
using System.Globalization;

namespace CYTADOR.EQTR.Mobile.UI.Converters
{
    public class CornerRadiusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double val)
            {
                return val / 2;
            }
            // An int, null or any other non-double is returned unchanged, not halved.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
