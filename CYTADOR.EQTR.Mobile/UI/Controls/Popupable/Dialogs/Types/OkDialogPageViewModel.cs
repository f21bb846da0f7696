using Mopups.Pages;

namespace CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs.Types
{
    using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs.ViewModels;
    using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs.Pages;
    /// <summary>
    /// Представляет модель представления для диалоговой страницы "OK".
    /// </summary>
    public class OkDialogPageViewModel : DialogBaseViewModel
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="OkDialogPageViewModel"/>.
        /// </summary>
        /// <param name="title">Заголовок диалога.</param>
        /// <param name="message">Сообщение для отображения.</param>
        public OkDialogPageViewModel(string title, string message) 
        {
            Title = title;
            Message = message;

            ApplyButton = "Ok";
            CancelButton = "Cancel";
        }

        /// <summary>
        /// Overrides the base default of true, so this dialog is not treated as a prompt.
        /// </summary>
        public override bool IsPromptDialog => false;

        /// <summary>
        /// Создает и возвращает страницу диалога "OK" с привязанной моделью представления.
        /// </summary>
        /// <returns>Страница диалога "OK".</returns>
        public override ValueTask<PopupPage> BuildPage()
        {
            return new(new DialogPage(this));
        }
    }
}
