/*
 * Bundles the navigation, event aggregator, UI messaging and orientation services into one object.
 * ViewModelBase takes this single argument and copies each service into its own fields, so derived
 * view models need only one constructor parameter. Every property is get-only and is set once in
 * the constructor.
 */
using CYTADOR.EQTR.Mobile.Services;
using CYTADOR.EQTR.Mobile.Services.UiMessaging;
using Prism.Events;
using Prism.Navigation;

namespace CYTADOR.EQTR.Mobile.Models.Prism;

public class BaseServices
{
    public INavigationService NavigationService { get; }

    public IEventAggregator EventAggregator { get; }

    public IUiMessagingService UiMessagingService { get; }

    public IDeviceOrientationService DeviceOrientationService { get; }

    public BaseServices(
        INavigationService navigationService,
        IEventAggregator eventAggregator,
        IUiMessagingService uiMessagingService,
        IDeviceOrientationService deviceOrientationService)
    {
        NavigationService = navigationService;
        EventAggregator = eventAggregator;
        UiMessagingService = uiMessagingService;
        DeviceOrientationService = deviceOrientationService;
    }
}
