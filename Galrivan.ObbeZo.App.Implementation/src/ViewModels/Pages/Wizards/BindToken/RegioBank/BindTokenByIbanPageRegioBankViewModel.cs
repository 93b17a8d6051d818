/*
 * Runs the wizard page where the user links an account by IBAN plus a card sequence number (CSN).
 * StartPaymentCommand checks both fields and shows a confirmation dialog. It then asks the
 * transactions API for a validation URL and opens it in the browser, with IsLoading raised during
 * that request. Failures are reported and mapped to inherited error state, or passed to the
 * externally assigned CardAlreadyKnownInSystemCommand. Initialize clears the inputs before
 * navigation, and InitializeAsync sets the bind token flow to ConnectIban.
 */
using System.Globalization;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.RegioBank;

public class BindTokenByIbanPageRegioBankViewModel : AddCardBasePageViewModel
{
    /// <summary>
    /// Inclusive range that ValidateCsn enforces: 1 to 9999, so 0 and 10000 are rejected.
    /// </summary>
    private const int CsnMinValue = 1;
    private const int CsnMaxValue = 9999;

    public ICommand StartPaymentCommand { get; private set; }
    public IbanEntryViewModel IbanEntryViewModel { get; set; }
    /// <summary>
    /// Set by the code that builds the page. The CardAlreadyKnownInSystem case executes it, so it
    /// has to be assigned before StartPayment can reach that case.
    /// </summary>
    public ICommand CardAlreadyKnownInSystemCommand { get; set; } = null!;

    private string _csn;
    /// <summary>
    /// Re-validation runs only while an error is showing. Fixing the input clears the error at
    /// once, but a first entry gets no error until StartPayment validates it.
    /// </summary>
    public string Csn
    {
        get => _csn;
        set
        {
            _ = SetProperty(ref _csn, value);
            if (InvalidCsn)
                _ = ValidateCsn();
        }
    }

    private bool _invalidCsn;
    /// <summary>
    /// Result of the most recent ValidateCsn call, inverted. It also switches on live re-validation
    /// in the Csn setter.
    /// </summary>
    public bool InvalidCsn
    {
        get => _invalidCsn;
        set => SetProperty(ref _invalidCsn, value);
    }

    private bool _isLoading;
    /// <summary>
    /// True only while the request and browser launch are running, not during the confirmation
    /// dialog.
    /// </summary>
    public bool IsLoading
    {
        get => _isLoading;
        set => SetProperty(ref _isLoading, value);
    }

    private readonly ITransactions _transactions;
    private readonly IBrowserActionService _browserActionService;
    private readonly IBindTokenContextService _bindTokenContextService;
    private readonly IDialog _dialog;
    private readonly IOptions<BindTokenOptions> _bindTokenOptions;

    public BindTokenByIbanPageRegioBankViewModel(
        IAnalyticsService analyticsService,
        ITransactions transactions,
        IBrowserActionService browserActionService,
        ITransitAccounts transitAccounts,
        IOptions<BindTokenOptions> bindTokenOptions,
        IDialog dialog,
        IBindTokenContextService bindTokenContextService)
        : base(analyticsService, transitAccounts, bindTokenOptions)
    {
        // AsyncRelayCommand disables itself by default while a run is pending, which blocks
        // overlapping payment starts from repeated taps.
        StartPaymentCommand = new AsyncRelayCommand(async () => await StartPayment());
        _transactions = transactions;
        _browserActionService = browserActionService;
        _bindTokenContextService = bindTokenContextService;
        _dialog = dialog;
        _bindTokenOptions = bindTokenOptions;

        // Owns the IBAN text, its validation and its field-level error message, which the
        // UnsupportedIban case sets.
        IbanEntryViewModel = new IbanEntryViewModel();
    }

    /// <summary>
    /// Resets saved user inputs in the ViewModel
    /// Note: use only before navigation to the page to prevent all bindings
    /// </summary>
    public void Initialize()
    {
        IsLoading = false;
        ErrorMessage = null;
        Csn = string.Empty;
        // Order matters here. When InvalidCsn was true, resetting Csn re-validates the empty value
        // and sets it true again, so this reset has to come last.
        InvalidCsn = false;
    }

    public override async Task InitializeAsync(CancellationToken token)
    {
        // Called on each initialization of the page, replacing whichever flow the context service
        // held.
        await _bindTokenContextService.SetBindTokenFlow(BindTokenFlow.ConnectIban);
    }

