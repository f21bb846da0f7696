/*
 * Timed banner: pushes its page, waits for the configured time or for cancellation of
 * CtsWaitTimeout, then closes itself, so the base Show returns only once the banner is gone.
 */
using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Banner;
using Mopups.Pages;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CYTADOR.EQTR.Mobile.UI.Controls.Banner
{

    /// <summary>
    /// Banner that closes itself after TimeOut, or when CtsWaitTimeout is cancelled.
    /// </summary>
    public class TimeOutBannerPageViewModel : BannerBasePageViewModel
    {
        readonly TimeSpan _timeout;
        readonly TaskCompletionSource _tcs;

        public TimeOutBannerPageViewModel(BannerOptions options) : base(options)
        {
            _timeout = options.TimeOut;
            _tcs = new TaskCompletionSource();
            CtsWaitTimeout = new CancellationTokenSource();
            // Cancelling the source completes _tcs, which releases the wait used when TimeOut is
            // zero.
            CtsWaitTimeout.Token.Register(_tcs.SetResult);
        }

        public CancellationTokenSource CtsWaitTimeout { get; }

        protected override async Task ShowSpecificBanner()
        {
            await _popupNavigation.PushAsync(new TimeOutBannerPage(this), shouldAnimate: true);

            // A zero TimeOut means no timer: the banner stays until CtsWaitTimeout is cancelled.
            if (_timeout == TimeSpan.Zero)
            {
                await _tcs.Task;
                await CloseBanner();
            }
            else
            {
                try
                {
                    // Cancellation ends the delay early; the exception is swallowed and the banner
                    // closes as on timeout, so a 5 s banner cancelled after 2 s closes at 2 s.
                    await Task.Delay(_timeout, cancellationToken: CtsWaitTimeout.Token);
                }
                catch (TaskCanceledException)
                {

                }
                finally
                {
                    await CloseBanner();
                }
            }
        }
    }
}
