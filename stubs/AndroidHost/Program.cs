// Stand-in for the Android host (MainApplication and MainActivity): it installs the Android
// stand-in, starts the app through MauiProgram as MainApplication would, has the App open its
// window, and prints what opened.
using AndroidStandIn;
using CYTADOR.EQTR.Mobile;
using Microsoft.Extensions.DependencyInjection;

AndroidDevice.Install(args.FirstOrDefault() ?? Path.Combine(AppContext.BaseDirectory, "AppData"));
var mauiApp = MauiProgram.CreateMauiApp();
var app = mauiApp.Services.GetRequiredService<IApplication>();
var window = (Window)app.CreateWindow(new ActivationState(new MauiContext(mauiApp.Services)));
var page = (ContentPage)window.Page!;
var image = page.GetVisualTreeDescendants().OfType<Image>().Single();
const string templateKey = "BackgroundImageContentPageTemplate";
var template = ((Application)app).Resources[templateKey] == page.ControlTemplate ? templateKey : "another template";
Console.WriteLine($"{app.GetType().Name} opened a window: {page.GetType().Name} with {template}, background image {(image.Source as FileImageSource)?.File}.");
