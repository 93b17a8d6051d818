/*
 * Backs a page where the user picks a payment card type. Each of the two navigation commands is
 * assigned from outside, since the class holds no logic.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Rabobank;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
public class SelectPaymentCardTypeRabobankPageViewModel : BasePageViewModel
{
    /// <summary>
    /// Both commands have public setters and no initializer, so they stay null until the wizard
    /// assigns them.
    /// </summary>
    public ICommand OpenWhatLogoIsOnYourRabobankPaymentCardPage { get; set; }
    public ICommand OpenHaveYouTraveledWithDigitalPaymentCardPage { get; set; }

    public SelectPaymentCardTypeRabobankPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
    {
    }
}
