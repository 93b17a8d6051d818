/*
 * Debt cause variant of the blocked payment card view. Its retrieval command passes true, so the
 * base also checks whether a debt transaction can start on the card. The page adds an FAQ list,
 * and a footer whose visibility depends on DebtRecoveryEnabled and the layout state. At
 * construction DebtRecoveryEnabled is still false, so the constructor builds the three-question
 * FAQ. NavigatedToPage turns debt recovery on before running the base load.
 */
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Debt
{
    public class BlockedPaymentCardDebtCausePageViewModel : BlockedPaymentCardBasePageViewModel
    {
        /// <summary>
        /// Display numbers for the two numbered entries in the second FAQ answer.
        /// </summary>
        private const int ItemNumberOne = 1;
        private const int ItemNumberTwo = 2;
        private IEnumerable<FaqItemViewModel> _faqItems;
        private bool _debtRecoveryEnabled;

        public Command PaymentButtonCommand { get; set; }

        public IEnumerable<FaqItemViewModel> FaqItems
        {
            get
            {
                return _faqItems;
            }

            set
            {
                SetProperty(ref _faqItems, value);
            }
        }

        public bool DebtRecoveryEnabled
        {
            get
            {
                return _debtRecoveryEnabled;
            }

            set
            {
                SetProperty(ref _debtRecoveryEnabled, value);
                // HideFooter is derived from this flag, so its change is raised as well.
                OnPropertyChanged(nameof(HideFooter));
            }
        }

        /// <summary>
        /// The footer shows only when debt recovery is on and the page has finished loading
        /// successfully. For example, Loading or Error hides it, and None with recovery on shows
        /// it.
        /// </summary>
        public bool HideFooter => DebtRecoveryEnabled == false || CurrentState != LayoutState.None;

        public BlockedPaymentCardDebtCausePageViewModel(
                PaymentCardWithMessageViewModel paymentCardWithMessageViewModel,
                ITransitAccounts transitAccounts,
                IPreferencesService preferencesService,
                ITimeService timeService,
                IAnalyticsService analyticsService,
                FailedAndTryAgainViewModel failedAndTryAgainViewModel,
                ITokens tokens,
                ITransactions transactions)
            : base(paymentCardWithMessageViewModel, transitAccounts, timeService, tokens, analyticsService, failedAndTryAgainViewModel, transactions)
        {
            // Passing true makes the base refuse to proceed when no debt transaction can be
            // started on the card.
            RetrieveTokenDetailsCommand = new Command(async () => await RetrieveTokenDetailsAsync(true).ConfigureAwait(false));
            FailedAndTryAgainViewModel.Command = RetrieveTokenDetailsCommand;

            SetupFaqQuestions(analyticsService);
        }

        private void SetupFaqQuestions(IAnalyticsService analyticsService)
        {
            // When recovery is enabled, the FAQ list is empty.
            if (DebtRecoveryEnabled)
            {
                FaqItems = new List<FaqItemViewModel>();
                return;
            }

            var firstQuestion = new FaqItemViewModel(analyticsService)
            {
                Question = AppResources.BlockedPaymentCardDebtCausePage_FaqFirstQuestion,
                Answer = AppResources.BlockedPaymentCardDebtCausePage_FaqFirstAnswer
            };

            var secondQuestion = new FaqItemViewModel(analyticsService)
            {
                Question = AppResources.BlockedPaymentCardDebtCausePage_FaqSecondQuestion,
                Answer = AppResources.BlockedPaymentCardDebtCausePage_FaqSecondAnswer
            };
            // The second answer has a two-step numbered list under its text.
            secondQuestion.NumberedList.Add(new FaqNumberedListItemViewModel(ItemNumberOne, AppResources.BlockedPaymentCardDebtCausePage_FaqSecondAnswer_Item1));
            secondQuestion.NumberedList.Add(new FaqNumberedListItemViewModel(ItemNumberTwo, AppResources.BlockedPaymentCardDebtCausePage_FaqSecondAnswer_Item2));

            var thirdQuestion = new FaqItemViewModel(analyticsService)
            {
                Question = AppResources.BlockedPaymentCardDebtCausePage_FaqThirdQuestion,
                Answer = AppResources.BlockedPaymentCardDebtCausePage_FaqThirdAnswer
            };

            FaqItems = new List<FaqItemViewModel>() { firstQuestion, secondQuestion, thirdQuestion };
        }

        /// <summary>
        /// This method hides the base NavigatedToPage rather than overriding it. A call through a
        /// base-class reference therefore skips setting DebtRecoveryEnabled.
        /// </summary>
        public void NavigatedToPage()
        {
            // Set before the load starts so that the footer rule already sees recovery as on.
            DebtRecoveryEnabled = true;
            base.NavigatedToPage();
        }

        protected override void UpdateProperties()
        {
            OnPropertyChanged(nameof(IsLoading));
            // Both properties are derived from CurrentState.
            OnPropertyChanged(nameof(HideFooter));
        }

        public void NavigatedFromPage()
        {
            // Removes the handler that the base adds when no card was selected. Like
            // NavigatedToPage, this hides the base-type call rather than overriding it.
            _transitAccounts.SelectedPaymentCardChanged -= OnSelectedPaymentCardChanged;
        }
    }
}
