using AndroidStandIn;
using CYTADOR.EQTR.Mobile;
using CYTADOR.EQTR.Mobile.LocalStorage;
using IndexingModule.Indexing;
using Microsoft.Extensions.DependencyInjection;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CYTADOR.EQTR.Mobile.Tests;

/// <summary>Starts the app as the Android host does: the device first, then MauiProgram and the App.</summary>
public static class TestApp
{
    public static readonly string DataFolder = InstallDevice();

    public static MauiApp App { get; } = Start();

    private static string InstallDevice()
    {
        var folder = NewFolder();
        AndroidDevice.Install(folder);
        return folder;
    }

    /// <summary>Empties the app's local storage on the started device.</summary>
    public static void ClearStorage()
    {
        _ = App;
        AndroidDevice.Preferences.Clear();
    }

    public static MauiApp Start()
    {
        var app = MauiProgram.CreateMauiApp();
        app.Services.GetRequiredService<IApplication>();
        return app;
    }

    /// <summary>Has the App open a window, as the host does, and gives its page.</summary>
    public static ContentPage OpenWindow() =>
        (ContentPage)((Window)Get<IApplication>().CreateWindow(new ActivationState(new MauiContext(App.Services)))).Page!;

    public static string? BackgroundImage(ContentPage page) =>
        ((FileImageSource)page.GetVisualTreeDescendants().OfType<Image>().Single().Source).File;

    public static T Get<T>() where T : notnull => App.Services.GetRequiredService<T>();

    public static void Store<T>(string domain, string key, T value) => Get<IApplicationLocalStorage>().SetValue(domain, key, value);

    public static string NewFolder() => Path.Combine(Path.GetTempPath(), "eqtr-tests", Guid.NewGuid().ToString("N"));

    /// <summary>Writes a fault-code index as the data server does: searchable fields as text.</summary>
    public static string WriteFaultCodeIndex(params (string Code, string Title, string Message)[] faultCodes)
    {
        var folder = NewFolder();
        using var indexer = new Indexer(folder);
        indexer.TextFields.UnionWith(new[] { "FaultCode", "Title", "ZENSAREX_SEARCH_MESSAGE" });
        foreach (var (code, title, message) in faultCodes)
        {
            var doc = indexer.CreateDocument();
            indexer.IndexField("FaultCode", code, doc);
            indexer.IndexField("Title", title, doc);
            indexer.IndexField("Message", $"<div><span>{message}</span></div>", doc);
            indexer.IndexField("ZENSAREX_SEARCH_MESSAGE", message, doc);
            indexer.AddDocument(doc);
        }

        return folder;
    }
}
