/*
 * Resource dictionary whose constructor loads its paired XAML markup through InitializeComponent.
 */
namespace CYTADOR.EQTR.Mobile.Resources.Styles
{

    public partial class FontSizes : global::Microsoft.Maui.Controls.ResourceDictionary
    {

        public FontSizes()
        {
            this.InitializeComponent();
        }
    }
}
