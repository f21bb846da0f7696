using CYTADOR.EQTR.Mobile.UI.Controls.Banner.Types;
using Mopups.Pages;

namespace CYTADOR.EQTR.Mobile.UI.Controls.Banner
{
    /// <summary>A banner's title and message, the message as markdown when the banner asks for it.</summary>
    public partial class BannerPage : PopupPage
    {
        public BannerPage(BannerBasePageViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;
        }
    }

    public class TimeOutBannerPage : BannerPage
    {
        public TimeOutBannerPage(TimeOutBannerPageViewModel viewModel) : base(viewModel)
        {
        }
    }

    public class LoadingBannerPage : BannerPage
    {
        public LoadingBannerPage(LoadingBannerPageViewModel viewModel) : base(viewModel)
        {
        }
    }
}
