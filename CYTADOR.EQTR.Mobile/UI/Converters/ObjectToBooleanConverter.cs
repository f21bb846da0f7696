/*
 * Maps any value to a boolean. A string counts as true only when it has non-whitespace characters,
 * and any other value when it is non-null. IsInverted flips the result.
 */
using System.Globalization;
using Microsoft.Maui.Controls.Xaml;

namespace CYTADOR.EQTR.Mobile.UI.Converters
{
    public class ObjectToBooleanConverter : IValueConverter, IMarkupExtension
    {
        public bool IsInverted { get; set; } = false;

        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            bool result = false;
            if (value is string str)
            {
                result = !string.IsNullOrWhiteSpace(str);
            }
            else
            {
                result = value is not null;
            }
            return IsInverted ? !result : result;
        }

        /// <summary>
        /// Returns the value unchanged.
        /// </summary>
        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => value;

        /// <summary>
        /// Returning itself lets XAML use the converter inline as a markup extension, without a
        /// resource entry.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
