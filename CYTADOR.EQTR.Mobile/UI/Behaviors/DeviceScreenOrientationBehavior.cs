/*
 * Keeps a bindable DisplayOrientation value on an Image behavior, which XAML can bind to in order
 * to switch layouts. Attaching subscribes to the app-wide display-change event and runs the
 * handler once at once. Detaching removes the subscription. The device idiom decides the result:
 * desktop and phone get fixed values, and other idioms follow the real display.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;

namespace CYTADOR.EQTR.Mobile.UI.Behaviors
{
    public class DeviceScreenOrientationBehavior : Behavior<Image>
    {
        public static readonly BindableProperty ScreenOrientationProperty =
            BindableProperty.Create(nameof(ScreenOrientation), typeof(DisplayOrientation), typeof(DeviceScreenOrientationBehavior),
                defaultValue: DisplayOrientation.Portrait, BindingMode.OneWay);
        public DisplayOrientation ScreenOrientation
        {
            get => (DisplayOrientation)GetValue(ScreenOrientationProperty);
            set => SetValue(ScreenOrientationProperty, value);
        }

        protected override void OnAttachedTo(Image bindable)
        {
            base.OnAttachedTo(bindable);

            // DeviceDisplay.Current is shared by the whole app, so this subscription keeps the
            // behavior referenced until OnDetachingFrom removes it.
            DeviceDisplay.Current.MainDisplayInfoChanged += Current_MainDisplayInfoChanged;
            // Runs the handler right away, so ScreenOrientation matches the current display before
            // any change event fires.
            Current_MainDisplayInfoChanged(this, new DisplayInfoChangedEventArgs(DeviceDisplay.Current.MainDisplayInfo));
        }

        protected override void OnDetachingFrom(Image bindable)
        {
            base.OnDetachingFrom(bindable);

            DeviceDisplay.Current.MainDisplayInfoChanged -= Current_MainDisplayInfoChanged;
        }

        /// <summary>
        /// Desktop always yields Landscape and phone always yields Portrait. Other idioms, such as
        /// a tablet, take e.DisplayInfo.Orientation.
        /// </summary>
        private void Current_MainDisplayInfoChanged(object? sender, DisplayInfoChangedEventArgs e)
        {
            if (DeviceInfo.Current.Idiom == DeviceIdiom.Desktop)
            {
                ScreenOrientation = DisplayOrientation.Landscape;
            }
            else if (DeviceInfo.Current.Idiom == DeviceIdiom.Phone)
            {
                ScreenOrientation = DisplayOrientation.Portrait;
            }
            else
            {
                ScreenOrientation = e.DisplayInfo.Orientation;
            }
        }
    }
}
