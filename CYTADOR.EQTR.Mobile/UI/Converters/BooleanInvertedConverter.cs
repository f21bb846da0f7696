/*
 * Negates a boolean for bindings, the same way in both directions, so ConvertBack undoes Convert.
 */
using System;
using System.Globalization;

namespace CYTADOR.EQTR.Mobile.UI.Converters
{
    public class BooleanInvertedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool boolValue)
            {
                return !boolValue;
            }
            // Non-bool input, including null, yields false rather than true or an exception.
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool boolValue)
            {
                return !boolValue;
            }
            return false;
        }
    }
}
