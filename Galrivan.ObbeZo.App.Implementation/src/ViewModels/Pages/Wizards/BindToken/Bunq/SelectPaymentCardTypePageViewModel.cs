/*
 * Page view model for choosing a payment card type. It only exposes two navigation commands, which
 * are assigned from outside after construction.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Bunq;

[ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
public class SelectPaymentCardTypePageViewModel : BasePageViewModel
{
    /// <summary>
    /// These commands are null until set externally.
    /// </summary>
    public ICommand? OpenHaveYouTraveledWithPaymentCardPage { get; set; }
    public ICommand? OpenHaveYouTraveledWithDigitalPaymentCardPage { get; set; }

    public SelectPaymentCardTypePageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
    {
    }
}
