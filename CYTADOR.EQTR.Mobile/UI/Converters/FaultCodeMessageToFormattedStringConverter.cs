/*
 * Turns an HTML-like fault message into a MAUI FormattedString. The text is flattened and
 * normalized with regex replacements, wrapped in a root element and parsed as XML. Each span
 * element then becomes one Span, with color, background, weight, italics, size and decoration read
 * from its inline style attribute. Unparseable markup and non-string values give null, and every
 * parsed result is padded with a newline span at each end.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.Maui.Graphics;

namespace CYTADOR.EQTR.Mobile.UI.Converters
{
    public class FaultCodeMessageToFormattedStringConverter : IValueConverter
    {
        private const double _DEFAULT_FONT_SIZE = 15;
        private const string _DEFAULT_FONT_COLOR = "#777";

        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is string message)
            {
                // Limpa caracteres especiais e tags HTML
                message = Regex.Replace(message, "\\r\\n?|\\n", "");
                // Strips a literal ;'> at the very start of the message, only when a word
                // character follows it.
                message = Regex.Replace(message, @"^;'>\b", "");
                // Only self-closing br tags are matched. The placeholder survives as text, whereas
                // a br element would vanish from element.Value. A plain unclosed br still breaks
                // the XML parse.
                message = Regex.Replace(message, "<br[ ]*\\/>", "{new-line}");
                message = message.Replace("&nbsp;", " ");
                message = message.Replace("&ndash;", "-");

                var formattedString = new FormattedString();
                // The message is wrapped in one root element so several top-level spans parse as
                // one document. Malformed markup, or an entity other than the two replaced above,
                // cannot be parsed and gives no formatted text.
                XDocument doc;
                try
                {
                    doc = XDocument.Parse($"<root>{message}</root>");
                }
                catch (System.Xml.XmlException)
                {
                    return null;
                }
                // When a div is present, only spans directly under the first div are read, and
                // root-level spans are ignored. Elements returns direct children only.
                var elements = doc.Root.Element("div")?.Elements("span") ?? doc.Root.Elements("span");

                foreach (var element in elements)
                {
                    // Value joins the text of nested children too. For example, "
                    // Error{new-line}Code " becomes "Error", a newline and "Code".
                    string text = element.Value.Trim().Replace("{new-line}", Environment.NewLine);
                    string style = element.Attribute("style")?.Value;

                    // Foreground Color
                    var fcMatch = Regex.Match(style ?? "", @"color:\s*#(?<hex>[0-9a-fA-F]{6})");
                    // Only six-digit hex colors match. Values such as #777 or rgb(...) fall back
                    // to the default gray.
                    string fcColor = fcMatch.Success ? $"#{fcMatch.Groups["hex"].Value}" : _DEFAULT_FONT_COLOR;
                    var foregroundColor = Color.FromArgb(fcColor);

                    // Background Color
                    var bcMatch = Regex.Match(style ?? "", @"background-color:\s*#(?<hex>[0-9a-fA-F]{6})");
                    string bcColor = bcMatch.Success ? $"#{bcMatch.Groups["hex"].Value}" : null;
                    // With no background in the style, the span's background is left unset.
                    var backgroundColor = bcColor is not null ? Color.FromArgb(bcColor) : null;

                    var fontWeightMatch = Regex.Match(style ?? "", @"font-weight:\s*(?<weight>bold|bolder)");
                    // Only the words bold and bolder count; numeric weights such as 700 give
                    // normal text.
                    var fontAttributes = fontWeightMatch.Success ? FontAttributes.Bold : FontAttributes.None;

                    var fontStyleMatch = Regex.Match(style ?? "", @"font-style:\s*(?<style>italic|oblique)");
                    // Oblique is matched but leaves the span upright; only italic adds the Italic
                    // flag.
                    if (fontStyleMatch.Success && fontStyleMatch.Groups["style"].Value != "oblique")
                    {
                        fontAttributes |= FontAttributes.Italic;
                    }

                    // The unit is optional, so a bare number is used as-is, the same as px.
                    var fontSizeMatch = Regex.Match(style ?? "", @"font-size:\s*(?<size>[0-9.]+)\s*(?<unit>px|pt|em|rem|%)*");
                    string fontSizeString = fontSizeMatch.Success ? fontSizeMatch.Groups["size"].Value : _DEFAULT_FONT_SIZE.ToString();
                    string fontUnit = fontSizeMatch.Groups["unit"].Value;
                    // Parsing with the invariant culture reads "1.5" as 1.5 on every device. Input
                    // such as "1.2.3" fails and falls back to 15.
                    double fontSize = double.TryParse(fontSizeString, NumberStyles.Float, CultureInfo.InvariantCulture, out var fsp) ? fsp : _DEFAULT_FONT_SIZE;

                    if (fontUnit == "pt")
                    {
                        // Converts points to pixels at 4/3, so 12pt becomes 16.
                        fontSize *= 1.3333333333333333;
                    }
                    else if (fontUnit == "em")
                    {
                        // Obtém o tamanho da fonte do elemento pai para cálculo relativo
                        var parentStyle = element.Parent?.Attribute("style")?.Value;
                        // The parent's unit is ignored. For example, 1.5em under a parent with
                        // font-size:14px gives 21, and with no parent size it gives 1.5 × 15 =
                        // 22.5.
                        var parentFontSizeMatch = Regex.Match(parentStyle ?? "", @"font-size:\s*(?<size>[0-9.]+)\s*(?<unit>px|pt|em|rem|%)*");
                        string parentFontSizeString = parentFontSizeMatch.Success ? parentFontSizeMatch.Groups["size"].Value : _DEFAULT_FONT_SIZE.ToString();
                        double parentFontSize = double.TryParse(parentFontSizeString, NumberStyles.Float, CultureInfo.InvariantCulture, out var pfs) ? pfs : _DEFAULT_FONT_SIZE;

                        fontSize *= parentFontSize;
                    }
                    else if (fontUnit == "rem")
                    {
                        // Supondo um valor base de 15pt para rem
                        fontSize *= _DEFAULT_FONT_SIZE;
                    }

                    var textDecoration = Regex.Match(style ?? "", @"text-decoration:\s*(?<deco>underline|overline|line-through)");
                    // Line-through renders struck through; underline and overline render as underline.
                    var decoration = textDecoration.Success ? TextDecorations.Underline : TextDecorations.None;
                    if (textDecoration.Groups["deco"].Value == "line-through")
                    {
                        decoration = TextDecorations.Strikethrough;
                    }

                    var span = new Span
                    {
                        Text = text,
                        TextColor = foregroundColor,
                        FontAttributes = fontAttributes,
                        FontSize = fontSize,
                        TextDecorations = decoration
                    };

                    if (backgroundColor is not null)
                    {
                        span.BackgroundColor = backgroundColor;
                    }

                    formattedString.Spans.Add(span);
                }

                // These spans are added even when no span element was found, so the result then
                // holds just two newlines.
                formattedString.Spans.Insert(0, new Span { Text = Environment.NewLine });
                formattedString.Spans.Add(new Span { Text = Environment.NewLine });

                return formattedString;
            }
            return null;
        }

        /// <summary>
        /// The conversion is one-way.
        /// </summary>
        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
