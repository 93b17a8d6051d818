/*
 * Asks whether the payment card was already used to travel; both answers are commands set from
 * outside, and the text depends on CardType.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken
{
    public class PaymentCardAlreadyTraveledCheckPageViewModel : BasePageViewModel
    {
        private readonly IFeatureFlagService _featureService;

        public ICommand ActionDidTravel { get; set; }
        public ICommand ActionDidNotTravel { get; set; }
        public CardType CardType { get; set; }
        /// <summary>
        /// Credit picks the credit-card text; every other CardType value gets the debit-card text.
        /// </summary>
        public string CardText => CardType == CardType.Credit ? AppResources.Wizard_BindToken_PaymentCardAlreadyTraveledCheckPage_Creditcard : AppResources.Wizard_BindToken_PaymentCardAlreadyTraveledCheckPage_Debitcard;
        /// <summary>
        /// Read from the feature flag service on each get.
        /// </summary>
        public bool IbanKoppelenEnabled => _featureService.IsEnabled(FeatureFlags.IbanKoppelenEnabled);

        public PaymentCardAlreadyTraveledCheckPageViewModel(IAnalyticsService analyticsService, IFeatureFlagService featureService) : base(analyticsService)
        {
            _featureService = featureService;
        }
    }
}
