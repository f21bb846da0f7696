/*
 * Resolves a XAML markup value by looking up Key in the shared LangAppStrings instance. Because
 * Key is the content property, the key can be written as the extension's bare argument.
 */
using System;
using Microsoft.Maui.Controls.Xaml;

namespace CYTADOR.EQTR.Mobile.Utils
{
    [ContentProperty(nameof(Key))]
    public class LangMarkupExtension : IMarkupExtension
    {
        public string Key { get; set; } = string.Empty;

        private LangAppStrings _localizer;

        public LangMarkupExtension()
        {
            _localizer = LangAppStrings.Instance;
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return _localizer[Key];
        }

        // Explicit interface implementation
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
