/*
 * Page view model for the step that asks whether the card payment was found. It exposes static
 * texts and two outcome commands that are assigned from outside. Its notice is filled in from the
 * configured search term.
 */
using System.Globalization;
using System.Windows.Input;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common;

public class PaymentCardLookupPaymentPageViewModel : BasePageViewModel
{
    private readonly BindTokenOptions _bindTokenOptions;

    public static string Title => AppResources.Wizard_BindToken_PaymentCardLookupPaymentPage_Title;
    public static string Introduction => AppResources.Wizard_BindToken_PaymentCardLookupPaymentPage_Introduction;

    /// <summary>
    /// Recomputed on each read from the term's whole-day component. A term of 30 days puts 30 into
    /// the notice placeholder.
    /// </summary>
    public string Notice =>
        string.Format(CultureInfo.CurrentUICulture, AppResources.Wizard_BindToken_PaymentCardLookupPaymentPage_Notice,
            _bindTokenOptions.BindPaymentCardBySrfidTerm.Days);

    public static string PaymentNotFound =>
        AppResources.Wizard_BindToken_PaymentCardLookupPaymentPage_OptionPaymentNotFound;

    public ICommand? ActionPaymentNotFound { get; set; }

    public static string PaymentFound => AppResources.Wizard_BindToken_PaymentCardLookupPaymentPage_OptionPaymentFound;

    public ICommand? ActionPaymentFound { get; set; }

    public PaymentCardLookupPaymentPageViewModel(IAnalyticsService analyticsService, IOptions<BindTokenOptions> bindTokenOptions) : base(
        analyticsService)
    {
        // The options value is captured once at construction and read later by Notice.
        _bindTokenOptions = bindTokenOptions?.Value!;
    }
}
