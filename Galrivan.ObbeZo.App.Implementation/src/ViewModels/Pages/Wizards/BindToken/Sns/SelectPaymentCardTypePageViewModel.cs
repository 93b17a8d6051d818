/*
 * Exposes only two settable navigation commands for the SNS card type choice, one opening the logo
 * question page and one the digital card page, with no logic of its own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Sns;

[ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
public class SelectPaymentCardTypePageViewModel : BasePageViewModel
{
    public ICommand OpenWhatLogoIsOnYourPaymentCardPage { get; set; }

    public ICommand OpenHaveYouTraveledWithDigitalPaymentCardPage { get; set; }

    public SelectPaymentCardTypePageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
    {
    }

}
