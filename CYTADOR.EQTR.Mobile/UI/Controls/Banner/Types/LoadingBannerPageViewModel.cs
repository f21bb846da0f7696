/*
 * Banner with no timer of its own: Show pushes a LoadingBannerPage bound to this view model and
 * returns, and the page stays until CloseBanner or DisposeAsync removes it.
 */
using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Banner;
using Mopups.Pages;

namespace CYTADOR.EQTR.Mobile.UI.Controls.Banner.Types
{
    using CYTADOR.EQTR.Mobile.Utils;
    using Microsoft.Maui.Storage;
    using System.Threading.Tasks;
    public class LoadingBannerPageViewModel : BannerBasePageViewModel
    {
        public LoadingBannerPageViewModel(BannerOptions options) : base(options)
        {
        }

        protected override async Task ShowSpecificBanner()
        {
            await _popupNavigation.PushAsync(new LoadingBannerPage(this), true);
        }
    }
}
