using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace CYTADOR.EQTR.Mobile.UI.Converters
{
    public class FaultCodeMessageToBackGroundHexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Fallback used when the value is not a string or no six-digit background colour is
            // found.
            var bgColor = "#333";
            if (value is string htmlSnippet)
            {
                // 'FaultCodeMessage'den gelen metni temizle
                htmlSnippet = Regex.Replace(htmlSnippet, @"^;'>\b", "");
                // The XML parser knows no HTML named entities, so these are stripped first; with
                // any other entity, or malformed markup, the fallback colour stays.
                htmlSnippet = htmlSnippet.Replace("&nbsp;", "");
                htmlSnippet = htmlSnippet.Replace("&ndash;", "");

                // XML olarak parse et
                XDocument doc;
                try
                {
                    doc = XDocument.Parse("<root>" + htmlSnippet + "</root>");
                }
                catch (System.Xml.XmlException)
                {
                    return Microsoft.Maui.Graphics.Color.FromArgb(bgColor);
                }
                // Only the first top-level div is read; nested or later divs are ignored.
                var divElement = doc.Root.Element("div");
                var styleAttribute = divElement?.Attribute("style")?.Value;

                if (!string.IsNullOrEmpty(styleAttribute))
                {
                    // Regex ile background-color değerini bul
                    Regex regex = new Regex(@"background-color:\s*#?([0-9A-Fa-f]{6})");
                    Match match = regex.Match(styleAttribute);

                    if (match.Success)
                    {
                        bgColor = '#' + match.Groups[1].Value; // Örneğin: #FF0000
                    }
                }
            }

            return Microsoft.Maui.Graphics.Color.FromArgb(bgColor);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
