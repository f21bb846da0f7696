/*
 * Base view model for yes/no popup dialogs: Show builds the subclass page, pushes it on the Mopups
 * stack through the page's dispatcher and awaits a TaskCompletionSource. The Apply and Cancel
 * commands call SetResult, which removes this dialog's pages and completes the task with true or
 * false, so Show returns the user's choice. A push failure completes the task with its exception
 * instead.
 */
using CYTADOR.EQTR.Mobile.UI.Controls.Popupable;
using Mopups.Pages;
using Prism.Mvvm;
using System.Windows.Input;

namespace CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs.ViewModels
{
    using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs;
    using Microsoft.Maui.Controls.Internals;
    using Mopups.Interfaces;
    using Mopups.Services;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Представляет базовую модель представления для диалога.
    /// </summary>
    public abstract class DialogBaseViewModel : BindableBase, IDialog
    {
        /// <summary>
        /// Set by Show; SetResult uses it to remove the page, so Show must run before either
        /// command.
        /// </summary>
        private IPopupNavigation _popupNavigation;
        private ICommand _applyCommand;
        private ICommand _cancelCommand;
        private string _title;
        private string _message;
        private string _applyButton;
        private string _cancelButton;
        private Thickness _margin;
        public DialogBaseViewModel()
        {
            ApplyCommand = new Command(Apply);
            CancelCommand = new Command(Cancel);
        }
        /// <summary>
        /// True unless a subclass overrides it; the OK dialog returns false.
        /// </summary>
        public virtual bool IsPromptDialog { get => true; }
        public ICommand ApplyCommand { get => _applyCommand; set => SetProperty(ref _applyCommand, value); }
        public ICommand CancelCommand { get => _cancelCommand; set => SetProperty(ref _cancelCommand, value); }
        public string Title { get => _title; set => SetProperty(ref _title, value); }
        public string Message { get => _message; set => SetProperty(ref _message, value); }
        public string ApplyButton { get => _applyButton; set => SetProperty(ref _applyButton, value); }
        public string CancelButton { get => _cancelButton; set => SetProperty(ref _cancelButton, value); }
        public Thickness Margin { get => _margin; set => SetProperty(ref _margin, value); }
        private void Apply()
        {
            SetResult(true);
        }
        private void Cancel()
        {
            SetResult(false);
        }
        TaskCompletionSource<bool> _tcs = new();
        /// <summary>
        /// The dialog's page is closed before the result is delivered; other popups stay open.
        /// TrySetResult ignores a second tap on either button.
        /// </summary>
        public async void SetResult(bool result)
        {
           
                foreach (var page in _popupNavigation.PopupStack.Where(p => p.BindingContext == this).ToList())
                {
                    await _popupNavigation.RemovePageAsync(page);
                }
                _tcs.TrySetResult(result);
           
        }
        public async Task<bool> Show()
        {
            // Replaced on every Show so the same view model can be shown again after an earlier
            // answer.
            _tcs = new();
            _popupNavigation = MopupService.Instance;
            var page = await BuildPage();

            // Dispatch returns false when the action cannot be queued, which ends Show with an
            // exception before waiting.
            if (!page.Dispatcher.Dispatch(async () =>
            {
                try
                {
                    await _popupNavigation.PushAsync(page);

                }
                catch (Exception innerEx)
                {
                    // Handing the push error to the task makes the awaiting Show rethrow it.
                    _tcs.TrySetException(innerEx);
                }
            }))
            {
                throw new Exception("Couldn`t dispatch action!");
            }

            return await _tcs.Task;
        }

        public abstract ValueTask<PopupPage> BuildPage();
    }

}
