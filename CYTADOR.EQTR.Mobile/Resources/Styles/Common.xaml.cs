/*
 * Resource dictionary whose constructor loads its paired XAML markup through InitializeComponent.
 */
namespace CYTADOR.EQTR.Mobile.Resources.Styles
{

    public partial class Common : global::Microsoft.Maui.Controls.ResourceDictionary
    {

        public Common()
        {
            this.InitializeComponent();
        }
    }
}
