/*
 * Wraps a string of HTML body content in a full page for a WebView. The embedded stylesheet is
 * read from the assembly on every conversion and inlined after the message, followed by a body
 * rule that limits width and lets long words break anywhere. Non-string values pass through
 * unchanged.
 */
using System.Globalization;
using System.Reflection;
using System.Text;

namespace CYTADOR.EQTR.Mobile.UI.Converters
{
    public class TextToHtmlConverter : IValueConverter
    {
        /// <summary>
        /// Manifest name of the embedded stylesheet. If no resource has this name,
        /// GetManifestResourceStream returns null and the StreamReader constructor throws.
        /// </summary>
        private static string OBDS_STYLE = "CYTADOR.EQTR.Mobile.Resources.Css.stylesheet.css";

        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is string message)
            {
                var style = LoadStyle();
                StringBuilder sb = new();
                _ = sb.AppendLine("<html>");
                _ = sb.AppendLine("<head>");
                _ = sb.AppendLine("<meta name=\"viewport\" content=\"width=device-width,height=device-height, target-densityDpi=device-dpi;\" />");
                _ = sb.AppendLine("</head>");
                _ = sb.AppendLine("<body>");
                // Only &nbsp; is replaced; the message is inserted as markup, not escaped.
                _ = sb.AppendLine($"{message.Replace("&nbsp;", " ")}");
                _ = sb.AppendLine($"<style>{style}</style>");
                // This block comes after the stylesheet, so its body rules win for the same
                // properties. The doubled braces produce literal braces inside the interpolated
                // string.
                _ = sb.AppendLine($"<style>body{{width:96%;height:100%;overflow-wrap:anywhere;hyphens: manual;}}</style>");
                _ = sb.AppendLine("</body>");
                _ = sb.AppendLine("</html>");

                return new HtmlWebViewSource { Html = sb.ToString() };
            }
            return value;
        }

        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();

        private string LoadStyle()
        {
            Assembly assembly = typeof(App).Assembly;
            using (StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(OBDS_STYLE)))
                return reader.ReadToEnd();
        }

      
    }
}
