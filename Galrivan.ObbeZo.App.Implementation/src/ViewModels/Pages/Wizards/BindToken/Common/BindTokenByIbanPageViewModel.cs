/*
 * Collects an IBAN and a Csn, validates both locally, asks for confirmation in a dialog, then
 * requests an IBAN validation transaction and opens the returned payment URL in the browser.
 * InvalidCsn and IbanEntryViewModel hold the validation state, while IsLoading covers only the
 * request and browser steps. Failures are logged to App Center and turned into page or IBAN-field
 * messages, or passed to CardAlreadyKnownInSystemCommand, which is set from outside.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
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

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common
{
    public class BindTokenByIbanPageViewModel : AddCardBasePageViewModel
    {
        /// <summary>
        /// Inclusive Csn range for ValidateCsn: 0, negative values and 10000 are rejected.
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

        /// <summary>
        /// Screen-reader text: the input-field template filled with the Csn label, the entered
        /// value or the 'nothing' text when empty, and the validation message only while InvalidCsn
        /// is set.
        /// </summary>
        public string CsnAccessibilityLabel => string.Format(
                                                                CultureInfo.CurrentCulture,
                                                                AppResources.Accessibility_InputField,
                                                                AppResources.Wizard_BindToken_BindTokenByIbanPage_Csn_Label,
                                                                string.IsNullOrEmpty(Csn) ? AppResources.Accessibility_Nothing : Csn,
                                                                InvalidCsn ? AppResources.Wizard_BindToken_BindTokenByIbanPage_Csn_ValidationMessage : string.Empty);

        public string Csn
        {
            get => _csn;
            // Re-validates on edit only once a failed check has set InvalidCsn, so the error
            // clears as soon as the text becomes valid but does not appear while a first value is
            // being typed.
            set
            {
                SetProperty(ref _csn, value);
                if (InvalidCsn)
                {
                    ValidateCsn();
                }
            }
        }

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

        public string AllowedBanks
        {
            get => GetAllowedBanksString();
        }

        public BindTokenByIbanPageViewModel(IAnalyticsService analyticsService, ITransactions transactions,
			IBrowserActionService browserActionService, ITransitAccounts transitAccounts, IOptions<BindTokenOptions> bindTokenOptions, IDialog dialog, IBindTokenContextService bindTokenContextService) : base(analyticsService, transitAccounts, bindTokenOptions)
        {
            StartPaymentCommand = new AsyncRelayCommand(async () => await StartPayment());
            _transactions = transactions;
            _browserActionService = browserActionService;
            _bindTokenContextService = bindTokenContextService;
            _dialog = dialog;
            _bindTokenOptions = bindTokenOptions;
            IbanEntryViewModel = new IbanEntryViewModel();
        }

        /// <summary>
        /// Order matters: if the field was flagged, clearing Csn makes the setter re-validate the
        /// empty text and flag it again, so InvalidCsn is reset last.
        /// </summary>
        public void Initialize()
        {
            IsLoading = false;
            ErrorMessage = null;
            Csn = string.Empty;
            InvalidCsn = false;
        }

        public override async Task InitializeAsync(System.Threading.CancellationToken token)
        {
            await _bindTokenContextService.SetBindTokenFlow(BindTokenFlow.ConnectIban);
        }

        private async Task StartPayment()
        {
            ErrorMessage = null;

            // Both validators run before the test so each field shows its error at once; a
            // short-circuit test would skip the Csn check whenever the IBAN fails.
            var isIbanValid = IbanEntryViewModel.Validate();
            var isCsnValid = ValidateCsn();

            if(!isIbanValid || !isCsnValid)
            {
                return;
            }

            var dialogTitle = AppResources.Wizard_BindToken_BindTokenByIbanPage_PayWithSameAccount_Title;
            var dialogDescription = AppResources.Wizard_BindToken_BindTokenByIbanPage_PayWithSameAccount_Subtitle;

            // Cancelling returns before IsLoading is set, so no request is made.
            if (!await _dialog.ShowDialogAsync(dialogTitle, dialogDescription, AppResources.Wizard_BindToken_BindTokenByIbanPage_PayWithSameAccount_Continue, AppResources.Cancel))
            {
                return;
            }

            IsLoading = true;

            try
            {
                // Csn has passed ValidateCsn, so it parses to 1–9999 here. An exception from
                // either the request or the browser launch lands in the catch.
                var paymentUrl = await _transactions.StartNewIbanValidationTransactionAsync(IbanEntryViewModel.IbanWithPrefix, int.Parse(Csn, CultureInfo.CurrentUICulture)).ConfigureAwait(false);
                await _browserActionService.StartActionInBrowser(paymentUrl).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                SetErrorMessageAfterExceptionInRequest(e);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Only a 400 ApiException carrying ValidationProblemDetails is inspected; its Detail
        /// becomes ErrorType and picks the message. Any other exception, and any unknown or null
        /// Detail, gives the technical error with the request button shown.
        /// </summary>
        private void SetErrorMessageAfterExceptionInRequest(Exception exception)
        {
            InfoMessage = null;
            var apiEx = exception as ApiException<ValidationProblemDetails>;
            if (apiEx?.StatusCode == 400)
            {
                ErrorType = apiEx.Result?.Detail;
                switch (ErrorType)
                {
                    case "MaxLinkedCardCountReached":
                        // The message embeds MaxLinkedCardsCount; this is the only case that hides
                        // the request button.
                        ErrorMessage = string.Format(CultureInfo.CurrentCulture, AppResources.AddCard_MaxLinkedCardCountReachedErrorMessage, MaxLinkedCardsCount);
                        ShowRequestButton = false;
                        break;
                    case "CardAlreadyAdded":
                        ErrorMessage = AppResources.AddCard_CardAlreadyAddedErrorMessage;
                        ShowRequestButton = true;
                        break;
                    case "UnsupportedIban":
                        // Reported on the IBAN entry control; the page ErrorMessage stays null
                        // from the start of StartPayment.
                        IbanEntryViewModel.ErrorMessage = AppResources.Wizard_BindToken_BindTokenByIbanPage_UnsupportedIbanError;
                        ShowRequestButton = true;
                        break;
                    case "CardAlreadyKnownInSystem":
                        // Neither message nor request button is changed; handling passes to the
                        // command set from outside.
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
            // Invalid when the text is not an invariant-culture integer or lies outside the range.
            // Surrounding spaces and a sign are allowed: ' 42 ' passes, '-3' parses but fails the
            // range, '' and '12a' fail parsing.
            InvalidCsn = !int.TryParse(Csn, NumberStyles.Integer, CultureInfo.InvariantCulture, out var csnValue) || csnValue < CsnMinValue || csnValue > CsnMaxValue;
            return !InvalidCsn;
        }

        private string GetAllowedBanksString()
        {
            var ibanBindingAllowedBankIdentifiersList = _bindTokenOptions.Value.IbanBindingAllowedBankIdentifiersList;

            // Commas join all but the last entry and the localized And text precedes the last: [A,
            // B, C] gives 'A, B and C'. One entry gives 'A' with no connector; an empty list gives
            // an empty string, since Take(-1) yields nothing and LastOrDefault is null.
            return $"{string.Join(", ", ibanBindingAllowedBankIdentifiersList.Take(ibanBindingAllowedBankIdentifiersList.Count - 1))}" +
                (ibanBindingAllowedBankIdentifiersList.Count <= 1 ? "" : $" {AppResources.And} ") +
                $"{ibanBindingAllowedBankIdentifiersList.LastOrDefault()}";
        }
    }
}
