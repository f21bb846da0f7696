/*
 * Contract for showing banners and dialogs. Each dialog overload yields the bool result of the
 * shown dialog. The loading banner call returns the banner itself so the caller can dispose of it
 * later.
 */
using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Banner;
using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Dialogs;
using System.Threading.Tasks;

namespace CYTADOR.EQTR.Mobile.Services.UiMessaging;

public interface IUiMessagingService
{
    /// <inheritdoc cref="IBanner"/>
    Task ShowTimeOutBanner(BannerOptions options);

    /// <inheritdoc cref="IBanner"/>
    Task<IBanner> ShowLoadingBanner(BannerOptions options);

    /// <inheritdoc cref="IDialog"/>
    Task<bool> ShowDialog(string title, string message, string acceptButton, string cancelButton);

    /// <inheritdoc cref="IDialog"/>
    Task<bool> ShowDialog(string title, string message);

    /// <inheritdoc cref="IDialog"/>
    Task<bool> ShowDialog(IDialog dialog);
}