    private async Task StartPayment()
    {
        ErrorMessage = null;
        // Both checks run before the early return, so the user sees IBAN and CSN errors at the
        // same time.
        var ibanValidationResult = IbanEntryViewModel.Validate();
        var csnValidationResult = ValidateCsn();
        if (ibanValidationResult == false || !csnValidationResult) return;

        var title = AppResources.Wizard_BindToken_BindTokenByIbanPage_RegioBank_Popup_Title;
        var description = AppResources.Wizard_BindToken_BindTokenByIbanPage_RegioBank_Popup_Description;

        var proceed = await _dialog.ShowDialogAsync(title, description, AppResources.Wizard_BindToken_BindTokenByIbanPage_RegioBank_PayWithSameAccount_Continue, AppResources.Cancel);

        // Anything but a true dialog result ends here without a request and without changing
        // loading state.
        if (!proceed) return;

        IsLoading = true;
        try
        {
            // The URL from the API is opened by the browser service. An exception from either call
            // is handled by the catch below.
            var url = await _transactions.StartNewIbanValidationTransactionAsync(IbanEntryViewModel.IbanWithPrefix,
                int.Parse(Csn, CultureInfo.CurrentUICulture)).ConfigureAwait(false);
            await _browserActionService.StartActionInBrowser(url).ConfigureAwait(false);
        }
        catch (Exception exception)
        {
            // Each caught exception goes to App Center, including expected 400 validation
            // failures.
            Crashes.TrackError(exception);
            // Handle and show error.
            SetErrorMessageAfterExceptionInRequest(exception);
        }
        finally
        {
            // Clears loading after both success and a handled failure.
            IsLoading = false;
        }
    }

    private void SetErrorMessageAfterExceptionInRequest(Exception exception)
    {
        InfoMessage = null;

        // Only a 400 with ValidationProblemDetails is mapped by its Detail code. Every other
        // exception shows the generic technical error.
        if (exception is ApiException<ValidationProblemDetails> { StatusCode: 400 } validationException)
        {
            // Stores the raw Detail code in the inherited ErrorType. A missing body leaves it
            // null, which lands in the default case.
            ErrorType = validationException.Result?.Detail;
            switch (ErrorType)
            {
                case "MaxLinkedCardCountReached":
                    // Inserts the inherited MaxLinkedCardsCount into the message. This is the only
                    // case that hides the request button.
                    ErrorMessage = string.Format(CultureInfo.CurrentCulture, AppResources.AddCard_MaxLinkedCardCountReachedErrorMessage, MaxLinkedCardsCount);
                    ShowRequestButton = false;
                    break;
                case "CardAlreadyAdded":
                    ErrorMessage = AppResources.AddCard_CardAlreadyAddedErrorMessage;
                    ShowRequestButton = true;
                    break;
                case "UnsupportedIban":
                    // The message goes to the IBAN field rather than the page-level ErrorMessage.
                    IbanEntryViewModel.ErrorMessage = AppResources.Wizard_BindToken_BindTokenByIbanPage_UnsupportedIbanError;
                    ShowRequestButton = true;
                    break;
                case "CardAlreadyKnownInSystem":
                    // ErrorMessage stays null from the reset in StartPayment, and
                    // ShowRequestButton keeps its previous value.
                    CardAlreadyKnownInSystemCommand.Execute(null);
                    break;
                default:
                    ErrorMessage = AppResources.TechnicalError;
                    ShowRequestButton = true;
                    break;
            }
        }
        else
        {
            ErrorMessage = AppResources.TechnicalError;
            ShowRequestButton = true;
        }
    }

    private bool ValidateCsn()
    {
        // Invariant-culture parse followed by an inclusive range check. For example, "7" and
        // "9999" pass, while "", "x", "0" and "10000" fail and set InvalidCsn.
        var csnIsValid =
           int.TryParse(Csn, CultureInfo.InvariantCulture, out var csnNumber)
           && csnNumber >= CsnMinValue
           && csnNumber <= CsnMaxValue;

        InvalidCsn = !csnIsValid;
        return csnIsValid;
    }

    /// <summary>
    /// Rebuilt from options on each read, with no change notification.
    /// </summary>
    public string AllowedBanks => GetAllowedBanksString();

    private string GetAllowedBanksString()
    {
        var banksList = _bindTokenOptions.Value.IbanBindingAllowedBankIdentifiersList;
        // Comma-joins every identifier except the last, then adds the localized And word and the
        // last one. For example, [A, B] gives "A and B" and [A] gives "A". An empty list yields an
        // empty string, because Take(-1) is empty and LastOrDefault returns null.
        return string.Join(", ", banksList.Take(banksList.Count - 1))
            + (banksList.Count <= 1 ? "" : $" {AppResources.And} ") + banksList.LastOrDefault();
    }
}
