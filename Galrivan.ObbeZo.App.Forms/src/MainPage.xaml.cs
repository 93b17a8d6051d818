/*
 * The main tabbed page decides, each time it appears, which one thing to put on screen. It first
 * handles queued application events, then the app update reminder, then, once per sign-in, a chain
 * of terms, privacy and what's-new notices. Queued events are also drained whenever the queue
 * service calls back through its subscription. Debt-recovery events select a card and open the
 * debt wizard, while trip and low-balance events select a card and switch tab. Tab icons are
 * rebuilt on every tab change.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using System.Diagnostics.CodeAnalysis;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Devices;
using Galrivan.ObbeZo.App.Client.Authentication;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Extensions;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Debt;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.WhatsNew;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Api.Anonymous;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Notices;
using Galrivan.ObbeZo.App.Implementation.Model.ApplicationEvents;
using Galrivan.ObbeZo.App.Implementation.Model.Notifications;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Shared.Extensions;
using Galrivan.ObbeZo.DesignSystem.Forms.Controls;
using Galrivan.ObbeZo.App.Implementation.Model.UserAppConfig;

namespace Galrivan.ObbeZo.App.Forms.Pages;

[ExcludeFromCodeCoverage]
public partial class MainPage : BaseTabbedPage
{
    /// <summary>
    /// OnAppearing starts the notice chain only while this count is below 1. The sign-out handler
    /// sets it back to 0, so the next signed-in user sees pending notices again.
    /// </summary>
    private int _numberOfTimesNoticesDisplayed;
    /// <summary>
    /// Set once the reminder has been started and never cleared here, so each page instance starts
    /// the reminder at most once.
    /// </summary>
    private bool _updateReminderDisplayed;
    private readonly NoticesViewModel _noticesViewModel;
    /// <summary>
    /// Consumed on the first appearance that has a value, then set to null so later appearances
    /// don't refresh notices again.
    /// </summary>
    private HandleNewNotices? _handleNewNotices;
    private readonly IUserAppConfigService _userAppConfigService;
    private readonly IObbeZoEventQueueService _obbeZoEventQueueService;
    private readonly IAuthenticationService _authenticationService;
    private readonly IAppVersionCheckService _appVersionCheckService;
    private readonly IInAppUpdateService _inAppUpdateService;

    public MainPage(HandleNewNotices handleNewNotices)
    {
        InitializeComponent();
        _handleNewNotices = handleNewNotices;
        _noticesViewModel = Startup.ServiceProvider.GetService<NoticesViewModel>();
        _userAppConfigService = Startup.ServiceProvider.GetRequiredService<IUserAppConfigService>();
        _obbeZoEventQueueService = Startup.ServiceProvider.GetRequiredService<IObbeZoEventQueueService>();
        _authenticationService = Startup.ServiceProvider.GetRequiredService<IAuthenticationService>();
        _appVersionCheckService = Startup.ServiceProvider.GetRequiredService<IAppVersionCheckService>();
        _inAppUpdateService = Startup.ServiceProvider.GetRequiredService<IInAppUpdateService>();
        
        // On iOS, 12 units are added to whatever bottom padding the page already has.
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            Padding = new Thickness(Padding.Left, Padding.Top, Padding.Right, Padding.Bottom + 12);
        }
        // Subscribed once per instance, in the constructor, so the callback stays registered
        // whether or not the page is showing.
        _obbeZoEventQueueService.Subscribe(HandleApplicationEvents);
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // OnDisappearing detaches only CurrentPageChanged. The sign-out handler is attached again
        // on every appearance, and each attached copy just sets the counter to 0.
        CurrentPageChanged += OnCurrentPageChanged;
        _authenticationService.UserSignedOut += ResetNumberOfTimesNoticesDisplayed;

        // The else-if chain below starts at most one of events, reminder or notices per
        // appearance. For example, with an event queued and notices pending, the notices wait for
        // a later appearance that has an empty queue and no reminder due.
        if (_handleNewNotices.HasValue)
        {
            _noticesViewModel.RefreshNoticesCommand.Execute(_handleNewNotices);
            _handleNewNotices = null;
        }

        if (_obbeZoEventQueueService.HasEvents())
        {
            HandleApplicationEvents();
        }
        else if (_appVersionCheckService.ShouldShowAppUpdateReminder())
        {
            ShowAppUpdateReminder();
        }
        else if (_numberOfTimesNoticesDisplayed < 1)
        {
            DisplayNoticesIfThereAreNewNoticesAsync();
        }
    }

    private void ShowAppUpdateReminder()
    {
        // Guards against a second start when OnAppearing runs again while the reminder is still
        // due.
        if (_updateReminderDisplayed)
            return;

        // Android hands off to the in-app update service. Every other platform shows the reminder
        // as a modal page.
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            _inAppUpdateService.StartUpdate();
        }
        else
        {
            // The style is looked up before switching to the main thread and passed to the
            // PushModalAsync extension.
            Style modalNavigationPageStyle = ResourceDictionaryHelper.GetResourceValue<Style>("ModalNavigationPage");

            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Dismiss all modal pages before displaying the reminder
                await Navigation.PopAllModals();
                await this.PushModalAsync(new UpdateReminderPage(), modalNavigationPageStyle: modalNavigationPageStyle);
            });
        }

        // Set immediately, before the queued modal push has run, so a call arriving in between
        // returns early.
        _updateReminderDisplayed = true;
    }

    private void HandleApplicationEvents(object sender, EventArgs eventArgs)
    {
        HandleApplicationEvents();
    }

    private void HandleApplicationEvents()
    {
        // Loops until the queue is empty. Events of any type other than the two below are dequeued
        // and dropped.
        while (_obbeZoEventQueueService.HasEvents())
        {
            ObbeZoApplicationEvent applicationEvent = _obbeZoEventQueueService.Dequeue();

            if (applicationEvent.EventType == ObbeZoApplicationEventType.StartDebtRecovery)
            {
                HandleStartDebtRecoveryEvent(applicationEvent);
            }
            else if (applicationEvent.EventType == ObbeZoApplicationEventType.SelectPaymentCard)
            {
                HandleSelectPaymentCardEvent(applicationEvent);
            }
        }
    }

    private void HandleStartDebtRecoveryEvent(ObbeZoApplicationEvent applicationEvent)
    {
        // Events whose payload is not a NotificationBadDebt are ignored.
        if (applicationEvent.CustomObject is NotificationBadDebt notificationBadDebt)
        {
            ITransitAccounts transitAccounts = Startup.ServiceProvider.GetRequiredService<ITransitAccounts>();

            // If the debt's card is already selected and a wizard rooted at
            // BlockedPaymentCardDebtCausePage is already in the modal stack, nothing is reopened.
            // For a different card, the existing modals are popped and a new wizard is pushed.
            if (transitAccounts.SelectedPaymentCard?.Xbot == notificationBadDebt.Xbot)
            {
                bool existingDebtWizard = Navigation.ModalStack.Any(p =>
                    p is NavigationPage { RootPage: BlockedPaymentCardDebtCausePage });
                if (existingDebtWizard)
                    return;
            }

            // The card is selected synchronously, before the queued main-thread block below runs.
            transitAccounts.SelectPaymentCardByXbot(notificationBadDebt.Xbot);

            Style modalNavigationPageStyle = ResourceDictionaryHelper.GetResourceValue<Style>("ModalNavigationPage");

            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Dismiss all modal pages before displaying debt wizard
                await Navigation.PopAllModals();
                await this.PushModalAsync(new BlockedPaymentCardDebtCausePage(), modalNavigationPageStyle: modalNavigationPageStyle);
            });
        }
    }

    private void HandleSelectPaymentCardEvent(ObbeZoApplicationEvent applicationEvent)
    {
        if (applicationEvent.CustomObject is NotificationTrip notificationTrip)
        {
            Startup.ServiceProvider.GetRequiredService<ITransitAccounts>().SelectPaymentCardByXbot(notificationTrip.Xbot);

            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // This check runs when the block executes, so CurrentPage reflects the tab at that
                // moment. If the trips tab root is already showing, no push happens.
                if (CurrentPage is NavigationPage page && page.RootPage is TripsPage)
                    return;

                await this.PushToTab(typeof(TripsPage));
            });
        }
        else if (applicationEvent.CustomObject is NotificationLowBalance lowBalance)
        {
            Startup.ServiceProvider.GetRequiredService<ITransitAccounts>().SelectPaymentCardByXbot(lowBalance.Xbot);

            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Same rule as the trips case: no push when the cards tab root is already current.
                if (CurrentPage is NavigationPage page && page.RootPage is MyCardsPage)
                    return;

                await this.PushToTab(typeof(MyCardsPage));
            });
        }
    }

    /// <summary>
    /// Shows the first pending document, and each page's close command opens the next one. For
    /// example, with terms and privacy both pending: terms page, then close pops it and pushes
    /// privacy, then close pops that and pushes what's new if any. With only privacy pending, the
    /// chain starts at privacy.
    /// </summary>
    private void DisplayNoticesIfThereAreNewNoticesAsync()
    {
        try
        {
            UserAppConfigUpdates userConfiguration = _userAppConfigService.UserAppConfig();
            Command closeCommandWithWhatsNew = GenerateCloseCommandWithWhatsNew(userConfiguration);

            if (userConfiguration.HasTermsAndConditionUpdate)
            {
                Command closeCommand = new Command(() =>
                {
                    MainThread.InvokeOnMainThreadAsync(async () =>
                    {
                        // The modal is popped before the next page is pushed, so only one notice
                        // is on the modal stack at a time.
                        await Navigation.PopModalSafeAsync(animated: false);

                        if (userConfiguration.HasPrivacyUpdate)
                        {
                            OpenPrivacyUpdateNoticePage(userConfiguration, closeCommandWithWhatsNew);
                        }
                        else
                        {
                            OpenWhatsNewIfUnseenWhatsNewFeatures(userConfiguration);
                        }
                    });
                });

                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushModalAsync(
                        new NoticesPage(
                            userConfiguration.TermsAndConditions,
                            DocumentUpdateType.TermsAndConditions,
                            closeCommand),
                        false);
                });
            }
            else if (userConfiguration.HasPrivacyUpdate)
            {
                OpenPrivacyUpdateNoticePage(userConfiguration, closeCommandWithWhatsNew);
            }
            else
            {
                OpenWhatsNewIfUnseenWhatsNewFeatures(userConfiguration);
            }
        }
        catch (Exception ex)
        {
            // Only exceptions thrown synchronously are caught here. The queued main-thread blocks
            // run later, outside this try.
            Crashes.TrackError(ex);
        }
        finally
        {
            // Incremented even after a failure, so a failing config read isn't retried on every
            // appearance until sign-out resets the count.
            _numberOfTimesNoticesDisplayed++;
        }
    }

    /// <summary>
    /// Used as the close action of the privacy page. It pops that page, then pushes what's new only
    /// when the config reports an unseen item.
    /// </summary>
    private Command GenerateCloseCommandWithWhatsNew(UserAppConfigUpdates userConfiguration)
    {
        return new Command(() =>
        {
            MainThread.InvokeOnMainThreadAsync(async () =>
            {
                await Navigation.PopModalSafeAsync(animated: false);

                if (userConfiguration.HasWhatsNewItem)
                    await Navigation.PushModalAsync(new WhatsNewPage(userConfiguration.UnseenWhatsNewFeatures), false);
            });
        });
    }

    private void OpenPrivacyUpdateNoticePage(UserAppConfigUpdates userConfiguration, Command closeCommandWithWhatsNew)
    {
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            await Navigation.PushModalAsync(
                new NoticesPage(
                    userConfiguration.PrivacyStatement,
                    DocumentUpdateType.PrivacyPolicy,
                    closeCommandWithWhatsNew),
                false);
        });
    }

    /// <summary>
    /// Final step of the chain. When there is nothing unseen, no page is pushed and the chain
    /// simply ends.
    /// </summary>
    private void OpenWhatsNewIfUnseenWhatsNewFeatures(UserAppConfigUpdates userConfiguration)
    {
        if (userConfiguration.HasWhatsNewItem)
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PushModalAsync(new WhatsNewPage(userConfiguration.UnseenWhatsNewFeatures), false);
            });
        }
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        // Only the tab-change handler is detached here. The queue subscription and the sign-out
        // handler remain attached.
        UnsubscribeEvents();
    }

    /// <summary>
    /// Recomputes the icon of every tab, not just the one that changed. Each tab's first internal
    /// child is matched by type name, and a tab whose name is none of the four listed throws
    /// ArgumentException from this handler.
    /// </summary>
    private void OnCurrentPageChanged(object sender, EventArgs e)
    {
        foreach (Page child in Children)
        {
            Page page = child;

            switch (child.InternalChildren.FirstOrDefault()?.GetType().Name)
            {
                case "TripsPage":
                    page.IconImageSource = FromResource(child, "travel_fill", "travel_outline_regular");
                    break;
                case "MyCardsPage":
                    page.IconImageSource = FromResource(child, "cards_fill", "cards_outline_regular");
                    break;
                case "ServicePage":
                    page.IconImageSource = FromResource(child, "info_fill", "info_outline_regular");
                    break;
                case "AccountPage":
                    page.IconImageSource = FromResource(child, "user_fill", "user_outline_regular");
                    break;
                default:
                    throw new ArgumentException("Page not found");
            }
        }
    }

    /// <summary>
    /// For example, when the trips tab is selected it gets "travel_fill.png", and every unselected
    /// tab gets its "_outline_regular" file.
    /// </summary>
    private ImageSource FromResource(Page child, string active, string inactive)
    {
        return ImageSource.FromFile(
            (child == CurrentPage ? active : inactive) + ".png");
    }

    /// <summary>
    /// Public so code outside the page can detach the tab-change handler as well.
    /// </summary>
    public void UnsubscribeEvents()
    {
        CurrentPageChanged -= OnCurrentPageChanged;
    }

    /// <summary>
    /// Has the EventHandler shape so it can be attached directly to UserSignedOut. A value of 0
    /// lets the next OnAppearing run the notice chain.
    /// </summary>
    public void ResetNumberOfTimesNoticesDisplayed(object sender, EventArgs e)
    {
        _numberOfTimesNoticesDisplayed = 0;
    }
}
