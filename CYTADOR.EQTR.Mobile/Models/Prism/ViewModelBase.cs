/*
 * Abstract Prism view model base class. The constructor unpacks the shared services from
 * BaseServices into protected fields, derives a title from the concrete class name and gives each
 * instance a new id. The initialize, appearing, disappearing and navigation hooks are empty
 * virtual methods, so a subclass overrides only the ones it needs.
 */
using CYTADOR.EQTR.Mobile.Services;
using CYTADOR.EQTR.Mobile.Services.UiMessaging;
using Prism.AppModel;
using Prism.Events;
using Prism.Mvvm;
using Prism.Navigation;
using System;
using System.Text.RegularExpressions;

namespace CYTADOR.EQTR.Mobile.Models.Prism;

public abstract class ViewModelBase : BindableBase, IInitialize, INavigatedAware, IPageLifecycleAware
{
    protected INavigationService _navigationService;
    protected IEventAggregator _eventAggregator;
    protected IUiMessagingService _uiMessagingService;
    protected IDeviceOrientationService _deviceOrientationService;
    public string Title { get; }

    public string Id { get; }

    protected ViewModelBase(BaseServices baseServices)
    {
        _navigationService = baseServices.NavigationService;
        _eventAggregator = baseServices.EventAggregator;
        _uiMessagingService = baseServices.UiMessagingService;
        _deviceOrientationService = baseServices.DeviceOrientationService;
        // Every occurrence of "ViewModel" is removed from the runtime type name, so a
        // SettingsViewModel subclass gets the title "Settings". GetType returns the subclass name,
        // not ViewModelBase.
        Title = Regex.Replace(GetType().Name, "ViewModel", string.Empty);
        // A fresh GUID string per instance, so two view models of the same type still have
        // different ids.
        Id = Guid.NewGuid().ToString();
    }

    /// <inheritdoc cref="IInitialize.Initialize(INavigationParameters)"/>
    public virtual void Initialize(INavigationParameters parameters)
    {
    }

    /// <inheritdoc cref="IPageLifecycleAware.OnAppearing"/>
    public virtual void OnAppearing()
    {
    }

    /// <inheritdoc cref="IPageLifecycleAware.OnDisappearing"/>
    public virtual void OnDisappearing()
    {
    }

    /// <inheritdoc cref="INavigatedAware.OnNavigatedFrom(INavigationParameters)"/>
    public virtual void OnNavigatedFrom(INavigationParameters parameters)
    {
    }

    /// <inheritdoc cref="INavigatedAware.OnNavigatedTo(INavigationParameters)"/>
    public virtual void OnNavigatedTo(INavigationParameters parameters)
    {
    }
}
