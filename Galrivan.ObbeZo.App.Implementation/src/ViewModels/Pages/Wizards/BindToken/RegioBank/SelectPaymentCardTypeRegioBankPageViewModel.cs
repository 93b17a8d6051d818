/*
 * Backs the card-type choice page. It exposes two navigation commands, one per card type, and both
 * are assigned from outside after construction.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.RegioBank;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
public class SelectPaymentCardTypeRegioBankPageViewModel : BasePageViewModel
{
    public ICommand OpenHaveYouTraveledWithPaymentCardPage { get; set; } = null!;
    public ICommand OpenHaveYouTraveledWithDigitalPaymentCardPage { get; set; } = null!;

    public SelectPaymentCardTypeRegioBankPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
    {
    }
}
