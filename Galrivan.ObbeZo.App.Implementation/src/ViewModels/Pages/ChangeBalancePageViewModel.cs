/*
 * Drives a page that either recharges or withdraws the balance of the selected payment card,
 * depending on Mode. Setting Mode builds a ChangeBalanceViewModel whose amount bounds come from
 * the options and the card balance. PageLoaded then checks whether the change is possible at all.
 * For withdrawal that means a minimum balance and no open trips via the tokens client; for
 * recharge it means the balance is below the maximum. The outcome is written into ErrorMessage,
 * CanContinueOnError and NoRechargeAllowed. The computed texts and visibility flags read these
 * fields and are re-raised through the NotifyPropertyChangedFor attributes. NextButtonClicked
 * turns the resulting state into close, announce or continue.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.Options;
using System.Globalization;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Model.DesignSystem;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

public partial class ChangeBalancePageViewModel : ObservableObject
{
    private readonly IAnalyticsService _analyticsService;
    private readonly IOptions<OvPasOptions> _ovPasOptions;
    private readonly PaymentCardWithMessageViewModel _paymentCard;
    private readonly IPreferencesService _preferencesService;
    private readonly ITokensClient _tokensClient;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ChangeBalanceVisible))]
    private bool _isLoading;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ChangeBalanceVisible))]
    [NotifyPropertyChangedFor(nameof(NextButtonText))]
    private bool _noRechargeAllowed;

    /// <summary>
    /// Set from the amount entry's validation state and from OnErrorMessageChanged; it also decides
    /// whether the withdraw disclaimer shows.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(WaitMessage))]
    [NotifyPropertyChangedFor(nameof(MessageType))]
    private bool _nextButtonVisible;

    /// <summary>
    /// Must be set to a non-null value before the page is used, because OnModeChanged reads
    /// newValue.Value and the other members read ChangeBalanceViewModel.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(WaitMessage))]
    [NotifyPropertyChangedFor(nameof(HeaderText))]
    [NotifyPropertyChangedFor(nameof(IntroductionText))]
    [NotifyPropertyChangedFor(nameof(MessageType))]
    private ChangeBalanceMode? _mode;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(NextButtonText))]
    [NotifyPropertyChangedFor(nameof(ChangeBalanceVisible))]
    private string _errorMessage;

    /// <summary>
    /// Set only for technical errors, so the amount entry stays visible and Next proceeds despite
    /// ErrorMessage being set.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(NextButtonText))]
    [NotifyPropertyChangedFor(nameof(ChangeBalanceVisible))]
    private bool _canContinueOnError;

    public ChangeBalancePageViewModel(
        IAnalyticsService analyticsService,
        IOptions<OvPasOptions> ovPasOptions,
        PaymentCardWithMessageViewModel paymentCard,
        IPreferencesService preferencesService,
        ITokensClient tokensClient)
    {
        _analyticsService = analyticsService;
        _ovPasOptions = ovPasOptions;
        _paymentCard = paymentCard;
        _preferencesService = preferencesService;
        _tokensClient = tokensClient;
    }

    public string PageTitle { get; set; }

    /// <summary>
    /// Loading, or continuing past an error, keeps the entry visible. Otherwise any error or a
    /// blocked recharge hides it. For example, with the expected check-in error and no
    /// continuation, this is false.
    /// </summary>
    public bool ChangeBalanceVisible => IsLoading || (string.IsNullOrEmpty(ErrorMessage) && !NoRechargeAllowed) || CanContinueOnError;

    /// <summary>
    /// Shown only while withdrawing with a valid amount and no error; an empty string switches
    /// MessageType to None.
    /// </summary>
    public string WaitMessage => Mode == ChangeBalanceMode.Withdraw && NextButtonVisible && string.IsNullOrEmpty(ErrorMessage)
        ? AppResources.WithdrawBalancePage_Disclaimer
        : "";

    public FooterMessage MessageType => string.IsNullOrEmpty(WaitMessage) ? FooterMessage.None : FooterMessage.WaitMessage;

    public string HeaderText => string.Format(CultureInfo.CurrentCulture,
        Mode == ChangeBalanceMode.Recharge ? AppResources.RechargeBalancePage_Header : AppResources.WithdrawBalancePage_Header,
        ChangeBalanceViewModel?.CurrentBalance.Format(CentFormat.IncludeCentsOnNonZeroFractional));

    private Money CurrentBalance => _paymentCard.SelectedPaymentCard.GetBalance();

    private Money MaximumBalanceAmount => Money.FromCents(_ovPasOptions.Value.MaxBalanceAmountInCents);

    private Money MinimumRechargeAmount => Money.FromCents(_ovPasOptions.Value.MinTopUpBalanceAmountInCents);

    private Money MaximumRechargeAmount => Money.FromCents(_ovPasOptions.Value.MaxTopUpBalanceAmountInCents);

    private Money MinimumWithdrawAmount => Money.FromCents(_ovPasOptions.Value.MinimumBalanceWithdrawalAmountInCents);

    private Money MinimalAmount => Mode == ChangeBalanceMode.Recharge
        ? MinimumRechargeAmount
        : MinimumWithdrawAmount;

    /// <summary>
    /// When withdrawing, the upper bound is the card's current balance, so no more than the card
    /// holds can be requested.
    /// </summary>
    private Money MaximalAmount => Mode == ChangeBalanceMode.Recharge
        ? MaximumRechargeAmount
        : CurrentBalance;

    public string IntroductionText
    {
        get
        {
            if (Mode == ChangeBalanceMode.Recharge)
            {
                Money? balance = ChangeBalanceViewModel?.CurrentBalance;
                // The balance comes from ChangeBalanceViewModel rather than the card. For example,
                // 15 euro fails the first test and passes the second, giving the under-20-euro
                // text. A balance at or above the configured maximum reaches the last branch.
                return balance <= Money.Zero
                    ? AppResources.RechargeBalancePage_BalanceZeroOrLess
                    : balance < Money.TwentyEuro
                        ? AppResources.RechargeBalancePage_BalanceLessThan20Euro
                        : balance < MaximumBalanceAmount
                            ? AppResources.RechargeBalancePage_BalanceLessThanMaximum
                            : AppResources.RechargeBalancePage_BalanceMaximumReached;
            }
            return CurrentBalance < Money.Zero
                ? AppResources.WithdrawBalancePage_Introduction_BalanceTooLow
                : AppResources.WithdrawBalancePage_Introduction_Default;
        }
    }

    /// <summary>
    /// Arms are tried in order. A blocked recharge shows the finish text before the pay-amount
    /// text. Any mode other than Recharge, including null, falls through to the error or Next arms.
    /// An error without continuation shows Back.
    /// </summary>
    public string NextButtonText => Mode switch
    {
        ChangeBalanceMode.Recharge when NoRechargeAllowed => AppResources.RechargeBalancePage_FinishButtonText,
        ChangeBalanceMode.Recharge => string.Format(CultureInfo.CurrentCulture,
            AppResources.RechargeBalancePage_PayButtonAmountText, ChangeBalanceViewModel?.SelectedAmount.Format(CentFormat.IncludeCentsOnNonZeroFractional)),
        _ when !string.IsNullOrEmpty(ErrorMessage) && !CanContinueOnError => AppResources.ChangeBalancePage_Back,
        _ => AppResources.ChangeBalancePage_Next
    };

    public IRelayCommand OpenBalanceInformationCommand { get; set; }
    public IRelayCommand NextCommand { get; set; }
    public IRelayCommand? CloseCommand { get; set; }
    public ChangeBalanceViewModel ChangeBalanceViewModel { get; private set; }

    partial void OnModeChanged(ChangeBalanceMode? oldValue, ChangeBalanceMode? newValue)
    {
        // PageLoaded later overwrites this title for the withdraw case.
        PageTitle = Mode == ChangeBalanceMode.Recharge
            ? AppResources.RechargeBalancePage_Title
            : AppResources.Wizard_WithdrawBalance_StartPage_Title;

        // A new ChangeBalanceViewModel replaces the previous one on each mode change. Its bounds
        // are captured from the current options and balance at this moment.
        ChangeBalanceViewModel = new ChangeBalanceViewModel(MinimalAmount, MaximalAmount, MaximumBalanceAmount, CurrentBalance, newValue.Value)
        {
            AmountChangedCommand = new Command(() =>
            {
                // The button is hidden while the entered amount is invalid. In recharge mode the
                // pay text embeds SelectedAmount, so it is re-raised on every change.
                NextButtonVisible = !ChangeBalanceViewModel.CurrencyEntryViewModel.HasErrorMessage;

                if (Mode == ChangeBalanceMode.Recharge)
                    OnPropertyChanged(nameof(NextButtonText));
            })
        };
    }

    partial void OnErrorMessageChanged(string oldValue, string newValue)
    {
        // Any error forces the button visible so the user can go back or continue. Clearing the
        // error restores visibility from the entry's validation.
        if (!string.IsNullOrEmpty(newValue))
        {
            NextButtonVisible = true;
        }
        else
        {
            NextButtonVisible = !ChangeBalanceViewModel.CurrencyEntryViewModel.HasErrorMessage;
        }
    }

    [RelayCommand]
    private void NextButtonClicked()
    {
        // A withdraw with a hidden entry has a blocking error, and a blocked recharge has nothing
        // to pay. In both cases Next acts as close instead of validating.
        if ((Mode == ChangeBalanceMode.Withdraw && !ChangeBalanceVisible) || (Mode == ChangeBalanceMode.Recharge && NoRechargeAllowed))
        {
            CloseCommand?.Execute(null);
            return;
        }

        // An invalid amount is announced to the screen reader and NextCommand is not run.
        if (!ChangeBalanceViewModel.CurrencyEntryViewModel.Validate(ChangeBalanceViewModel.SelectedAmount))
        {
            ObbeZoSemanticScreenReader.AnnounceWithDelay(ChangeBalanceViewModel.CurrencyEntryViewModel.ErrorMessage);
            return;
        }

        NextCommand?.Execute(null);
    }

    [RelayCommand]
    private void LogButtonPressed()
    {
        // The logged label is whatever NextButtonText currently is, so the same button logs as
        // Back, Next, finish or pay depending on state.
        _analyticsService.LogButtonPressed(NextButtonText);
    }

    [RelayCommand]
    private async Task PageLoaded()
    {
        if (Mode == ChangeBalanceMode.Withdraw)
        {
            PageTitle = AppResources.WithdrawBalancePage_Title;

            // Below the minimum, the trip check is skipped entirely and IsLoading is never set.
            // The error then hides the entry and makes Next close the page.
            if (CurrentBalance < MinimumWithdrawAmount)
            {
                ErrorMessage = string.Format(CultureInfo.CurrentCulture, AppResources.WithdrawBalancePage_Errors_MinBalance,
                    MinimumWithdrawAmount.Format(CentFormat.IncludeCentsOnNonZeroFractional));

                return;
            }
            // Check whether the XBOT has any open trips
            IsLoading = true;
            try
            {
                await _tokensClient.CheckNoOpenTripsForXbotAsync(_paymentCard.SelectedPaymentCard.Xbot);
            }
            catch (ApiException<ValidationProblemDetails> ex) when (ex.StatusCode == 400)
            {
                // A 400 is told apart by the validation title. The two expected check-in/check-out
                // titles give a blocking error without CanContinueOnError. Any other title is
                // treated as a technical error the user may continue past.
                string error = ex.Result.Title;
                bool ckiCkoExpected = "Trips with expected check-in" == error || "Trips with expected check-out" == error;
                if (ckiCkoExpected)
                {
                    ErrorMessage = AppResources.WithdrawBalancePage_Errors_CkiCkoExpected;
                    ObbeZoSemanticScreenReader.AnnounceWithDelay(ErrorMessage);
                }
                else
                {
                    ErrorMessage = AppResources.TechnicalError;
                    CanContinueOnError = true;
                }
            }
            catch (Exception ex)
            {
                // Failures other than a 400 validation response are reported to crash tracking.
                // The user may still continue.
                ErrorMessage = AppResources.TechnicalError;
                CanContinueOnError = true;
                Crashes.TrackError(ex);
            }

            // Reached after success and after either catch, so the loading state ends in all these
            // paths.
            IsLoading = false;
        }
        else
        {
            PageTitle = AppResources.RechargeBalancePage_Title;

            // At or above the maximum balance, recharge is blocked. The Next button is forced
            // visible so it can show the finish text and close the page.
            if (CurrentBalance >= MaximumBalanceAmount)
            {
                NoRechargeAllowed = true;
                NextButtonVisible = true;
            }
        }
    }

    [RelayCommand]
    private void SavePaymentSessionForLaterChecks()
    {
        // Reads the balance straight from the card rather than from ChangeBalanceViewModel and
        // stores it in preferences as PreviousBalance.
        _preferencesService.PreviousBalance = _paymentCard.SelectedPaymentCard.GetBalance();
    }
}
