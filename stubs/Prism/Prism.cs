// Stand-in for Prism (Prism.Core / Prism.Maui), which no package registry here serves: only the
// members that the app's view models call or implement.
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string? propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}

namespace Prism.Events
{
    /// <summary>
    /// These are empty here, unlike Prism, where GetEvent returns each event's shared instance and
    /// PubSubEvent offers Subscribe and Publish.
    /// </summary>
    public interface IEventAggregator
    {
    }

    public class PubSubEvent<TPayload>
    {
    }
}

namespace Prism.Navigation
{
    public interface INavigationService
    {
    }

    public interface INavigationParameters
    {
    }

    public interface IInitialize
    {
        void Initialize(INavigationParameters parameters);
    }

    public interface INavigatedAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);

        void OnNavigatedTo(INavigationParameters parameters);
    }
}

namespace Prism.AppModel
{
    public interface IPageLifecycleAware
    {
        void OnAppearing();

        void OnDisappearing();
    }
}
