/*
 * Checks the app's UI pieces that need no open window. These are value converters looked up by key
 * in the Application's resources, localised texts, mapping and validation of the licence form, the
 * delayed EntryControl command, HybridWebView events, the QR-scan behavior and the background
 * image choice. The constructor resolves IApplication so Application.Current and its resources
 * exist before Convert reads them. Tests that change the shared culture or device state restore it
 * in finally blocks.
 */
using System.Globalization;
using System.Reflection;
using AndroidStandIn;
using CYTADOR.EQTR.Mobile.DataMapper;
using CYTADOR.EQTR.Mobile.FaultCodes;
using CYTADOR.EQTR.Mobile.Models.ViewModels;
using CYTADOR.EQTR.Mobile.Network;
using CYTADOR.EQTR.Mobile.UI.Behaviors;
using CYTADOR.EQTR.Mobile.UI.Controls;
using CYTADOR.EQTR.Mobile.Utils;
using CYTADOR.EQTR.Mobile.Utils.Validation;
using Microsoft.Maui.Devices;
using ZXing;
using ZXing.Net.Maui.Controls;

namespace CYTADOR.EQTR.Mobile.Tests;

public class UiPartsTests
{
    public UiPartsTests() => TestApp.Get<IApplication>();

    /// <summary>
    /// Always passes target type object, no parameter and the invariant culture, so results depend
    /// only on the value given.
    /// </summary>
    private static object? Convert(string key, object? value) =>
        ((IValueConverter)Application.Current!.Resources[key]).Convert(value, typeof(object), null, CultureInfo.InvariantCulture);

