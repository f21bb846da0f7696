using Mopups.Pages;

namespace CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs.Types
{
    using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs.ViewModels;
    using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs.Pages;

    /// <summary>
    /// Представляет модель представления для диалогового окна с запросом.
    /// </summary>
    public class PromptDialogPageViewModel : DialogBaseViewModel
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="PromptDialogPageViewModel"/>.
        /// </summary>
        /// <param name="title">Заголовок диалога.</param>
        /// <param name="message">Сообщение диалога.</param>
        public PromptDialogPageViewModel(string title, string message)
        {
            Title = title;
            Message = message;
            // Default button texts. The four-argument constructor replaces them.
            ApplyButton = "Ok";
            CancelButton = "Cancel";
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="PromptDialogPageViewModel"/>.
        /// </summary>
        /// <param name="title">Заголовок диалога.</param>
        /// <param name="message">Сообщение диалога.</param>
        /// <param name="applyButton">Текст кнопки "Применить".</param>
        /// <param name="cancelButton">Текст кнопки "Отмена".</param>
        public PromptDialogPageViewModel(string title, string message, string applyButton, string cancelButton) : this(title, message)
        {
            ApplyButton = applyButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// Создает и возвращает страницу диалога с привязанной моделью представления.
        /// </summary>
        /// <returns>Страница диалога.</returns>
        public override ValueTask<PopupPage> BuildPage()
        {
            return new(new DialogPage(this));
        }
    }
}
