/*
 * Backs the account page. It builds the terms and privacy links from the configured web base URL
 * and loads the passenger's email into a layout state that drives text colour and font size. It
 * also runs sign-out. Initialize fills the environment and version texts and subscribes to the
 * authentication service's UserSignedOut event, and OnDisappearing removes that handler, so the
 * two calls must be paired. Sign-out deregisters the device from notifications before signing out,
 * and it reports failures through ShowTechnicalError. Most commands are assigned from outside and
 * stay null until then.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Client.Authentication;
using Galrivan.ObbeZo.App.Client.Services;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

public class AccountPageViewModel : BasePageWithNoticesViewModel
{
    public Uri TermsAndConditionsUrl { get; private set; }

    public Uri PrivacyPolicyUrl { get; private set; }

    private const int FontSmall = 14;
    private const int FontMedium = 17;
    private readonly IPassengerAccounts _passengerAccounts;
    private readonly IAnalyticsService _analyticsService;
    private readonly IBrowserService _browserService;
    private readonly IVersionTrackingService _versionTrackingService;
    private readonly IAuthenticationService _authenticationService;
    private readonly INotifications _notifications;
    private readonly Api.ObbeZoApiConfiguration _configuration;

    public AccountPageViewModel(NoticesViewModel noticesViewModel, IAnalyticsService analyticsService, IPassengerAccounts passengerAccounts, IBrowserService browserService,
        IVersionTrackingService versionTrackingService, IAuthenticationService authenticationService, INotifications notifications, Api.ObbeZoApiConfiguration configuration) 
        : base(noticesViewModel, analyticsService)
    {
        _analyticsService = analyticsService;
        _passengerAccounts = passengerAccounts;
        _browserService = browserService;
        _versionTrackingService = versionTrackingService;
        _authenticationService = authenticationService;
        _notifications = notifications;
        _configuration = configuration;

        // The resource paths are added to this text by plain string concatenation, not Uri
        // combination, so they are appended exactly as stored after the base URL's text.
        var baseUrl = _configuration.ApiOptions.WebBaseUrl.ToString();

        PrivacyPolicyUrl = new Uri(baseUrl + AppResources.PrivacyPolicyUrl);
        TermsAndConditionsUrl = new Uri(baseUrl + AppResources.TermsAndConditionsUrl);
    }

    /// <summary>
    /// A new Command is created on every read of this property. The async void method it wraps runs
    /// fire-and-forget, so it handles its own errors.
    /// </summary>
    public ICommand RetrieveAccountDetailsCommand => new Command(RetrieveAccountDetailsAsync);

    /// <summary>
    /// This and the other settable commands hold null until the page assigns them, so executing one
    /// before that throws NullReferenceException.
    /// </summary>
    public ICommand NotificationsCommand { [ExcludeFromCodeCoverage] get; set; } = null!;

    public ICommand SettingsCommand { [ExcludeFromCodeCoverage] get; set; } = null!;

    /// <summary>
    /// A new BrowserCommand is built on each read, using the URLs fixed in the constructor.
    /// </summary>
    public BrowserCommand TermsAndConditionsCommand => new (AppResources.TermsAndConditions, TermsAndConditionsUrl, _analyticsService, _browserService);

    public BrowserCommand PrivacyPolicyCommand => new (AppResources.PrivacyPolicy, PrivacyPolicyUrl, _analyticsService, _browserService);

    public ICommand LicensesCommand { [ExcludeFromCodeCoverage] get; set; } = null!;

    public ICommand SignOutCommand { [ExcludeFromCodeCoverage] get; set; } = null!;

    public ICommand DeleteAccountCommand { [ExcludeFromCodeCoverage] get; set; } = null!;

    /// <summary>
    /// OnAuthenticationService_UserSignedOut executes this command, so it must be assigned before a
    /// sign-out event can arrive.
    /// </summary>
    public ICommand CompleteSignOut { [ExcludeFromCodeCoverage] get; set; } = null!;

    public ICommand TestingSettingsCommand { [ExcludeFromCodeCoverage] get; set; } = null!;

    public bool IsStagingEnvironment => EnvironmentHelper.IsStagingEnvironment(_configuration.ApiOptions.EnvironmentName);

    private LayoutState _accountDetailsLayoutState;
    /// <summary>
    /// TextColor and FontSize are computed from this state, so the setter raises change
    /// notifications for both of them as well.
    /// </summary>
    public LayoutState AccountDetailsLayoutState
    {
        get => _accountDetailsLayoutState;
        set
        {
            SetProperty(ref _accountDetailsLayoutState, value);
            OnPropertyChanged(nameof(TextColor));
            OnPropertyChanged(nameof(FontSize));
        }
    }

    private string _email;
    public string Email
    {
        get => _email;
        set
        {
            SetProperty(ref _email, value);
            // EmailAccessibilityLabel formats Email into a resource string, so it must be
            // refreshed whenever Email changes.
            OnPropertyChanged(nameof(EmailAccessibilityLabel));
        }
    }

    private bool _signOutSuccessful;
    public bool SignOutSuccessful
    {
        get => _signOutSuccessful;
        set => SetProperty(ref _signOutSuccessful, value);
    }
    private bool _busyWithSignOut;
    public bool BusyWithSignOut
    {
        get => _busyWithSignOut;
        set => SetProperty(ref _busyWithSignOut, value);
    }

    private string _appEnvironment;
    public string AppEnvironment
    {
        get => _appEnvironment;
        set => SetProperty(ref _appEnvironment, value);
    }

    private string _appVersion;
    public string AppVersion
    {
        get => _appVersion;
        set => SetProperty(ref _appVersion, value);
    }

    private bool _showTechnicalError;
    public bool ShowTechnicalError
    {
        get => _showTechnicalError;
        set => SetProperty(ref _showTechnicalError, value);
    }

    public string EmailAccessibilityLabel => string.Format(CultureInfo.CurrentCulture, AppResources.AccountPage_EmailAccessibilityLabel, Email);

    /// <summary>
    /// In the Error state the text uses the red ThemeValue pair. In every other state, Loading
    /// included, it uses the blue/white pair.
    /// </summary>
    public string TextColor => AccountDetailsLayoutState != LayoutState.Error ? new ThemeValue<string>("ObbeZoBlue700", "ObbeZoWhite").DisplayValue : new ThemeValue<string>("ObbeZoRed600", "ObbeZoRed300").DisplayValue;

    /// <summary>
    /// The Error state shows the failure text at 14; every other state uses 17.
    /// </summary>
    public double FontSize => AccountDetailsLayoutState == LayoutState.Error
        ? FontSmall
        : FontMedium;

    public void Initialize()
    {
        AppEnvironment = _configuration.ApiOptions.EnvironmentName;
        AppVersion = $"{AppResources.Version} {_versionTrackingService.CurrentVersion}";

        // Each call adds the handler again. Calling Initialize twice without OnDisappearing in
        // between makes CompleteSignOut run twice for one event.
        _authenticationService.UserSignedOut += OnAuthenticationService_UserSignedOut;
    }

    public void OnDisappearing()
    {
        _authenticationService.UserSignedOut -= OnAuthenticationService_UserSignedOut;
    }

    private async void RetrieveAccountDetailsAsync()
    {
        // The Loading state and a single-space Email replace any earlier value while the request
        // is in flight.
        AccountDetailsLayoutState = LayoutState.Loading;
        Email = " ";

        try
        {
            // Because of ConfigureAwait(false), the property sets that follow may run off the UI
            // thread.
            var response = await _passengerAccounts.GetPassengerAccountAsync().ConfigureAwait(false);
            Email = response.Email;
            AccountDetailsLayoutState = LayoutState.None;
        }
        catch (Exception e)
        {
            // On any failure the error is tracked and the state switches to Error. This turns the
            // text red and small, and the failure message takes the place of the email.
            Crashes.TrackError(e);
            AccountDetailsLayoutState = LayoutState.Error;
            Email = AppResources.EmailAddressRetrievalFailed;
        }
    }

    public async Task SignOutAsync()
    {
        // A call made while another sign-out is in progress returns at once without doing
        // anything.
        if (BusyWithSignOut)
        {
            return;
        }
        BusyWithSignOut = true;
        // Both outcome flags are cleared first, so a retry does not show the result of the
        // previous attempt.
        SignOutSuccessful = false;
        ShowTechnicalError = false;
        
        try
        {
            // Deregistration comes first. If it throws, the authentication sign-out is skipped and
            // the catch block reports a technical error.
            await _notifications.DeregisterDeviceAsync().ConfigureAwait(false);
            await _authenticationService.SignOutAsync(false).ConfigureAwait(false);
            SignOutSuccessful = true;
        }
        catch (Exception e)
        {
            Crashes.TrackError(e);
            SignOutSuccessful = false;
            ShowTechnicalError = true;
        }
        finally
        {
            // The busy flag is cleared in finally, so the page can try again after either a
            // success or a failure.
            BusyWithSignOut = false;
        }
    }

    private void OnAuthenticationService_UserSignedOut(object? sender, UserSignedOutEventArgs e)
    {
        // CompleteSignOut runs only when the event does not ask to stay on the page.
        if (!e.StayOnPage)
        {
            CompleteSignOut.Execute(null);
        }
    }
}
