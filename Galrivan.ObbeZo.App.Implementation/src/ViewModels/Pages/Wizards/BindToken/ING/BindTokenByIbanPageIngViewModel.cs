/*
 * Runs an IBAN-plus-Csn binding form: local validation of both fields, a confirmation dialog, then
 * a request for an IBAN validation transaction whose payment URL opens in the browser. Unlike the
 * common IBAN page, it relabels the account-number field, uses its own dialog and unsupported-IBAN
 * texts, and has no Csn accessibility label. Request failures are logged to App Center and mapped
 * onto page or field messages, or handed to CardAlreadyKnownInSystemCommand, which is assigned
 * from outside.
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

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.ING
{
    public class BindTokenByIbanPageIngViewModel : AddCardBasePageViewModel
    {
        /// <summary>
        /// Csn bounds, inclusive; a value of 0 or 10000 fails ValidateCsn.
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
                // Only a field already flagged invalid is checked again on edit, letting the error
                // disappear once the input is fixed without flagging half-typed first entries.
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

        public BindTokenByIbanPageIngViewModel(IAnalyticsService analyticsService, ITransactions transactions,
            IBrowserActionService browserActionService, ITransitAccounts transitAccounts, IOptions<BindTokenOptions> bindTokenOptions, IDialog dialog, IBindTokenContextService bindTokenContextService) : base(analyticsService, transitAccounts, bindTokenOptions)
        {
            StartPaymentCommand = new AsyncRelayCommand(async () => await StartPayment());
            _transactions = transactions;
            _browserActionService = browserActionService;
            _bindTokenContextService = bindTokenContextService;
            _dialog = dialog;
            _bindTokenOptions = bindTokenOptions;
            IbanEntryViewModel = new IbanEntryViewModel();
            // Replaces the account-number label of the IBAN entry control with this page's own
            // text.
            IbanEntryViewModel.CustomAccountNumberText = AppResources.Wizard_BindToken_BindTokenByIbanPageIng_AccountNumber_Label;
        }
		/// <summary>
		/// Csn is emptied before InvalidCsn is cleared because, when the field was already invalid,
		/// the setter re-flags the empty text.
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

            // Evaluated separately so both fields get their error state even when the IBAN is
            // already invalid.
            var isIbanValid = IbanEntryViewModel.Validate();
            var isCsnValid = ValidateCsn();

            if (!isIbanValid || !isCsnValid)
            {
                return;
            }

            var title = AppResources.Wizard_BindToken_BindTokenByIbanPage_Ing_Popup_Title;
            var description = AppResources.Wizard_BindToken_BindTokenByIbanPage_Ing_Popup_Description;

            // Dialog texts specific to this page; declining returns without a request or a loading
            // state.
            if (!await _dialog.ShowDialogAsync(title, description, AppResources.Wizard_BindToken_BindTokenByIbanPage_Sns_PayWithSameAccount_Continue, AppResources.Cancel))
            {
                return;
            }

            IsLoading = true;

            try
            {
                // Csn was range-checked above; the returned URL is passed straight to the browser
                // service, and failures in either call are caught below.
                var paymentUrl = await _transactions.StartNewIbanValidationTransactionAsync(IbanEntryViewModel.IbanWithPrefix, int.Parse(Csn, CultureInfo.CurrentUICulture)).ConfigureAwait(false);
                await _browserActionService.StartActionInBrowser(paymentUrl).ConfigureAwait(false);
            }
            catch(Exception e)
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
        /// Maps a failed request onto the UI. A 400 ApiException with ValidationProblemDetails is
        /// dispatched on its Detail, which is stored in ErrorType; other exceptions, and unmatched
        /// or null Detail values, show the technical error and the request button. InfoMessage is
        /// cleared first in every path.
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
                        // Hides the request button and formats the limit from MaxLinkedCardsCount
                        // into the message.
                        ErrorMessage = string.Format(CultureInfo.CurrentCulture, AppResources.AddCard_MaxLinkedCardCountReachedErrorMessage, MaxLinkedCardsCount);
                        ShowRequestButton = false;
                        break;
                    case "CardAlreadyAdded":
                        ErrorMessage = AppResources.AddCard_CardAlreadyAddedErrorMessage;
                        ShowRequestButton = true;
                        break;
                    case "UnsupportedIban":
                        // This page's own unsupported-IBAN text goes to the IBAN entry control,
                        // not to the page ErrorMessage.
                        IbanEntryViewModel.ErrorMessage = AppResources.Wizard_BindToken_BindTokenByIbanPageIng_UnsupportedIbanError;
                        ShowRequestButton = true;
                        break;
                    case "CardAlreadyKnownInSystem":
                        // No message or button state is set; the externally assigned command
                        // handles this case.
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
            // Example: '250' is valid; '0', '10000' and '-5' parse but fall outside the range;
            // empty or non-numeric text fails TryParse under the invariant culture.
            InvalidCsn = !int.TryParse(Csn, NumberStyles.Integer, CultureInfo.InvariantCulture, out var csnValue) || csnValue < CsnMinValue || csnValue > CsnMaxValue;
            return !InvalidCsn;
        }

        private string GetAllowedBanksString()
        {
            var ibanBindingAllowedBankIdentifiersList = _bindTokenOptions.Value.IbanBindingAllowedBankIdentifiersList;

            // Produces 'A, B and C' for three entries using the localized And text, 'A' for one,
            // and an empty string for none, because Take(-1) returns no items and LastOrDefault
            // gives null.
            return $"{string.Join(", ", ibanBindingAllowedBankIdentifiersList.Take(ibanBindingAllowedBankIdentifiersList.Count - 1))}" +
                (ibanBindingAllowedBankIdentifiersList.Count <= 1 ? "" : $" {AppResources.And} ") +
                $"{ibanBindingAllowedBankIdentifiersList.LastOrDefault()}";
        }
    }
}
