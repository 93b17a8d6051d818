/*
 * Requests a Google Wallet OV-pas for the order held in the shared wallet view model. It retries
 * the call until a response carries a non-blank Opc, hands that Opc to the wallet button view
 * model, then runs the next-page command. Loading is tracked by two flags: _isLoading while the
 * request runs and _isFinished after success. IsLoading therefore stays true once the request has
 * succeeded. Failures are tracked and turned into messages by the base class.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;

public class GoogleOvPasRequestPageViewModel : AddCardBasePageViewModel
{
    public ICommand NavigateToNextPageCommand { get; set; }
    public ICommand TryAgainCommand { get; set; }
    public TokenSummaryWithXtat PaymentCard { get; set; }

    /// <summary>
    /// The base class keeps its own private reference to the same service, so this class stores the
    /// instance again.
    /// </summary>
    private readonly ITransitAccounts _transitAccounts;
    private readonly IPushNotificationPermissionReaderService _pushNotificationPermissionReaderService;
    private readonly OvPasWalletViewModel _walletViewModel;
    private readonly GoogleWalletButtonViewModel _walletButtonViewModel;
    private bool _isLoading;
    private bool _isFinished;

    public GoogleOvPasRequestPageViewModel(IAnalyticsService analyticsService, ITransitAccounts transitAccounts, 
        IPushNotificationPermissionReaderService pushNotificationPermissionReaderService,
        IOptions<BindTokenOptions> bindTokenOptions,
        OvPasWalletViewModel walletViewModel,
        GoogleWalletButtonViewModel walletButtonViewModel
        ) : base(analyticsService, transitAccounts, bindTokenOptions)
    {
        _transitAccounts = transitAccounts;
        _pushNotificationPermissionReaderService = pushNotificationPermissionReaderService;
        _walletViewModel = walletViewModel;
        _walletButtonViewModel = walletButtonViewModel;

    }

    /// <summary>
    /// Stays true after success because _isFinished is set, keeping the view in its loading state
    /// while navigation happens.
    /// </summary>
    public bool IsLoading => _isLoading || _isFinished;

    /// <summary>
    /// Uses the same condition as ShowErrorMessage, so any error message counts as a technical
    /// error here.
    /// </summary>
    public bool ShowTechnicalError => !string.IsNullOrEmpty(ErrorMessage);

    /// <summary>
    /// Removes every "..." from the title and joins the four texts with line breaks into one
    /// summary for screen readers.
    /// </summary>
    public static string AccessibilitySummary =>
        AppResources.Wizard_BindToken_GoogleOvPasRequestPage_Title.Replace("...", string.Empty, StringComparison.InvariantCulture) + "\n" +
        AppResources.Wizard_BindToken_GoogleOvPasRequestPage_SubTitle + "\n" +
        AppResources.Wizard_BindToken_GoogleOvPasRequestPage_WatchOutHeader + "\n" +
        AppResources.Wizard_BindToken_GoogleOvPasRequestPage_WatchOutDetails;
        
    public async Task RequestOvCardAsync()
    {
        try
        {
            // Resetting both flags lets a retry after a failure start from a clean loading state.
            _isFinished = false;
            _isLoading = true;
            OnPropertyChanged(nameof(IsLoading));
            ErrorMessage = null;
            var request = new GoogleOvPasRequest
            {
                OrderId = _walletViewModel.OrderId,
                IsTestToken = _walletViewModel.IsTestMode
            };

            Func<Task<GoogleOvPasResponse>> task = async () => await _transitAccounts.RequestGoogleOvPasAsync(request);
            // Passed to RetryApiCallAsync so that a response with a blank Opc is treated as not
            // yet usable.
            Func<GoogleOvPasResponse, bool> predicate = (response) => !string.IsNullOrWhiteSpace(response.Opc);
            // Awaiting on the captured context keeps the code after it on the UI thread, including
            // the property notifications and navigation.
            var result = await ApiHelper.RetryApiCallAsync(task, predicate);
            _isFinished = true;
            _isLoading = false;
            OnPropertyChanged(nameof(IsLoading));
            // The button must receive the Opc before navigating, so the next page finds it already
            // set.
            _walletButtonViewModel.Initialize(result.Opc);
            NavigateToNextPageCommand?.Execute(null);
        }
        catch (Exception exception)
        {
            // _isFinished is normally still false here, so IsLoading turns false. If the failure
            // occurs after it was set, IsLoading stays true.
            _isLoading = false;
            OnPropertyChanged(nameof(IsLoading));
            Crashes.TrackError(exception);
            SetErrorMessageAfterExceptionInRequest(exception);
        }
    }

    public async Task<bool> NotificationPushPermissionEnabled()
    {
        // ConfigureAwait(false) lets the continuation leave the UI thread, which is fine because
        // only the value is returned.
        return await _pushNotificationPermissionReaderService.RetrievePermissionEnabledAsync().ConfigureAwait(false);
    }
}
