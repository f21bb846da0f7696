/*
 * Base view model for Mopups banners: it holds the bound title, message, margin and markdown flag,
 * and a subclass pushes its own page in ShowSpecificBanner. Show and DisposeAsync are serialised
 * by a one-slot semaphore. Show first removes any page this banner already has on the popup stack
 * and then shows a fresh one, so repeated calls leave one page. After DisposeAsync, Show and
 * CloseBanner throw ObjectDisposedException.
 */
using Prism.Mvvm;

namespace CYTADOR.EQTR.Mobile.UI.Controls.Banner
{
    using CYTADOR.EQTR.Mobile.UI.Controls.Popupable.Banner;
    using Microsoft.Maui.Controls.Internals;
    using Mopups.Interfaces;
    using Mopups.Pages;
    using Mopups.Services;
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    
    public abstract class BannerBasePageViewModel : BindableBase, IBanner
    {
        protected string _message;
        protected string _title;
        protected Thickness _margin;

        /// <summary>
        /// Set only by DisposeAsync, after its close has run; checked by Show and by each close.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Set to the shared Mopups navigation on each show and cleared on close, so closing a
        /// banner that is not shown does nothing.
        /// </summary>
        protected IPopupNavigation _popupNavigation;
        private bool _useMarkdown;
        private bool _closeOnBannerClick;

        protected abstract Task ShowSpecificBanner();

        /// <summary>
        /// Allows one Show or DisposeAsync at a time; CloseBanner does not take it.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(initialCount: 1, maxCount: 1);
        

        public BannerBasePageViewModel(BannerOptions options)
        {
            Title = options.Title;
            Message = options.Message;
            Margin = options.Margin;
            UseMarkdown = options.UseMarkdown;
        }

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public bool UseMarkdown
        {
            get => _useMarkdown;
            set => SetProperty(ref _useMarkdown, value);
        }

        public bool CloseOnBannerClick
        {
            get => _closeOnBannerClick;
            set => SetProperty(ref _closeOnBannerClick, value);
        }

        public Thickness Margin
        {
            get => _margin;
            set => SetProperty(ref _margin, value);
        }
        private async Task _CloseBannerInner()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
            if (_popupNavigation is not null) 
            {
                // Only this banner's pages leave the Mopups stack; other popups stay open.
                foreach (var page in _popupNavigation.PopupStack.Where(p => p.BindingContext == this).ToList())
                {
                    await _popupNavigation.RemovePageAsync(page);
                }
                _popupNavigation = null;
            }
        }
        private async Task _ShowBannerInner()
        {
            _popupNavigation = MopupService.Instance;
            await ShowSpecificBanner();
        }
        public async Task CloseBanner()
        {
            await _CloseBannerInner();
        }
        public virtual async Task Show()
        {
            try
            {
                // The semaphore is held for the whole show, so a subclass whose ShowSpecificBanner
                // waits until the banner closes keeps later Show and DisposeAsync calls waiting
                // until then.
                await _semaphore.WaitAsync();
                if (_disposed) { throw new ObjectDisposedException(GetType().FullName); }
                // Removing an earlier show first keeps one page per banner on the stack.
                await _CloseBannerInner();
                await _ShowBannerInner();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                _semaphore.Release();
            }
        }
        public async ValueTask DisposeAsync()
        {
            try
            {
                // The close runs before the flag is set, because _CloseBannerInner throws once the
                // object is disposed; a second dispose does nothing.
                await _semaphore.WaitAsync();
                if(!_disposed) { await _CloseBannerInner(); _disposed = true; }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                _semaphore.Release();
            }
        }
    }
}
