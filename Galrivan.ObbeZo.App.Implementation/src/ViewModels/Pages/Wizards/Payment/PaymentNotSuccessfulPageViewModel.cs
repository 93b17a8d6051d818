/*
 * Backs the page shown when a payment did not succeed. TransactionDetails drives every derived
 * text and button state, and its setter raises a change notification for each of them so the
 * bindings refresh together. A cancelled payment gets its own texts and a visible pay-later
 * option, which turns the try-again button into a secondary one; every other status uses the
 * generic texts. RetryCommand is assigned from outside and takes the start options derived from
 * the transaction.
 */
using CommunityToolkit.Mvvm.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Payment
{
    public class PaymentNotSuccessfulPageViewModel : BasePageViewModel
    {
        private IPreferencesService _preferencesService;
        private TransactionDetails _transactionDetails;
        private bool _showTechnicalError;
        public PaymentNotSuccessfulPageViewModel(
            IAnalyticsService analyticsService,
            IPreferencesService preferencesService
            ) : base(analyticsService)
        {
            this._preferencesService = preferencesService ?? throw new ArgumentNullException(nameof(preferencesService));
        }

        /// <summary>
        /// Reads Status without a null check, so TransactionDetails must be set before this is
        /// bound.
        /// </summary>
        public string MainText => TransactionDetails.Status switch
        {
            TransactionStatus.Canceled => AppResources.PaymentNotSuccessfulPage_CanceledStatus_MainText,
            _ => AppResources.PaymentNotSuccessfulPage_OtherStatus_MainText,
        };

        public string SubText => TransactionDetails.Status switch
        {
            TransactionStatus.Canceled => AppResources.PaymentNotSuccessfulPage_CanceledStatus_SubText,
            _ => AppResources.PaymentNotSuccessfulPage_OtherStatus_SubText,
        };

        public ButtonVariant TryAgainButtonVariant => PayLaterButtonVisible
            ? ButtonVariant.Secondary
            : ButtonVariant.Primary;

        /// <summary>
        /// The property pattern gives false for a null TransactionDetails, unlike the texts above.
        /// </summary>
        public bool PayLaterButtonVisible => TransactionDetails is { Status: TransactionStatus.Canceled };

        public TransactionDetails TransactionDetails
        {
            get => _transactionDetails;
            set
            {
                SetProperty(ref _transactionDetails, value);
                OnPropertyChanged(nameof(PayLaterButtonVisible));
                OnPropertyChanged(nameof(TryAgainButtonVariant));
                OnPropertyChanged(nameof(MainText));
                OnPropertyChanged(nameof(SubText));
                OnPropertyChanged(nameof(TransactionOptions));
            }
        }

        /// <summary>
        /// Maps the transaction reason, together with the pass type, to the options a new payment
        /// attempt starts with.
        /// </summary>
        public StartPaymentOptions TransactionOptions => TransactionDetails.Reason.ToStartPaymentOptions(TransactionDetails.BuyOvPasType);

        public bool ShowTechnicalError
        {
            get => _showTechnicalError;
            set => SetProperty(ref _showTechnicalError, value);
        }

        public IRelayCommand<StartPaymentOptions> RetryCommand { get; set; }

        /// <summary>
        /// Clears the pass details and the previous balance that preferences keep for the current
        /// payment.
        /// </summary>
        public void ClearPaymentSession()
        {
            _preferencesService.OvPasDetails = null;
            _preferencesService.PreviousBalance = null;
        }
    }
}
