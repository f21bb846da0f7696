/*
 * Halves a measured height so a rounded shape gets fully round ends. It returns a plain number, or
 * a uniform Thickness when IsThicknessConverter is set.
 */
using System.Globalization;

namespace CYTADOR.EQTR.Mobile.UI.Converters
{
    public class HeightToCornerRadiusConverter : IValueConverter
    {
        public bool IsThicknessConverter { get; set; } = false;

        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (IsThicknessConverter)
            {
                // A non-double or negative value gives Thickness(0), while a height of 40 gives
                // Thickness(20).
                if (value is double height && height >= 0)
                {
                    if (height != double.NaN || !double.IsInfinity(height))
                    {
                        var result = height / 2;
                        return IsThicknessConverter ? new Thickness(result) : result;
                    }
                }
                return new Thickness(0);
            }
            else
            {
                // Expects a boxed double here. A height of 40 gives 20.0, and zero or a negative
                // height gives 0.
                var height = (double)value!;
                if (height > 0)
                {
                    var result = height / 2;
                    return result;
                }
                else
                {
                    return 0;
                }
            }
        }

        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
