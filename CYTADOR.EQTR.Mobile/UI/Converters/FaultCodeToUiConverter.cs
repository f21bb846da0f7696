/*
 * Turns a list of fault codes separated by spaces or newlines into one comma-separated line. For
 * example, "A1\nB2  C3" becomes "A1, B2, C3". Any other value gives its ToString text, and
 * ConvertBack returns the value unchanged.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace CYTADOR.EQTR.Mobile.UI.Converters
{
    public class FaultCodeToUiConverter : IValueConverter
    {
        public bool IsInverted { get; set; }

        public object Convert(object? value, System.Type targetType, object? parameter, CultureInfo culture)
        {
            if(value is string message)
            {
                var str = Regex.Replace(message, "\\r\\n?|\\n", " ");
                // Runs of spaces leave empty entries, which RemoveEmptyEntries drops; tabs are not
                // separators.
                var codes = str.Split(" ", StringSplitOptions.RemoveEmptyEntries);
                return string.Join(", ", codes);
            }
            return value?.ToString();
        }

        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => value;
    }
}
