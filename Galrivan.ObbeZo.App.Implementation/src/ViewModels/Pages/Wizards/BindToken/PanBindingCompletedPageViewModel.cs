/*
 * Backs the page shown after a payment card is bound. It hands the chosen card and the page's
 * personalization to the bind-token context, and it shows the Days value of the provisional token
 * term from options.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.Model.Options;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken
{
    [ExcludeFromCodeCoverage]
    public class PanBindingCompletedPageViewModel : BasePageViewModel
    {
        private readonly IBindTokenContextService _bindTokenContextService;
        private readonly IOptions<BindTokenOptions> _bindTokenOptions;

        public TokenPersonalization TokenPersonalization { get; set; }

        /// <summary>
        /// Both commands are set from outside; the class never assigns them.
        /// </summary>
        public ICommand NextButtonCommand { get; set; }
        public ICommand SkipPersonalizationCommand { get; set; }

        public PanBindingCompletedPageViewModel(IAnalyticsService analyticsService,
            IBindTokenContextService bindTokenContextService,
            IOptions<BindTokenOptions> bindTokenOptions)
            : base(analyticsService)
        {
            _bindTokenContextService = bindTokenContextService;
            _bindTokenOptions = bindTokenOptions;
        }

        public void SetPaymentCard(TokenSummaryWithXtat paymentCard)
        {
            // Passes TokenPersonalization as it stands, which is null unless something set it
            // first.
            _bindTokenContextService.SetPaymentCardAndDefaultTokenPersonalization(paymentCard, TokenPersonalization);
        }

        /// <summary>
        /// Reads ProvisionalTokenTerm from options on each get and inserts its Days value into the
        /// resource text.
        /// </summary>
        public string ProvisionalPaymentCardLabel => string.Format(System.Globalization.CultureInfo.CurrentCulture, AppResources.Wizard_BindToken_PanBindingCompletedPage_InfoMessage_Part2, _bindTokenOptions.Value.ProvisionalTokenTerm.Days);
    }
}
