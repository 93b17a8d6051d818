/*
 * Lets the user pick the medium type for the card being bound and saves it as part of the card's
 * personalization. The choice comes from PaymentCardViewModel.PersonalizedMediumType. It is
 * written into the card's Personalization and then sent to the token service together with the
 * card's name and color. Name and color each fall back to the context defaults when unset.
 * NavigatedToPage clears the result flags, and the success and technical-error flags report how
 * the last save went.
 */
using Microsoft.AppCenter.Crashes;
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken
{
    public class PaymentCardPersonalizeMediumTypePageViewModel : BasePageViewModel
    {
        public PaymentCardPersonalizeMediumTypePageViewModel(
          IAnalyticsService analyticsService,
          ITokens tokens,
          PaymentCardViewModel paymentCardViewModel,
          IBindTokenContextService bindTokenContextService) : base(analyticsService)
        {
            _tokens = tokens;
            _bindTokenContextService = bindTokenContextService;
            PaymentCardViewModel = paymentCardViewModel;
        }

        private readonly ITokens _tokens;

        private PaymentCardViewModel _paymentCardViewModel;

        private readonly IBindTokenContextService _bindTokenContextService;

        public TokenSummaryWithXtat PaymentCard
        {
            get => _bindTokenContextService.PaymentCard;
        }

        public PaymentCardViewModel PaymentCardViewModel
        {
            get => _paymentCardViewModel;
            set => SetProperty(ref _paymentCardViewModel, value);
        }

        private bool _showTechnicalError;
        public bool ShowTechnicalError
        {
            get => _showTechnicalError;
            set => SetProperty(ref _showTechnicalError, value);
        }

        private bool _personalizePaymentCardMediumTypeSuccessful;
        public bool PersonalizePaymentCardMediumTypeSuccessful
        {
            get => _personalizePaymentCardMediumTypeSuccessful;
            private set => SetProperty(ref _personalizePaymentCardMediumTypeSuccessful, value);
        }


        public ObservableCollection<RadioButtonViewModel> MediumTypes
        {
            // A new collection copied from the helper's static list on every read.
            get => new ObservableCollection<RadioButtonViewModel>(RadioButtonStaticDataHelper.MediumTypes);
        }

        public ICommand SkipCommand { get; set; }

        public void NavigatedToPage()
        {
            PersonalizePaymentCardMediumTypeSuccessful = false;
            ShowTechnicalError = false;
        }

        public async Task SavePaymentCardAsync()
        {
            // Both flags are cleared first, so a retry never shows the previous outcome.
            ShowTechnicalError = false;
            PersonalizePaymentCardMediumTypeSuccessful = false;
            try
            {
                var paymentCard = PaymentCardViewModel.PaymentCard;
                // Written to the local card before the save, so the card keeps the new medium even
                // if the save fails.
                paymentCard.Personalization.Medium = PaymentCardViewModel.PersonalizedMediumType;
                TokenPersonalization personalization = new TokenPersonalization()
                {
                    Medium = PaymentCardViewModel.PersonalizedMediumType
                };

                // Name and color fall back to the context defaults only when null, e.g. a card
                // with no color is saved with the default color; the medium always comes from the
                // current selection.
                personalization.Name = paymentCard.Personalization.Name ?? _bindTokenContextService.DefaultPersonalization.Name;
                personalization.Color = paymentCard.Personalization.Color ?? _bindTokenContextService.DefaultPersonalization.Color;

                await _tokens.SavePersonalizationAsync(PaymentCardViewModel.PaymentCard.Xbot, personalization).ConfigureAwait(false);
                PersonalizePaymentCardMediumTypeSuccessful = true;
            }
            catch (Exception ex)
            {
                // Any exception is recorded with App Center crash tracking and shown as the
                // technical error instead of propagating.
                Crashes.TrackError(ex);
                ShowTechnicalError = true;
            }
        }

        public void ResetMediumToDefaultValue()
        {
            // Reverts only the local card model; the saved personalization is left as it was.
            PaymentCardViewModel.PaymentCard.Personalization.Medium = _bindTokenContextService.DefaultPersonalization.Medium;
        }
    }
}
