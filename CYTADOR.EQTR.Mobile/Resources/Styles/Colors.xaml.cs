/*
 * Declares a resource dictionary type whose constructor only runs the base constructor.
 */
using Microsoft.Maui.Controls.Xaml;
using System.CodeDom.Compiler;

namespace CYTADOR.EQTR.Mobile.Resources.Styles
{

    public class Colors : Microsoft.Maui.Controls.ResourceDictionary
    {

        public Colors()
        {
        }
    }
}
