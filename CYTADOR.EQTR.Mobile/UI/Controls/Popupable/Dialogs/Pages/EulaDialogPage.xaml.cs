using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs.Types;
using Mopups.Pages;

namespace CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs.Pages
{
    /// <summary>The EULA as a web page, with the agree and not agree buttons.</summary>
    public partial class EulaDialogPage : PopupPage
    {
        public EulaDialogPage(EulaDialogPageViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;
        }
    }
}
