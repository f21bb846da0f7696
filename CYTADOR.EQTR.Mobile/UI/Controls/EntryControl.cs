/*
 * Adds a debounced text-changed command to the MAUI Entry. Each edit cancels the wait started by
 * the previous edit through the shared _textChangedCts, then waits TextChangedDelay milliseconds.
 * If no newer edit arrives in that time, it hands the new text to TextChangedCommand, provided the
 * command can execute. Both settings are bindable properties, so a view model can supply them.
 */
namespace CYTADOR.EQTR.Mobile.UI.Controls
{
    public class EntryControl : Entry
    {
        public static readonly BindableProperty TextChangedCommandProperty =
            BindableProperty.Create(
                nameof(TextChangedCommand),
                typeof(System.Windows.Input.ICommand),
                typeof(EntryControl),
                defaultValue: default(System.Windows.Input.ICommand),
                defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty TextChangedDelayProperty =
            BindableProperty.Create(
                nameof(TextChangedDelay),
                typeof(int),
                typeof(EntryControl),
                defaultValue: default(int),
                defaultBindingMode: BindingMode.TwoWay);


        /// <summary>
        /// Receives the entry's new text as both the CanExecute and the Execute parameter.
        /// </summary>
        public System.Windows.Input.ICommand TextChangedCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(TextChangedCommandProperty); }
            set { SetValue(TextChangedCommandProperty, value); }
        }

        /// <summary>
        /// Milliseconds passed to Task.Delay. With the default 0, the command runs right after each
        /// change.
        /// </summary>
        public int TextChangedDelay
        {
            get { return (int)GetValue(TextChangedDelayProperty); }
            set { SetValue(TextChangedDelayProperty, value); }
        }

        /// <summary>
        /// Shared by every TextChanged invocation; it always holds the source of the latest change.
        /// </summary>
        private CancellationTokenSource? _textChangedCts;

        public EntryControl()
        {
            // Runs TextChangedCommand with the new text once TextChangedDelay milliseconds pass
            // with no further change; each change restarts the wait.
            TextChanged += async (sender, e) =>
            {
                // Cancelling the earlier wait makes its Task.Delay throw, so only the latest text
                // reaches the command.
                _textChangedCts?.Cancel();
                // The local copy keeps this invocation's token even after a later change replaces
                // the field.
                var cts = _textChangedCts = new CancellationTokenSource();
                try
                {
                    await Task.Delay(TextChangedDelay, cts.Token);
                }
                catch (TaskCanceledException)
                {
                    // A superseded change ends here without running the command.
                    return;
                }

                // A null command, or one that refuses the text, leaves the change unreported.
                if (TextChangedCommand?.CanExecute(e.NewTextValue) == true)
                {
                    TextChangedCommand.Execute(e.NewTextValue);
                }
            };
        }
    }
}
