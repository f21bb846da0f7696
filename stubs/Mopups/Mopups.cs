// Stand-in for Mopups, which no package registry here serves: a popup stack that keeps the pages
// pushed on it, so a host or a test can read what is shown.
using Mopups.Interfaces;
using Mopups.Pages;

namespace Mopups.Pages
{
    public class PopupPage : Microsoft.Maui.Controls.ContentPage
    {
    }
}

namespace Mopups.Interfaces
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool shouldAnimate = true);

        Task RemovePageAsync(PopupPage page, bool animate = true);
    }
}

namespace Mopups.Services
{
    public class MopupService : IPopupNavigation
    {
        private readonly List<PopupPage> _stack = new();

        public static IPopupNavigation Instance { get; } = new MopupService();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get { lock (_stack) return _stack.ToArray(); }
        }

        public Task PushAsync(PopupPage page, bool shouldAnimate = true)
        {
            lock (_stack) _stack.Add(page);
            return Task.CompletedTask;
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            lock (_stack)
            {
                if (!_stack.Remove(page)) throw new InvalidOperationException("The page is not on the popup stack.");
            }
            return Task.CompletedTask;
        }
    }
}
