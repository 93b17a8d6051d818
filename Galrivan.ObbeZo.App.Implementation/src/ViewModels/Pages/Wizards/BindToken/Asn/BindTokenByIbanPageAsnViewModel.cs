/*
 * Drives the wizard step where the user links a card by entering an IBAN and a CSN. StartPayment
 * validates both inputs, asks for confirmation in a dialog, requests an IBAN validation
 * transaction and opens the returned URL in the browser. SetErrorMessageAfterExceptionInRequest
 * maps request failures to page messages, keyed on the detail code of a 400 response.
 * InitializeAsync records the ConnectIban flow in the context service, and Initialize resets
 * loading, error and input state for a fresh visit.
 */
using System.Globalization;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Asn;

/// <summary>
///     VieWmodel for 'The card you want to connect (wizard page 2)' page.
/// </summary>

public class BindTokenByIbanPageAsnViewModel : AddCardBasePageViewModel
{
    /// <summary>
    /// Raw text as entered. It is parsed to an int only after ValidateCsn has accepted it.
    /// </summary>
    private string? _csn;

    private bool _invalidCsn;

    private bool _isLoading;

    /// <summary>
    /// The bounds are inclusive: 1 and 9999 pass, while 0 and 10000 fail.
    /// </summary>
    private const int CsnMinValue = 1;

    private const int CsnMaxValue = 9999;

    private readonly ITransactions _transactions;

    private readonly IBrowserActionService _browserActionService;

    private readonly IBindTokenContextService _bindTokenContextService;

    private readonly IDialog _dialog;

    private readonly IOptions<BindTokenOptions> _bindTokenOptions;

    public ICommand StartPaymentCommand { get; }

    /// <summary>
    ///     The IBAN its the user needs to insert
    /// </summary>
    public IbanEntryViewModel IbanEntryViewModel { get; set; }


    /// <summary>
    /// Assigned from outside and run when the backend answers CardAlreadyKnownInSystem. It must be
    /// set before then, because it is invoked without a null check.
    /// </summary>
    public ICommand? CardAlreadyKnownInSystemCommand { get; set; }
    
    /// <summary>
    ///     The csn payment code the user needs to insert
    /// </summary>
    public string? Csn
    {
        get => _csn;

        set
        {
            SetProperty(ref _csn, value);
            // Revalidates on each change only while an error is showing. The error clears as soon
            // as the input becomes valid, but it is not raised while the user is still typing a
            // fresh value.
            if (InvalidCsn)
            {
                ValidateCsn();
            }
        }
    }

    /// <summary>
    ///     Is set to true when the current Csn input is invalid.
    /// </summary>
    public bool InvalidCsn
    {
        get => _invalidCsn;
        set
        {
            SetProperty(ref _invalidCsn, value);
        }
    }

    public bool IsLoading
    {
        get => _isLoading;

        set => SetProperty(ref _isLoading, value);
    }

    /// <summary>
    ///     Returns a concatenated string containing all allowed banks.
    /// </summary>
    public string AllowedBanks => GetAllowedBanksString();

    public BindTokenByIbanPageAsnViewModel(
        IAnalyticsService analyticsService,
        ITransactions transactions,
        IBrowserActionService browserActionService,
        ITransitAccounts transitAccounts,
        IOptions<BindTokenOptions> bindTokenOptions,
        IDialog dialog,
        IBindTokenContextService bindTokenContextService) : base(analyticsService, transitAccounts, bindTokenOptions)
    {
        StartPaymentCommand = new AsyncRelayCommand(async () => await StartPayment());
        _transactions = transactions;
        _browserActionService = browserActionService;
        _bindTokenContextService = bindTokenContextService;
        _dialog = dialog;
        _bindTokenOptions = bindTokenOptions;
        IbanEntryViewModel = new IbanEntryViewModel();
    }

    public void Initialize()
    {
        IsLoading = false;
        ErrorMessage = null;

        // If InvalidCsn is still true from a previous visit, setting Csn to empty reruns
        // ValidateCsn and marks it invalid again. Resetting InvalidCsn on the next line clears
        // that.
        Csn = string.Empty;
        InvalidCsn = false;
    }

    public override async Task InitializeAsync(CancellationToken token)
    {
        await _bindTokenContextService.SetBindTokenFlow(BindTokenFlow.ConnectIban);
    }


