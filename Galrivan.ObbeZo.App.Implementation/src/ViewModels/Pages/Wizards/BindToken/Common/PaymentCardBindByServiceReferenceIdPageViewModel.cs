/*
 * Drives the step where a traveller links a payment card by entering a service reference id and
 * the amount charged. User input goes through the ServiceReferenceId setter and a
 * CurrencyEntryViewModel. BindPaymentCardAsync validates both, calls the passenger accounts API
 * and turns each outcome into page state. Possible outcomes are success, navigation to a failure
 * page, a "combination not found" message whose hint grows after repeated misses, or a generic
 * error. NavigatedToPage must run on each visit to reset that state, and SetPaymentCard may only
 * follow a successful bind.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Exceptions;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common;

public partial class PaymentCardBindByServiceReferenceIdPageViewModel : AddCardBasePageViewModel
{
    /// <summary>
    /// After this many "combination not found" answers, the message switches to the extended hint
    /// and the reference id info is highlighted.
    /// </summary>
    private const int MaxIncorrectAttempts = 3;
    private const int ReferenceNumberLength = 14;
    /// <summary>
    /// Input of 18 characters that starts with this 4-letter prefix is cut down to its last 14
    /// characters, the reference number itself.
    /// </summary>
    private const int NlovPrefixLength = 4;
    /// <summary>
    /// Passed to the currency entry as its maximum input length.
    /// </summary>
    private const int MaxLength = 9;

    /// <summary>
    /// The smallest amount the currency entry accepts, one cent.
    /// </summary>
    private static readonly decimal MinimalAmount = 0.01m;

    private readonly IPassengerAccounts _passengerAccounts;
    private readonly IBindTokenContextService _bindTokenContextService;

    /// <summary>
    /// Counts "combination not found" replies since the last NavigatedToPage. Nothing else resets
    /// it, so repeated tries on one visit escalate the hint.
    /// </summary>
    private int _wrongCombinationCount;
    private PassengerAccountsResponseData? _addedTokenResponse;
    private bool _busyWithBindingPaymentCard;
    private bool _bindingPaymentCardSuccessful;
    private bool _highlightSrfidInfo;
    private bool _showCombinationNotFoundError;
    private string? _showCombinationNotFoundErrorText;
    private string? _serviceReferenceId;
    private bool _invalidServiceReferenceId;
    private bool _invalidAmountInCents;

    public ICommand? NavigateToFailedPageCommand { get; set; }

    public ICommand? NextCommand { get; set; }

    public CurrencyEntryViewModel CurrencyEntryViewModel { get; set; }

    public static string SrfidInfo => AppResources.Wizard_BindToken_PaymentCardBindByServiceReferenceIdPage_SrfidInfo;

    public static string ServiceReferenceIdInvalid =>
        AppResources.Wizard_BindToken_PaymentCardBindByServiceReferenceIdPage_ServiceReferenceIdInvalid;

    public static string ServiceReferenceIdPrefix =>
        AppResources.Wizard_BindToken_PaymentCardBindByServiceReferenceIdPage_ServiceReferenceIdPrefix;

    public static string ServiceReferenceIdPlaceholder =>
        AppResources.Wizard_BindToken_PaymentCardBindByServiceReferenceIdPage_ServiceReferenceIdPlaceholder;

    public static string AmountPlaceholder =>
        AppResources.Wizard_BindToken_PaymentCardBindByServiceReferenceIdPage_AmountPlaceholder;

    public static string LabelAmountWrittenOff =>
        AppResources.Wizard_BindToken_PaymentCardBindByServiceReferenceIdPage_AmountWrittenOff;

    public static string AmountInvalid =>
        AppResources.Wizard_BindToken_PaymentCardBindByServiceReferenceIdPage_AmountInvalid;

    public bool BusyWithBindingPaymentCard
    {
        get => _busyWithBindingPaymentCard;
        set => SetProperty(ref _busyWithBindingPaymentCard, value);
    }

    public bool BindingPaymentCardSuccessful
    {
        get => _bindingPaymentCardSuccessful;
        private set => SetProperty(ref _bindingPaymentCardSuccessful, value);
    }

    public PassengerAccountsResponseData? AddedTokenResponse
    {
        get => _addedTokenResponse;
        private set => SetProperty(ref _addedTokenResponse, value);
    }

    public bool HighlightSrfidInfo
    {
        get => _highlightSrfidInfo;
        set => SetProperty(ref _highlightSrfidInfo, value);
    }

    public bool ShowCombinationNotFoundError
    {
        get => _showCombinationNotFoundError;
        set => SetProperty(ref _showCombinationNotFoundError, value);
    }

    public string? ShowCombinationNotFoundErrorText
    {
        get => _showCombinationNotFoundErrorText;
        set => SetProperty(ref _showCombinationNotFoundErrorText, value);
    }

    public string? ServiceReferenceId
    {
        get => _serviceReferenceId;
        set
        {
            // Netherland still provides NLOV numbers. If the input contains an NLOV reference number,
            // only keep the reference number.
            var val = value;
            // Whitespace is trimmed only from input longer than 14 characters. For example, 14
            // characters plus one trailing space becomes the bare 14-character reference.
            if (val.Length > ReferenceNumberLength)
            {
                var trimmedVal = val.Trim();
                if (string.Compare(trimmedVal, val, StringComparison.Ordinal) != 0)
                {
                    val = trimmedVal;
                }
            }

            // The prefix check ignores case. An 18-character input starting with "nlov" or "NLOV"
            // keeps only characters 5 to 18.
            if (val.Length == 18 &&
                val.ToUpper(CultureInfo.InvariantCulture).Substring(0, NlovPrefixLength) == "NLOV")
            {
                val = val.Substring(val.Length - ReferenceNumberLength);
            }

            // The stored value may differ from what the user typed. A binding that reads back the
            // property therefore sees the cleaned reference.
            SetProperty(ref _serviceReferenceId, val);
        }
    }

    public bool InvalidServiceReferenceId
    {
        get => _invalidServiceReferenceId;
        set => SetProperty(ref _invalidServiceReferenceId, value);
    }

    public bool InvalidAmountInCents
    {
        get => _invalidAmountInCents;
        set => SetProperty(ref _invalidAmountInCents, value);
    }

    public static string NextButtonAccessibilityLabel =>
        string.Format(CultureInfo.CurrentCulture, AppResources.Accessibility_Button_With_Extra_Text,
            AppResources.Wizard_BindToken_PaymentCardBindByServiceReferenceIdPage_Next,
            AppResources.PaymentPage_Disclaimer);

    /// <summary>
    /// Builds the amount field's screen-reader label from the amount formatted with cents plus the
    /// current error text, or an empty string when there is no error. It must run again whenever
    /// the amount or its error changes.
    /// </summary>
    private void UpdateInputAccessibilityLabel()
    {
        var errorMessage = CurrencyEntryViewModel.HasErrorMessage ? CurrencyEntryViewModel.ErrorMessage : "";
        FormattedMoney formattedMoney = CurrencyEntryViewModel.Amount.Format(CentFormat.IncludeCents);
        CurrencyEntryViewModel.AccessibilityLabel =
            string.Format(
                CultureInfo.CurrentCulture,
                AppResources.Wizard_BindToken_PaymentCardBindByServiceReferenceIdPage_AccessibilityLabel,
                formattedMoney,
                errorMessage);
    }

    public PaymentCardBindByServiceReferenceIdPageViewModel(
        IAnalyticsService analyticsService,
        IPassengerAccounts passengerAccounts,
        ITransitAccounts transitAccounts,
        IOptions<BindTokenOptions> bindTokenOptions,
        IBindTokenContextService bindTokenContextService)
        : base(analyticsService, transitAccounts, bindTokenOptions)
    {
        _passengerAccounts = passengerAccounts ?? throw new ArgumentNullException(nameof(passengerAccounts));
        // The amount entry accepts at least 0.01 and validates only on invalid input. Each
        // StateChanged rebuilds the accessibility label so it tracks the entered amount.
        CurrencyEntryViewModel = new CurrencyEntryViewModel
        {
            MinValue = MinimalAmount,
            MaxLength = MaxLength,
            Label = LabelAmountWrittenOff,
            TooSmallMessage = AmountInvalid,
            InvalidInputMessage = AmountInvalid,
            ValidateWhen = ValidationMoments.InvalidInput,
            StateChanged =
                new CommunityToolkit.Mvvm.Input.RelayCommand<Money>(_ => { UpdateInputAccessibilityLabel(); })
        };
        _passengerAccounts = passengerAccounts;
        _bindTokenContextService = bindTokenContextService;

        // Sets the label once at start, before any StateChanged has fired.
        UpdateInputAccessibilityLabel();
        // Lets ValidateProperties re-check the reference id on later edits.
        PropertyChanged += ValidateProperties;
    }

    public override async Task InitializeAsync(CancellationToken token)
    {
        // Marks the shared bind-token context as the ConnectEmv flow when the page initialises.
        await SetBindTokenFlow();
    }

    /// <summary>
    /// Clears all results, errors, input and the attempt counter for a fresh visit.
    /// </summary>
    public void NavigatedToPage()
    {
        _wrongCombinationCount = 0;
        AddedTokenResponse = null;
        HighlightSrfidInfo = false;
        BusyWithBindingPaymentCard = false;
        BindingPaymentCardSuccessful = false;
        ShowCombinationNotFoundError = false;
        ErrorMessage = null;
        // This runs while InvalidServiceReferenceId may still be true, and then the handler
        // re-validates the empty string as invalid. The flag is therefore cleared only after this
        // line, so it ends up false.
        ServiceReferenceId = string.Empty;
        CurrencyEntryViewModel.Amount = Money.Zero;
        InvalidServiceReferenceId = false;
    }

    [SuppressMessage("Major Code Smell", "S2325:Methods and properties that don't access instance data should be static",
        Justification = "This method is used in the XAML")]
    public static void NavigatedBackFromHelpPage()
    {
    }

    public async Task BindPaymentCardAsync()
    {
        // Guards against a second tap starting another request while one is in flight.
        if (BusyWithBindingPaymentCard)
        {
            return;
        }

        // Clears the previous outcome so a new attempt starts with no stale message or success
        // flag.
        ShowCombinationNotFoundError = false;
        ErrorMessage = null;
        BindingPaymentCardSuccessful = false;
        // An invalid amount stops the attempt before any request. The label is refreshed so it
        // reads out the amount error.
        if (!CurrencyEntryViewModel.Validate(CurrencyEntryViewModel.Amount, false))
        {
            UpdateInputAccessibilityLabel();
            return;
        }

        // Set before the try, so the finally block always clears it once a request path has
        // started.
        BusyWithBindingPaymentCard = true;
        int amountInCents = (int)CurrencyEntryViewModel.Amount.AmountInCents;
        try
        {
            // An invalid reference id only sets InvalidServiceReferenceId and makes no call. From
            // then on, edits re-validate live.
            if (ValidateServiceReferenceId())
            {
                PassengerAccountsResponseData addedTokenResponse = await _passengerAccounts
                    .BindEmvPaymentCardAsync(ServiceReferenceId!.ToUpperInvariant(), amountInCents)
                    .ConfigureAwait(true);
                AddedTokenResponse = addedTokenResponse;
                BindingPaymentCardSuccessful = true;
            }
        }
        catch (PaymentNotFoundException e)
        {
            // A payment that exists but on a non-EMV medium does not count as a wrong try. The
            // user is sent to the failure page with the id and the amount in cents.
            if (e.ReasonIsMediumTypeIsNotEmv)
            {
                NavigateToFailedPageCommand?.Execute(new ServiceReferenceIdAndAmountInCentsEventArgs
                {
                    ServiceReferenceId = ServiceReferenceId,
                    AmountInCents = amountInCents
                });
            }
            else
            {
                _wrongCombinationCount++;
                ShowCombinationNotFoundError = true;
                // The base message includes the configured term in whole days from the exception.
                var text = string.Format(CultureInfo.CurrentUICulture,
                    AppResources
                        .Wizard_BindToken_PaymentCardBindByServiceReferenceIdPage_CombinationOfServiceReferenceIdAndAmountNotFound,
                    e.BindPaymentCardBySrfidTerm.Days);
                // With a limit of 3, misses 1 and 2 get the default hint. Miss 3 and every later
                // one get the extended hint and highlight the reference id info.
                if (_wrongCombinationCount < MaxIncorrectAttempts)
                {
                    ShowCombinationNotFoundErrorText = string.Format(CultureInfo.CurrentUICulture, "{0} {1}",
                        text,
                        AppResources
                            .Wizard_BindToken_PaymentCardBindByServiceReferenceIdPage_CombinationOfServiceReferenceIdAndAmountNotFoundDefaultHint);
                }
                else
                {
                    ShowCombinationNotFoundErrorText = string.Format(CultureInfo.CurrentUICulture, "{0} {1}",
                        text,
                        AppResources
                            .Wizard_BindToken_PaymentCardBindByServiceReferenceIdPage_CombinationOfServiceReferenceIdAndAmountNotFoundExtendedHint);
                    HighlightSrfidInfo = true;
                }
            }
        }
        catch (Exception e)
        {
            // Any other failure is reported to App Center and shown through the base class's error
            // message handling.
            Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
            SetErrorMessageAfterExceptionInRequest(e);
        }
        finally
        {
            // Always releases the busy guard and refreshes the amount label, whatever the outcome.
            BusyWithBindingPaymentCard = false;
            UpdateInputAccessibilityLabel();
        }
    }

    public async Task SetBindTokenFlow()
    {
        await _bindTokenContextService.SetBindTokenFlow(BindTokenFlow.ConnectEmv);
    }

    /// <summary>
    /// Reads the personalisation from the last successful bind. It needs AddedTokenResponse to be
    /// set, which only happens after BindPaymentCardAsync succeeds.
    /// </summary>
    public void SetPaymentCard(TokenSummaryWithXtat paymentCard)
    {
        _bindTokenContextService.SetPaymentCardAndDefaultTokenPersonalization(paymentCard,
            AddedTokenResponse!.DefaultTokenPersonalization);
    }

    private void ValidateProperties(object? sender, PropertyChangedEventArgs e)
    {
        // Re-checks the id on edits only once it has been flagged invalid. Errors can then clear
        // while typing but never appear before the first submit.
        if (InvalidServiceReferenceId && e.PropertyName == nameof(ServiceReferenceId))
        {
            ValidateServiceReferenceId();
        }
    }

    /// <summary>
    /// Accepts exactly 14 characters, each an A–Z or a–z letter or a digit.
    /// </summary>
    [GeneratedRegex("^[A-Za-z\\d]{14}$")]
    private static partial Regex ServiceReferenceIdRegex();

    private bool ValidateServiceReferenceId()
    {
        var isValidServiceReferenceId = ServiceReferenceIdRegex().IsMatch(ServiceReferenceId!);
        // Validation also updates the visible invalid flag as a side effect, not only the return
        // value.
        InvalidServiceReferenceId = !isValidServiceReferenceId;
        return isValidServiceReferenceId;
    }
}
