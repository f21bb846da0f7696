/*
 * Dialog view model that shows the packaged EULA.html as its message, with localized agree and
 * disagree button texts. BuildPage fills the texts and title, reads the file, then returns the
 * page, so the page is built only after everything is loaded.
 */
using CYTADOR.EQTR.Mobile.Utils;
using System.IO;
using Microsoft.Maui.Storage;

namespace CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs.Types
{
    using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs;
    using Mopups.Pages;
    using Prism.Mvvm;
    using System.Threading.Tasks;
    using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs.Pages;
    using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs.ViewModels;

    /// <summary>
    /// Диалоговое окно, отображающее лицензионное соглашение (EULA) 
    /// и позволяющее пользователю принять или отказаться от него.
    /// </summary>
    public class EulaDialogPageViewModel : DialogBaseViewModel
    {
        private string _okBtnText;
        private string _cancelButtonText;

        public EulaDialogPageViewModel() 
        {
            // The integer converts to a uniform Thickness of 5 on every side.
            Margin = 5;
            L = LangAppStrings.Instance;
        }

        public LangAppStrings L { get; set; }
 
        async Task<string> LoadEulaText()
        {
            using var stream = await FileSystem.OpenAppPackageFileAsync("EULA.html");
            using var reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }
        public override async ValueTask<PopupPage> BuildPage()
        {
            OkBtnText = L["Agree"];
            CancelBtnText = L["NotAgree"];
            // The agree text is wrapped in double quotes and passed as the format argument; with
            // agree text A the argument becomes "A".
            Title = string.Format(L["EulaTitle"], '"' + OkBtnText + '"');
            // The message is the file's full contents, read as one string.
            Message = await LoadEulaText();
            return new EulaDialogPage(this);
        }

        public string CancelBtnText
        {
            get => _cancelButtonText;
            set => SetProperty(ref _cancelButtonText, value);
        }

        public string OkBtnText
        {
            get => _okBtnText;
            set => SetProperty(ref _okBtnText, value);
        }
    }
}