    private async Task StartPayment()
    {
        ErrorMessage = null;

        // Both validations run before the check, so each field shows its own error.
        // Short-circuiting would hide the CSN error whenever the IBAN is also invalid.
        var validIban = IbanEntryViewModel.Validate();
        var validCsn = ValidateCsn();

        if (!validIban || !validCsn)
        {
            return;
        }

        var dialogTitle = AppResources.Wizard_BindToken_BindTokenByIbanPage_Asn_Popup_Title;
        var dialogMessage = AppResources.Wizard_BindToken_BindTokenByIbanPage_Asn_Popup_Description;
        var dialogCancelButton = AppResources.Cancel;
        var dialogContinueButton = AppResources.Wizard_BindToken_BindTokenByIbanPage_Asn_PayWithSameAccount_Continue;

        var result = await _dialog.ShowDialogAsync(
            dialogTitle,
            dialogMessage,
            dialogContinueButton,
            dialogCancelButton
        );

        // A false result means the continue button was not chosen, so no request is sent.
        if (!result)
        {
            return;
        }
        
        IsLoading = true;

        try
        {
            // Csn is non-null and numeric here because ValidateCsn returned true above.
            // ConfigureAwait(true) keeps the following property updates on the captured context.
            var url = await _transactions.StartNewIbanValidationTransactionAsync(IbanEntryViewModel.IbanWithPrefix,
                    int.Parse(Csn!, CultureInfo.CurrentUICulture))
                .ConfigureAwait(true);

            await _browserActionService.StartActionInBrowser(url).ConfigureAwait(true);
        }
        catch (Exception e)
        {
            Crashes.TrackError(e);
            SetErrorMessageAfterExceptionInRequest(e);
        }
        finally
        {
            // Runs after success and after failure, so the page never stays in the loading state.
            IsLoading = false;
        }
    }

    private void SetErrorMessageAfterExceptionInRequest(Exception exception)
    {
        InfoMessage = null;
        // Only a 400 carrying ValidationProblemDetails is inspected. Any other status or exception
        // type falls to the generic technical error below.
        if (exception is ApiException<ValidationProblemDetails> { StatusCode: 400 } apiEx)
        {
            // A null Result gives a null code, which falls to the default case.
            ErrorType = apiEx.Result?.Detail;
            switch (ErrorType)
            {
                case "MaxLinkedCardCountReached":
                    // Fills the template's placeholder with MaxLinkedCardsCount, e.g. a limit of 5
                    // puts 5 into the message. This is the only case that hides the request
                    // button.
                    ErrorMessage = string.Format(CultureInfo.CurrentCulture,
                        AppResources.AddCard_MaxLinkedCardCountReachedErrorMessage,
                        MaxLinkedCardsCount);
                    ShowRequestButton = false;
                    break;
                case "CardAlreadyAdded":
                    ErrorMessage = AppResources.AddCard_CardAlreadyAddedErrorMessage;
                    ShowRequestButton = true;
                    break;
                case "UnsupportedIban":
                    // This error goes to the IBAN entry's own message rather than the page
                    // message, so it is shown with the field.
                    IbanEntryViewModel.ErrorMessage = AppResources.Wizard_BindToken_BindTokenByIbanPage_UnsupportedIbanError;
                    ShowRequestButton = true;
                    break;
                case "CardAlreadyKnownInSystem":
                    // No message or button state is set here. Control passes to the externally
                    // assigned command.
                    CardAlreadyKnownInSystemCommand!.Execute(null);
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
        // For example "42" passes, while "0", "10000", "abc", an empty string or null all mark the
        // input invalid.
        InvalidCsn = !int.TryParse(Csn, CultureInfo.InvariantCulture, out var parsedCsn) || parsedCsn is < CsnMinValue or > CsnMaxValue;
        return !InvalidCsn;
    }

    /// <summary>
    ///     Returns a concatenated string containing all banks allowed for binding via an iban.
    /// </summary>
    private string GetAllowedBanksString()
    {
        var bankIdentifiersList = _bindTokenOptions.Value.IbanBindingAllowedBankIdentifiersList;
        // Joins all but the last identifier with commas, then adds the localized "and" and the
        // last one. A, B, C gives "A, B and C". A single entry gives just that entry, and an empty
        // list gives an empty string because Take(-1) yields nothing and LastOrDefault adds null.
        var allowedBanksString = string.Join(", ", bankIdentifiersList.Take(bankIdentifiersList.Count - 1));

        allowedBanksString += bankIdentifiersList.Count > 1 ? $" {AppResources.And} " : "";
        allowedBanksString += bankIdentifiersList.LastOrDefault();

        return allowedBanksString;
    }
}
