/*
 * Each request builds a concrete banner or dialog view model and shows it through
 * TaskExtension.Retry, passing a count of 3 and a zero delay. A two-button call becomes a prompt
 * dialog, and a title-and-message call becomes an OK dialog; both then go through the IDialog
 * overload. The timeout banner is only awaited. The loading banner is returned after it is shown,
 * so the caller controls its lifetime.
 */
using System;
using System.Threading.Tasks;
using CYTADOR.EQTR.DependencyInjection;
using CYTADOR.EQTR.Mobile.Extensions;
using CYTADOR.EQTR.Mobile.UI.Controls.Banner;
using CYTADOR.EQTR.Mobile.UI.Controls.Banner.Types;
using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Banner;
using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs;
using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs.Types;

namespace CYTADOR.EQTR.Mobile.Services.UiMessaging;

public class UiMessagingService : IUiMessagingService, ISingletonDependency
{
    /// <inheritdoc cref="IBanner"/>
    public async Task ShowTimeOutBanner(BannerOptions options) => await ShowBanner(new TimeOutBannerPageViewModel(options));

    /// <inheritdoc cref="IBanner"/>
    public async Task<IBanner> ShowLoadingBanner(BannerOptions options)
    {
        // Kept in a local so that the same instance that was shown is the one returned.
        LoadingBannerPageViewModel banner = new (options);
        await ShowBanner(banner);

        return banner;
    }

    /// <inheritdoc cref="IDialog"/>
    public async Task<bool> ShowDialog(string title, string message, string acceptButton, string cancelButton) =>
        await ShowDialog(new PromptDialogPageViewModel(title, message, acceptButton, cancelButton));

    /// <inheritdoc cref="IDialog"/>
    public async Task<bool> ShowDialog(string title, string message) => await ShowDialog(new OkDialogPageViewModel(title, message));

    /// <inheritdoc cref="IBanner"/>
    private async Task ShowBanner(IBanner banner) => await TaskExtension.Retry(banner.Show, 3, TimeSpan.Zero);

    /// <inheritdoc cref="IDialog"/>
    public async Task<bool> ShowDialog(IDialog dialog) => await TaskExtension.Retry<bool>(dialog.Show, 3, TimeSpan.Zero);
}
