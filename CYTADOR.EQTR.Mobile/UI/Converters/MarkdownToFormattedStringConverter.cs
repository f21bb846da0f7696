/*
 * Converts a small Markdown subset into a FormattedString in one left-to-right scan: ** toggles
 * bold, * toggles italic, and [text](url) becomes a tappable underlined blue span. Open markers
 * sit on a stack, and plain characters collect in currentText. ProcessCurrentText flushes that
 * text as a span styled by whatever the stack holds at that moment. Unclosed markers stay in
 * effect to the end, and non-string input gives null.
 */
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CYTADOR.EQTR.Mobile.UI.Converters
{
    public class MarkdownToFormattedStringConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is string markdown)
            {
                return ParseMarkdownToFormattedString(markdown);
            }

            return null;
        }

        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private FormattedString ParseMarkdownToFormattedString(string markdown)
        {
            var formattedString = new FormattedString();
            var currentText = "";
            var stack = new Stack<string>();

            for (int i = 0; i < markdown.Length; i++)
            {
                // Bold
                if (i + 1 < markdown.Length && markdown.Substring(i, 2) == "**")
                {
                    ProcessCurrentText(ref currentText, ref formattedString, stack);
                    i++; // Pula o próximo caractere

                    // A ** closes bold only when bold is the innermost open marker; otherwise it
                    // opens another one.
                    if (stack.Count > 0 && stack.Peek() == "**")
                    {
                        stack.Pop();
                    }
                    else
                    {
                        stack.Push("**");
                    }
                }
                // Italic
                else if (markdown[i] == '*' && (stack.Count == 0 || stack.Peek() != "**"))
                {
                    ProcessCurrentText(ref currentText, ref formattedString, stack);

                    if (stack.Count > 0 && stack.Peek() == "*")
                    {
                        stack.Pop();
                    }
                    else
                    {
                        stack.Push("*");
                    }
                }
                // Hyperlink
                else if (markdown[i] == '[')
                {
                    ProcessCurrentText(ref currentText, ref formattedString, stack);
                    // The link text then collects in currentText until the matching ].
                    stack.Push("[");
                }
                else if (markdown[i] == ']' && stack.Count > 0 && stack.Peek() == "[")
                {
                    stack.Pop();
                    i++; // Pula o caractere '('
                    // This assumes "(" directly follows "]". The URL runs to the next ")" or to
                    // the end of the input, and is empty when "]" ends the input.
                    int start = i = Math.Min(i + 1, markdown.Length);
                    while (i < markdown.Length && markdown[i] != ')') i++;
                    string url = markdown.Substring(start, i - start);
                    // The link span ignores open bold or italic markers. For example, "[Docs](abs)
                    // more" gives a link span "Docs" with URL "abs", then a plain span " more".
                    // The for loop's i++ steps past the ")".
                    var span = CreateHyperlinkSpan(currentText, url);
                    formattedString.Spans.Add(span);
                    currentText = "";
                }
                else
                {
                    currentText += markdown[i];
                }
            }

            // Processa qualquer texto restante
            ProcessCurrentText(ref currentText, ref formattedString, stack);

            // Empty input returns a FormattedString with no spans.
            return formattedString;
        }

        private void ProcessCurrentText(ref string currentText, ref FormattedString formattedString, Stack<string> stack)
        {
            // Empty text adds nothing, so adjacent markers never create empty spans.
            if (!string.IsNullOrEmpty(currentText))
            {
                var span = new Span { Text = currentText };
                // Markers anywhere in the stack apply, so nested bold and italic combine on the
                // same span.
                if (stack.Contains("**")) span.FontAttributes = FontAttributes.Bold;
                if (stack.Contains("*")) span.FontAttributes |= FontAttributes.Italic;
                formattedString.Spans.Add(span);
            }
            currentText = "";
        }

        private Span CreateHyperlinkSpan(string text, string url)
        {
            var span = new Span
            {
                Text = text,
                TextDecorations = TextDecorations.Underline,
                TextColor = Colors.Blue // Define a cor padrão para hyperlinks
            };

            // Each link span gets its own recognizer, which captures its own URL.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (sender, e) =>
            {
                // Only an absolute URL opens; a tap on a relative or malformed one does nothing.
                if (Uri.TryCreate(url, UriKind.Absolute, out var uri))
                {
                    Launcher.OpenAsync(uri);
                }
            };
            span.GestureRecognizers.Add(tapGestureRecognizer);

            return span;
        }
    }
}
