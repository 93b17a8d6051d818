/*
 * Collects an IBAN and a card sequence number for the SNS flow and checks both. It then asks the
 * user to confirm in a dialog, starts an IBAN validation transaction and opens the returned
 * redirect in the browser. InitializeAsync records ConnectIban as the current flow in the shared
 * context service, and Initialize clears loading, error and CSN state. Server validation failures
 * map to a page message, an IBAN entry message or the CardAlreadyKnownInSystem command.
 * AllowedBanks renders the configured bank list as readable text.
 */
using Microsoft.AppCenter.Crashes;
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using CommunityToolkit.Mvvm.Input;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Sns;

public class BindTokenByIbanPageSnsViewModel : AddCardBasePageViewModel
{
    /// <summary>
    /// Inclusive CSN range: 1 and 9999 pass, 0 and 10000 fail.
    /// </summary>
    private const int CsnMinValue = 1;
    private const int CsnMaxValue = 9999;
    private string _csn;
    private bool _invalidCsn;
    private bool _isLoading;

    private readonly ITransactions _transactions;
    private readonly IBrowserActionService _browserActionService;
    private readonly IBindTokenContextService _bindTokenContextService;
    private readonly IDialog _dialog;
    private readonly IOptions<BindTokenOptions> _bindTokenOptions;

    public ICommand StartPaymentCommand { get; }
    public IbanEntryViewModel IbanEntryViewModel { get; set; }
    public ICommand CardAlreadyKnownInSystemCommand { get; set; }

    public string Csn
    {
        get => _csn;
        set
        {
            SetProperty(ref _csn, value);
            // Re-validates while typing only after a failed check, so an error clears as soon as
            // the value becomes valid but never appears before the first submit.
            if (InvalidCsn)
            {
                ValidateCsn();
            }
        }
    }

    public bool InvalidCsn
    {
        get => _invalidCsn;
        set => SetProperty(ref _invalidCsn, value);
    }

    public bool IsLoading
    {
        get => _isLoading;
        set => SetProperty(ref _isLoading, value);
    }

    public string AllowedBanks => GetAllowedBanksString();

    public BindTokenByIbanPageSnsViewModel(IAnalyticsService analyticsService, ITransactions transactions, IBrowserActionService browserActionService, ITransitAccounts transitAccounts, IOptions<BindTokenOptions> bindTokenOptions, IDialog dialog, IBindTokenContextService bindTokenContextService) : base(analyticsService, transitAccounts, bindTokenOptions)
    {
        StartPaymentCommand = new AsyncRelayCommand(async () => { await StartPayment(); });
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

        // Both checks run before the early return, so IBAN and CSN errors can show together.
        var isIbanValid = IbanEntryViewModel.Validate();
        var isCsnValid = ValidateCsn();

        if (!isIbanValid || !isCsnValid)
        {
            return;
        }

        var title = AppResources.Wizard_BindToken_BindTokenByIbanPage_Sns_Popup_Title;
        var description = AppResources.Wizard_BindToken_BindTokenByIbanPage_Sns_Popup_Description;
        var sameCardConfirmed = await _dialog.ShowDialogAsync(title, description, AppResources.Wizard_BindToken_BindTokenByIbanPage_Sns_PayWithSameAccount_Continue, AppResources.Cancel);

        // Cancelling the dialog stops here, with no loading state and no request.
        if (!sameCardConfirmed)
        {
            return;
        }

        IsLoading = true;
        try
        {
            // Csn has already passed ValidateCsn above.
            var redirectUri = await _transactions.StartNewIbanValidationTransactionAsync(IbanEntryViewModel.IbanWithPrefix, int.Parse(Csn, CultureInfo.CurrentUICulture)).ConfigureAwait(false);
            await _browserActionService.StartActionInBrowser(redirectUri).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            Crashes.TrackError(e);
            SetErrorMessageAfterExceptionInRequest(e);
        }
        finally
        {
            // Runs on success and on failure, so the loading state always ends.
            IsLoading = false;
        }
    }

    private void SetErrorMessageAfterExceptionInRequest(Exception exception)
    {
        // InfoMessage is cleared for every failure; ErrorMessage was already cleared when
        // StartPayment began.
        InfoMessage = null;
        if (exception is ApiException<ValidationProblemDetails> validationException)
        {
            if (validationException.StatusCode == 400)
            {
                ErrorType = validationException.Result?.Detail;

                switch (ErrorType)
                {
                    case "MaxLinkedCardCountReached":
                        ErrorMessage = string.Format(CultureInfo.CurrentCulture, AppResources.AddCard_MaxLinkedCardCountReachedErrorMessage, MaxLinkedCardsCount);
                        ShowRequestButton = false;
                        return;
                    case "CardAlreadyAdded":
                        ErrorMessage = AppResources.AddCard_CardAlreadyAddedErrorMessage;
                        ShowRequestButton = true;
                        return;
                    case "UnsupportedIban":
                        IbanEntryViewModel.ErrorMessage = AppResources.Wizard_BindToken_BindTokenByIbanPage_UnsupportedIbanError;
                        ShowRequestButton = true;
                        return;
                    case "CardAlreadyKnownInSystem":
                        // Hands off to the command without setting a message; ShowRequestButton
                        // keeps its previous value in this case.
                        CardAlreadyKnownInSystemCommand.Execute(null);
                        return;
                    default:
                        ErrorMessage = AppResources.TechnicalError;
                        ShowRequestButton = true;
                        return;
                }
            }
        }

        // Exceptions that are not validation errors, and validation errors with other status
        // codes, end here.
        ErrorMessage = AppResources.TechnicalError;
        ShowRequestButton = true;
    }

    private bool ValidateCsn()
    {
        // Non-numeric, empty or out-of-range input marks the CSN invalid.
        InvalidCsn = !int.TryParse(Csn, CultureInfo.InvariantCulture, out var csnInt) || csnInt < CsnMinValue || csnInt > CsnMaxValue;

        return !InvalidCsn;
    }

    private string GetAllowedBanksString()
    {
        var allowedBanks = _bindTokenOptions.Value.IbanBindingAllowedBankIdentifiersList;

        // Joins all but the last bank with commas and adds the last after the localized "and". For
        // A, B, C this gives "A, B" + " and " + "C". One bank gives just that bank, and an empty
        // list gives an empty string because Take(-1) returns nothing.
        return string.Join(", ", allowedBanks.Take(allowedBanks.Count - 1)) + $"{(allowedBanks.Count <= 1 ? "" : " " + AppResources.And + " ")}" + allowedBanks.LastOrDefault();
    }
}
