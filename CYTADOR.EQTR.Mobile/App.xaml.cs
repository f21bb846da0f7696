namespace CYTADOR.EQTR.Mobile
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the app's window on a page with the background image template.
        /// </summary>
        protected override Window CreateWindow(IActivationState? activationState) =>
            new(new ContentPage { ControlTemplate = (ControlTemplate)Resources["BackgroundImageContentPageTemplate"] });
    }
}
