/*
 * Runs the PAN step of the bind-token wizard. From the card type and the number of payment cards
 * already bound, it decides which of several panels to show, and it starts PAN binding through the
 * binding service. Initialize resets every flag and picks one state, so it must run before the
 * page is shown; the PAN command then reads the card count again each time it runs. Both commands
 * share a local callback that shows the technical error text and hides the one-card-left notice.
 * Titles and button texts switch between credit and debit resources based on CardType.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken
{
    public class PaymentCardPanBasePageViewModel : BasePageViewModel
    {
        private readonly ITransitAccounts _transitAccounts;

        private bool _panCheckVisible;
        private bool _onlyOneCardLeftToBound;
        private bool _maximumCardsBound;
        private bool _showAddCreditcardButton;
        private string _errorMessage;

        public PaymentCardPanBasePageViewModel(
            IAnalyticsService analyticsService,
            ITransitAccounts transitAccounts,
            IPanBindingService panBindingService
            ) : base(analyticsService)
        {
            _transitAccounts = transitAccounts;

            // Passed as the failure callback to StartPanBindingAsync; setting ErrorMessage also
            // raises ShowErrorMessage.
            void setError()
            {
                ErrorMessage = Content.AppResources.TechnicalError;
                OnlyOneCardLeftToBound = false;
            }

            // Starts binding without any count check; the count limits apply only to
            // ActionDoesHavePan.
            ActionAddCard = new Command(async () => await panBindingService.StartPanBindingAsync(setError).ConfigureAwait(false));
            ActionDoesHavePan = new Command(async () =>
            {
                // The count is read when the command runs, so cards bound since Initialize are
                // included.
                var currentNumberOfPaymentCards = _transitAccounts.PaymentCards.Count;
                // Below 9 cards binding starts; at exactly 9 the PAN check is hidden and the
                // one-left notice shown; at 10 or more the maximum notice is shown, e.g. 12 cards
                // sets MaximumCardsBound only.
                if (currentNumberOfPaymentCards < 9)
                {
                    await panBindingService.StartPanBindingAsync(setError).ConfigureAwait(false);
                }
                else if (currentNumberOfPaymentCards == 9)
                {
                    PanCheckVisible = false;
                    MaximumCardsBound = false;
                    OnlyOneCardLeftToBound = true;
                }
                else
                {
                    PanCheckVisible = false;
                    OnlyOneCardLeftToBound = false;
                    MaximumCardsBound = true;
                }
            });
        }

        /// <summary>
        /// Any type other than Credit, including DigitalDebit, gets the debit texts; the same holds
        /// for Subtitle and AddCardButtonText.
        /// </summary>
        public string PageTitle => (CardType == CardType.Credit) ?
            Content.AppResources.Wizard_BindToken_PaymentCardPanBasePage_PageTitle_Creditcard :
            Content.AppResources.Wizard_BindToken_PaymentCardPanBasePage_PageTitle_Debitcard;
        public string Subtitle => (CardType == CardType.Credit) ?
            Content.AppResources.Wizard_BindToken_PaymentCardPanBasePage_Subtitle_Creditcard :
            Content.AppResources.Wizard_BindToken_PaymentCardPanBasePage_Subtitle_Debitcard;

        public string AddCardButtonText => (CardType == CardType.Credit) ?
            Content.AppResources.Wizard_BindToken_PaymentCardPanBasePage_AddCreditcard :
            Content.AppResources.Wizard_BindToken_PaymentCardPanBasePage_AddDebitcard;

        public ICommand ActionDoesHavePan { get; set; }
        public ICommand ActionDoNotHavePan { get; set; }
        public ICommand ActionAddCard { get; set; }
        public ICommand ActionDeleteCard { get; set; }

        public CardType CardType { get; set; }

        public bool PanCheckVisible
        {
            get => _panCheckVisible;
            set => SetProperty(ref _panCheckVisible, value);
        }
        public bool OnlyOneCardLeftToBound
        {
            get => _onlyOneCardLeftToBound;
            set => SetProperty(ref _onlyOneCardLeftToBound, value);
        }
        public bool MaximumCardsBound
        {
            get => _maximumCardsBound;
            set => SetProperty(ref _maximumCardsBound, value);
        }
        public bool ShowAddCreditcardButton
        {
            get => _showAddCreditcardButton;
            set => SetProperty(ref _showAddCreditcardButton, value);
        }

        public bool ShowErrorMessage => !string.IsNullOrEmpty(ErrorMessage);
        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                SetProperty(ref _errorMessage, value);
                // ShowErrorMessage is derived from ErrorMessage and has no setter, so it needs its
                // own notification; null or empty hides the error.
                OnPropertyChanged(nameof(ShowErrorMessage));
            }
        }

        private const int MaximumNumberOfCardsBound = 10;
        public void Initialize()
        {
            // All four flags are cleared first, so exactly one of them is true after the branches
            // below, whatever state the page had before.
            PanCheckVisible = false;
            OnlyOneCardLeftToBound = false;
            MaximumCardsBound = false;
            ShowAddCreditcardButton = false;

            var currentPaymentCardCount = _transitAccounts.PaymentCards.Count;
            // Debit always shows the PAN check whatever the count; otherwise 9 cards shows the
            // one-left notice, 10 or more the maximum notice, and fewer than 9 the add button,
            // e.g. Credit with 4 cards sets only ShowAddCreditcardButton.
            if (CardType == CardType.Debit)
            {
                PanCheckVisible = true;
            }
            else if (currentPaymentCardCount == 9)
            {
                OnlyOneCardLeftToBound = true;
            }
            else if (currentPaymentCardCount >= MaximumNumberOfCardsBound)
            {
                MaximumCardsBound = true;
            }
            else
            {
                ShowAddCreditcardButton = true;
            }
        }
    }
}
