/*
 * Turns barcode detections from a ZXing camera reader view into a bindable command call. Attaching
 * subscribes to the view's BarcodesDetected event and detaching unsubscribes. Each detection
 * passes the first result's text to Command, so a view model receives scans without handling view
 * events.
 */
using System.Windows.Input;
using Microsoft.Maui.Controls;
using System.Linq;
using ZXing.Net.Maui.Controls;

namespace CYTADOR.EQTR.Mobile.UI.Behaviors
{
    public class CameraBarCodeBehavior : Behavior<CameraBarcodeReaderView>
    {
        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }


        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CameraBarCodeBehavior), default(ICommand), BindingMode.OneWay);

        protected override void OnAttachedTo(CameraBarcodeReaderView bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.BarcodesDetected += BarcodesDetected;
        }

        protected override void OnDetachingFrom(CameraBarcodeReaderView bindable)
        {
            // The view's event holds a reference to this behavior, so removing the handler stops
            // detections from reaching Command after detaching.
            bindable.BarcodesDetected -= BarcodesDetected;
        }

        private void BarcodesDetected(object? sender, ZXing.Net.Maui.BarcodeDetectionEventArgs e)
        {
            // CanExecute receives the behavior itself, while Execute receives the first barcode's
            // Value, or null when Results is empty.
            if (Command is not null && Command.CanExecute(this))
                Command.Execute(e.Results.FirstOrDefault()?.Value);
        }
    }
}
