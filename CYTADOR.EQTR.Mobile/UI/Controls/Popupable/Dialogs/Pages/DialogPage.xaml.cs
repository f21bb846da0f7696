using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs.ViewModels;
using Mopups.Pages;

namespace CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs.Pages
{
    /// <summary>OK and prompt dialogs: title, message and the dialog's buttons.</summary>
    public partial class DialogPage : PopupPage
    {
        public DialogPage(DialogBaseViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;
        }
    }
}