    [Fact]
    public void Fault_messages_render_as_styled_spans_with_line_breaks()
    {
        var message = "<div style='background-color: #FFCC00;'><span style='color: #FF0000; background-color: #00FF00; font-weight: bold; font-style: italic; font-size: 12pt; text-decoration: underline;'>FUEL<br/>LEAK</span><span style='font-size: 2rem;'>&nbsp;check</span></div>";

        var spans = ((FormattedString)Convert("FaultCodeMessageToFormattedStringConverter", message)!).Spans;

        // A line break opens and closes the div, and the <br/> becomes Environment.NewLine inside
        // the span text. The &nbsp; before "check" is not kept in that span's text.
        Assert.Equal(new[] { Environment.NewLine, $"FUEL{Environment.NewLine}LEAK", "check", Environment.NewLine }, spans.Select(s => s.Text));
        Assert.Equal(Color.FromArgb("#FF0000"), spans[1].TextColor);
        Assert.Equal(Color.FromArgb("#00FF00"), spans[1].BackgroundColor);
        Assert.Equal(FontAttributes.Bold | FontAttributes.Italic, spans[1].FontAttributes);
        // 12pt renders as 16, the usual 4/3 point-to-pixel ratio, while 2rem becomes 30, so one
        // rem counts as 15.
        Assert.Equal(16, spans[1].FontSize, 3);
        Assert.Equal(TextDecorations.Underline, spans[1].TextDecorations);
        // The span with no colour of its own gets #777 text.
        Assert.Equal(Color.FromArgb("#777"), spans[2].TextColor);
        Assert.Equal(30, spans[2].FontSize);
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // Under de-DE, whose decimal separator is a comma, "1.2em" must still read as 1.2.
            // That gives 18, so one em also counts as 15.
            Assert.Equal(18, ((FormattedString)Convert("FaultCodeMessageToFormattedStringConverter", "<span style='font-size: 1.2em;'>A</span>")!).Spans[1].FontSize, 3);
        }
        finally
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }
        // Unlike the earlier self-closed <br/>, an unclosed <br> makes the converter return null.
        Assert.Null(Convert("FaultCodeMessageToFormattedStringConverter", "<div><span>FUEL<br></span></div>"));
    }

    [Fact]
    public void Fault_message_background_is_the_first_divs_else_dark_grey()
    {
        // Only a background-color on a top-level div is used. A styled span, or a div whose text
        // has "&amp" without a semicolon, falls back to #333.
        Assert.Equal(Color.FromArgb("#FFCC00"), Convert("FaultCodeMessageToBackGroundHexConverter", "<div style='background-color: #FFCC00;'><span>A</span></div>"));
        Assert.Equal(Color.FromArgb("#333"), Convert("FaultCodeMessageToBackGroundHexConverter", "<span style='background-color: #FFCC00;'>A</span>"));
        Assert.Equal(Color.FromArgb("#333"), Convert("FaultCodeMessageToBackGroundHexConverter", "<div style='background-color: #FFCC00;'>A &amp B</div>"));
    }

    [Fact]
    public void Fault_codes_and_html_text_convert_for_display()
    {
        var html = ((HtmlWebViewSource)Convert("TextToHtmlConverter", "<p>fuel&nbsp;leak</p>")!).Html;

        // Codes separated by line breaks or runs of spaces are joined with ", ".
        Assert.Equal("A1, B2, C3", Convert("FaultCodeToUiConverter", "A1\r\nB2  C3"));
        // &nbsp; turns into a plain space, and a style block setting a sans-serif body font is
        // added to the HTML.
        Assert.Contains("<p>fuel leak</p>", html);
        Assert.Contains("<style>body { font-family: sans-serif;", html);
    }

    [Fact]
    public void Markdown_gives_bold_italic_and_a_link_that_opens_its_url_when_tapped()
    {
        var spans = ((FormattedString)Convert("MarkdownToFormattedStringConverter", "**Note** *see* [help](https://example.com/help)")!).Spans;

        // Bold and italic markers become separate spans, the spaces between them stay as their own
        // spans, and the link keeps only its text.
        Assert.Equal(new[] { "Note", " ", "see", " ", "help" }, spans.Select(s => s.Text));
        Assert.Equal(FontAttributes.Bold, spans[0].FontAttributes);
        Assert.Equal(FontAttributes.Italic, spans[2].FontAttributes);
        Assert.Equal(TextDecorations.Underline, spans[4].TextDecorations);
        var tap = (TapGestureRecognizer)spans[4].GestureRecognizers.Single();
        // SendTapped is non-public, so reflection simulates the tap. The link's URL must then
        // reach the device launcher.
        typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(tap, new object?[] { new Label(), null });
        Assert.Contains(new Uri("https://example.com/help"), AndroidDevice.Launcher.OpenedUris);
        // Brackets with no following URL give just their text as one plain span.
        Assert.Equal("see", ((FormattedString)Convert("MarkdownToFormattedStringConverter", "[see]")!).Spans.Single().Text);
        var relative = ((FormattedString)Convert("MarkdownToFormattedStringConverter", "[help](help.html)")!).Spans.Single();
        // A relative link still gets a tap recognizer, and tapping it must not throw.
        typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(relative.GestureRecognizers.Single(), new object?[] { new Label(), null });
    }

    [Fact]
    public void Value_converters_of_Common_xaml_by_key()
    {
        // A whitespace-only string counts as false, any number as true, and null inverted gives
        // true.
        Assert.Equal(false, Convert("ObjectToBooleanConverter", "  "));
        Assert.Equal(true, Convert("ObjectToBooleanConverter", 5));
        Assert.Equal(true, Convert("ObjectToBooleanInvertedConverter", null));
        Assert.Equal(false, Convert("BooleanInvertedConverter", true));
        // A non-bool such as the string "true" gives false rather than being parsed.
        Assert.Equal(false, Convert("BooleanInvertedConverter", "true"));
        // A double is halved (40 gives 20), while an int passes through unchanged.
        Assert.Equal(20.0, Convert("CornerRadiusConverter", 40.0));
        Assert.Equal(7, Convert("CornerRadiusConverter", 7));
        Assert.Equal(20.0, Convert("HeightToCornerRadiusConverter", 40.0));
        // A negative height gives 0. The thickness converter uses half the height on all sides,
        // and gives zero thickness for a non-double.
        Assert.Equal(0, Convert("HeightToCornerRadiusConverter", -3.0));
        Assert.Equal(new Thickness(20), Convert("HeightToCornerRadiusThicknessConverter", 40.0));
        Assert.Equal(new Thickness(0), Convert("HeightToCornerRadiusThicknessConverter", "40"));
    }

    [Fact]
    public void Texts_come_from_AppStrings_through_LangAppStrings_and_LangMarkup()
    {
        // The LangAppStrings indexer and LangMarkupExtension read the same AppStrings texts.
        // ProvideValue works with a null service provider.
        Assert.Equal("Invalid mail format", LangAppStrings.Instance["InvalidMailFormat"]);
        Assert.Equal("Scan QR", new LangMarkupExtension { Key = "ScanQR" }.ProvideValue(null!));
    }

    [Fact]
    public void The_licence_form_is_validated_after_mapping_to_the_request()
    {
        var mapper = TestApp.Get<IDataMapper>();
        // A form with a code, an empty device name and a malformed email. DeviceOs must survive
        // the mapping to the request.
        var form = new LicenseDeviceParamsViewModel { Code = "ABC-123", DeviceName = "", UserEmail = "not-an-email", DeviceOs = "Android" };

        var request = mapper.Map<LicenseDeviceRequestParams>(form);
        var errors = new LicenseDeviceRequestValidator().Validate(request).Errors.ToDictionary(e => e.PropertyName, e => e.ErrorMessage);

        Assert.Equal("Android", request.DeviceOs);
        Assert.Equal(new[] { "DeviceName", "UserEmail" }, errors.Keys.Order());
        Assert.Equal("Please enter a valid license code", errors["DeviceName"]);
        Assert.Equal("Invalid mail format", errors["UserEmail"]);
        // An empty form fails on exactly Code, DeviceName and UserEmail. DeviceOs produces no
        // error.
        var empty = new LicenseDeviceRequestValidator().Validate(mapper.Map<LicenseDeviceRequestParams>(new LicenseDeviceParamsViewModel()));
        Assert.Equal(new[] { "Code", "DeviceName", "UserEmail" }, empty.Errors.Select(e => e.PropertyName).Order());
    }

    [Fact]
    public void Fault_codes_map_to_view_models_and_back()
    {
        var mapper = TestApp.Get<IDataMapper>();

        // FaultCode.Code maps to the view model's FaultCode property, and Code and Title map back
        // unchanged.
        var viewModel = mapper.Map<FaultCodeViewModel>(new FaultCode { Code = "2821F001", Title = "Fuel pump" });
        var faultCode = mapper.Map<FaultCode>(viewModel);

        Assert.Equal("2821F001", viewModel.FaultCode);
        Assert.Equal("2821F001", faultCode.Code);
        Assert.Equal("Fuel pump", faultCode.Title);
    }

    [Fact]
    public async Task EntryControl_runs_its_command_once_the_text_stops_changing()
    {
        var texts = new List<string>();
        // The command runs 250 ms after the last change and refuses the text "stop" through
        // CanExecute.
        var entry = new EntryControl { TextChangedDelay = 250, TextChangedCommand = new Command<string>(texts.Add, t => t != "stop") };

        entry.Text = "f";
        entry.Text = "fu";
        entry.Text = "fuel";
        // Three quick changes fall within one delay, so only the last text, "fuel", is run. Later,
        // "stop" is refused by CanExecute, so it is never recorded.
        await Task.Delay(750);
        entry.Text = "stop";
        await Task.Delay(750);

        Assert.Equal(new[] { "fuel" }, texts);
    }

    [Fact]
    public async Task HybridWebView_raises_its_source_script_and_action_events()
    {
        var view = new UI.Controls.HybridWebView();
        var sources = new List<WebViewSource?>();
        view.SourceChanged += (_, e) => sources.Add(e.Source);
        string? payload = null;
        view.JavaScriptAction += (_, e) => payload = e.Payload;
        EvaluateJavaScriptAsyncRequest? evaluated = null;
        view.RequestEvaluateJavaScript += (_, request) => evaluated = request;
        var source = new UrlWebViewSource { Url = "https://example.com/" };

        view.Source = source;
        // Refresh raises SourceChanged with null and then with the source again, which is where
        // the source, null, source sequence comes from.
        view.Refresh();
        view.InvokeAction("{\"open\":1}");
        var request = new EvaluateJavaScriptAsyncRequest("1+1");
        // The same request object must reach the RequestEvaluateJavaScript subscribers.
        await view.EvaluateJavaScriptAsync(request);

        Assert.Equal(new WebViewSource?[] { source, null, source }, sources);
        Assert.Equal("{\"open\":1}", payload);
        Assert.Same(request, evaluated);
    }

    [Fact]
    public void A_scanned_qr_code_runs_the_behaviors_command_when_it_can_execute()
    {
        // ZXing encodes the text as a 200 by 200 QR image in raw pixels, which are then handed
        // over as a camera frame.
        var frame = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = { Width = 200, Height = 200 } }.Write("LIC-4711");
        var scanned = new List<string>();
        var canScan = true;
        var camera = new CameraBarcodeReaderView();
        camera.Behaviors.Add(new CameraBarCodeBehavior { Command = new Command(text => scanned.Add((string)text), _ => canScan) });

        camera.OnCameraFrame(frame.Pixels, frame.Width, frame.Height);
        canScan = false;
        // The second frame decodes the same code, but CanExecute now returns false, so the command
        // does not run again.
        camera.OnCameraFrame(frame.Pixels, frame.Width, frame.Height);

        Assert.Equal(new[] { "LIC-4711" }, scanned);
    }

    [Fact]
    public void The_background_image_follows_the_idiom_and_on_a_tablet_the_display_orientation()
    {
        // Keeps the portrait display info so the finally block can restore it, along with the
        // phone idiom.
        var portrait = AndroidDevice.DeviceDisplay.MainDisplayInfo;
        try
        {
            AndroidDevice.DeviceInfo.Idiom = DeviceIdiom.Desktop;
            // The desktop idiom gets the landscape image without any display check.
            Assert.Equal("landspace_image.png", TestApp.BackgroundImage(TestApp.OpenWindow()));

            AndroidDevice.DeviceInfo.Idiom = DeviceIdiom.Tablet;
            var page = TestApp.OpenWindow();
            Assert.Equal("portrait_image.png", TestApp.BackgroundImage(page));
            // On a tablet, switching the display to landscape changes the image of the already
            // open page without reopening it.
            AndroidDevice.DeviceDisplay.MainDisplayInfo = new DisplayInfo(2400, 1080, 2.75, DisplayOrientation.Landscape, DisplayRotation.Rotation90);
            Assert.Equal("landspace_image.png", TestApp.BackgroundImage(page));
        }
        finally
        {
            AndroidDevice.DeviceInfo.Idiom = DeviceIdiom.Phone;
            AndroidDevice.DeviceDisplay.MainDisplayInfo = portrait;
        }
    }
}
