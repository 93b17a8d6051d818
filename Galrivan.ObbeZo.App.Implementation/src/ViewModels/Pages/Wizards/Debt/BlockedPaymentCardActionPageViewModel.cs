/*
 * Action-page variant of the blocked payment card debt view. Its retrieval command calls the base
 * load with the default false flag, so the debt-transaction check is skipped. The same command is
 * used as the retry action of the failure view. The page adds an open/closed state for the unpaid
 * trips list, with an accessibility label that follows it. NavigatedFromPage removes the
 * card-change handler the base may have added and collapses the list.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Debt
{
    public class BlockedPaymentCardActionPageViewModel : BlockedPaymentCardBasePageViewModel
    {
        private bool _isOpen;
        public bool IsOpen
        {
            get
            {
                return _isOpen;
            }

            set
            {
                SetProperty(ref _isOpen, value);
                // TripsToggleAccessibilityLabel is derived from IsOpen, so its change is raised
                // here for the view to read the new text.
                OnPropertyChanged(nameof(TripsToggleAccessibilityLabel));
            }
        }

        public string TripsToggleAccessibilityLabel => IsOpen ? AppResources.DebtActionPage_UnpaidFares_AccessibilityLabel_Open : AppResources.DebtActionPage_UnpaidFares_AccessibilityLabel_Closed;

        public BlockedPaymentCardActionPageViewModel(
            PaymentCardWithMessageViewModel paymentCardWithMessageViewModel,
            FailedAndTryAgainViewModel failedAndTryAgainViewModel,
            ITransitAccounts transitAccounts,
            ITimeService timeService,
            ITokens tokens,
            IAnalyticsService analyticsService,
            ITransactions transactions)
            : base(paymentCardWithMessageViewModel, transitAccounts, timeService, tokens, analyticsService, failedAndTryAgainViewModel, transactions)
        {
            // Because of ConfigureAwait(false), the property updates after the token request may
            // run off the UI thread.
            RetrieveTokenDetailsCommand = new Command(async () => await RetrieveTokenDetailsAsync().ConfigureAwait(false));

            FailedAndTryAgainViewModel.Command = RetrieveTokenDetailsCommand;
        }

        protected override void UpdateProperties()
        {
            // IsLoading is the only property on this page that is derived from CurrentState.
            OnPropertyChanged(nameof(IsLoading));
        }

        public void NavigatedFromPage()
        {
            _transitAccounts.SelectedPaymentCardChanged -= OnSelectedPaymentCardChanged;
            IsOpen = false;
        }
    }
}
