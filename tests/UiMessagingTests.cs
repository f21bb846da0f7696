/*
 * Drives IUiMessagingService and inspects what it pushes onto MopupService's popup stack: dialogs,
 * timeout banners and loading banners. Pages are read through their named labels and buttons.
 * Button commands are executed directly in place of taps. Each dialog's awaited Task<bool> then
 * reports which button closed it.
 */
using CYTADOR.EQTR.Mobile.Services.UiMessaging;
using CYTADOR.EQTR.Mobile.UI.Controls.Banner;
using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Banner;
using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs;
using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs.Pages;
using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs.Types;
using Mopups.Services;

namespace CYTADOR.EQTR.Mobile.Tests;

public class UiMessagingTests
{
    private readonly IUiMessagingService _messaging = TestApp.Get<IUiMessagingService>();

    public UiMessagingTests()
    {
        // MopupService.Instance is shared by all tests, so popups left by an earlier test are
        // removed first.
        foreach (var page in MopupService.Instance.PopupStack) MopupService.Instance.RemovePageAsync(page);
    }

    /// <summary>
    /// Asserts that exactly one popup is on the stack and that it is a T, then returns it.
    /// </summary>
    private static T Shown<T>() => Assert.IsType<T>(Assert.Single(MopupService.Instance.PopupStack));

    private static string? Text(Page page, string name) => page.FindByName<Label>(name).Text;

    private static Button Button(Page page, string name) => page.FindByName<Button>(name);

    [Fact]
    public async Task An_ok_dialog_shows_its_texts_and_Apply_answers_true_and_closes_only_itself()
    {
        await _messaging.ShowLoadingBanner(new BannerOptions { Title = "Loading..." });
        // The two-argument form gives a dialog with only an Ok button.
        var answer = _messaging.ShowDialog("Error", "Can't load data");
        // Last is used because the loading banner was pushed first and stays beneath the dialog.
        var page = Assert.IsType<DialogPage>(MopupService.Instance.PopupStack.Last());

        Assert.Equal("Error", Text(page, "TitleLabel"));
        Assert.Equal("Can't load data", Text(page, "MessageLabel"));
        Assert.Equal("Ok", Button(page, "ApplyButton").Text);
        Assert.False(Button(page, "CancelButton").IsVisible);
        Button(page, "ApplyButton").Command.Execute(null);

        Assert.True(await answer);
        // After Apply, only the dialog is gone and the loading banner underneath is still shown.
        Shown<LoadingBannerPage>();
    }

    [Fact]
    public async Task A_prompt_dialog_shows_its_buttons_and_Cancel_answers_false()
    {
        // The four-argument form sets the apply and cancel texts and makes the cancel button
        // visible.
        var answer = _messaging.ShowDialog("Warning", "Data is out date", "Sync", "Later");
        var page = Shown<DialogPage>();

        Assert.Equal("Sync", Button(page, "ApplyButton").Text);
        Assert.Equal("Later", Button(page, "CancelButton").Text);
        Assert.True(Button(page, "CancelButton").IsVisible);
        Button(page, "CancelButton").Command.Execute(null);

        Assert.False(await answer);
    }

    [Fact]
    public async Task The_eula_dialog_shows_EULA_html_with_the_AppStrings_texts_and_answers_with_the_users_choice()
    {
        var answer = _messaging.ShowDialog(new EulaDialogPageViewModel());
        var page = Shown<EulaDialogPage>();

        Assert.Equal("End-User License Agreement", Text(page, "TitleLabel"));
        Assert.Equal("Agree", Button(page, "ApplyButton").Text);
        Assert.Equal("Not Agree", Button(page, "CancelButton").Text);
        var html = ((HtmlWebViewSource)page.FindByName<WebView>("EulaView").Source).Html;
        // The file is read from the test output folder and trimmed, so its text only has to appear
        // inside the page's HTML, not equal it.
        Assert.Contains(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "EULA.html")).Trim(), html);
        Button(page, "CancelButton").Command.Execute(null);

        Assert.False(await answer);
    }

    [Fact]
    public async Task A_timeout_banner_closes_itself_after_its_timeout()
    {
        // With UseMarkdown set, the plain message label is hidden and the markdown label gets
        // spans. "**No**" becomes a span "No", followed by " internet".
        var shown = _messaging.ShowTimeOutBanner(new BannerOptions { Title = "Warning", Message = "**No** internet", UseMarkdown = true, TimeOut = TimeSpan.FromMilliseconds(200) });
        var page = Shown<TimeOutBannerPage>();

        Assert.Equal("Warning", Text(page, "TitleLabel"));
        Assert.False(page.FindByName<Label>("MessageLabel").IsVisible);
        Assert.Equal(new[] { "No", " internet" }, page.FindByName<Label>("MarkdownLabel").FormattedText.Spans.Select(s => s.Text));
        // The show task completes once the 200 ms timeout has closed the banner.
        await shown;

        Assert.Empty(MopupService.Instance.PopupStack);
    }

    [Fact]
    public async Task A_timeout_banner_without_timeout_stays_until_it_is_cancelled()
    {
        // With no TimeOut, the task stays pending until the view model's CtsWaitTimeout is
        // cancelled, which closes the banner.
        var shown = _messaging.ShowTimeOutBanner(new BannerOptions { Title = "Searching" });
        var page = Shown<TimeOutBannerPage>();

        await Task.Delay(100);
        Assert.False(shown.IsCompleted);
        ((TimeOutBannerPageViewModel)page.BindingContext).CtsWaitTimeout.Cancel();
        await shown;

        Assert.Empty(MopupService.Instance.PopupStack);
    }

    [Fact]
    public async Task A_loading_banner_stays_until_disposed_closing_only_itself_and_cannot_be_shown_again()
    {
        // The returned handle is obtained once the banner is shown, and disposing it closes the
        // banner. SearchPageBannerOptions gives the content a top margin of 90.
        var banner = await _messaging.ShowLoadingBanner(new SearchPageBannerOptions { Title = "Loading...", Message = "Searching" });
        var page = Shown<LoadingBannerPage>();

        Assert.Equal("Searching", Text(page, "MessageLabel"));
        Assert.Equal(new Thickness(0, 90, 0, 0), ((View)page.Content).Margin);
        _ = _messaging.ShowDialog("Error", "Can't load data");
        // Disposing twice is accepted. Only the banner leaves, so the dialog pushed after it
        // stays. Show on a disposed banner throws ObjectDisposedException.
        await banner.DisposeAsync();
        await banner.DisposeAsync();

        Shown<DialogPage>();
        await Assert.ThrowsAsync<ObjectDisposedException>(banner.Show);
    }

    [Fact]
    public async Task A_failing_show_is_tried_three_times_before_the_failure_reaches_the_caller()
    {
        var dialog = new FailingDialog();

        // The service calls a failing Show three times before the third exception reaches the
        // caller.
        await Assert.ThrowsAsync<InvalidOperationException>(() => _messaging.ShowDialog(dialog));

        Assert.Equal(3, dialog.Shows);
    }

    /// <summary>
    /// An IDialog whose Show always throws, counting each attempt.
    /// </summary>
    private class FailingDialog : IDialog
    {
        public int Shows { get; private set; }
        public string Title { get; set; } = "";
        public string Message { get; set; } = "";

        public Task<bool> Show()
        {
            Shows++;
            throw new InvalidOperationException("The popup could not be pushed.");
        }
    }
}
