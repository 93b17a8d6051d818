/*
 * Backs the page shown once an IBAN binding completes. Callers set TransactionDetails and the two
 * commands. SetPaymentCard passes the chosen card and that transaction's token personalization to
 * the bind-token context service. ProvisionalPaymentCardLabel puts the configured provisional
 * term, in days, into a resource string.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Input;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Payment;

[ExcludeFromCodeCoverage]
public class IbanBindingCompletedPageViewModel : BasePageViewModel
{
    private readonly IBindTokenContextService _bindTokenContextService;
    private readonly IOptions<BindTokenOptions> _bindTokenOptions;
    public TransactionDetails TransactionDetails { get; set; }
    public ICommand NextButtonCommand { get; set; }
    public ICommand SkipPersonalizationCommand { get; set; }

    public IbanBindingCompletedPageViewModel(IAnalyticsService analyticsService, IBindTokenContextService bindTokenContextService, IOptions<BindTokenOptions> bindTokenOptions)
        : base(analyticsService)
    {
        _bindTokenContextService = bindTokenContextService;
        _bindTokenOptions = bindTokenOptions;
    }

    public void SetPaymentCard(TokenSummaryWithXtat paymentCard)
    {
        // TransactionDetails and its Token must be set before this call, or it throws
        // NullReferenceException.
        _bindTokenContextService.SetPaymentCardAndDefaultTokenPersonalization(paymentCard, TransactionDetails.Token.Personalization);
    }

    /// <summary>
    /// Rebuilt with the current culture on every read, taking the day count from the options value.
    /// </summary>
    public string ProvisionalPaymentCardLabel =>
        string.Format(CultureInfo.CurrentCulture, AppResources.Wizard_Payment_IbanBindingCompletedPage_InfoMessage_Part2, _bindTokenOptions.Value.ProvisionalTokenTerm.Days);

}
