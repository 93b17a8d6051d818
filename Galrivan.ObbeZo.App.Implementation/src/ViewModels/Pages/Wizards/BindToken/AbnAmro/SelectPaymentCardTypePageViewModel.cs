using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.AbnAmro
{
    /// <summary>
    ///     VieWmodel for 'What type of payment card do you use for your ticket control?' page.
    /// </summary>
    [ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
    public class SelectPaymentCardTypePageViewModel : BasePageViewModel
    {
        /// <summary>
        /// Both navigation commands are supplied by the wizard; this viewmodel only exposes them
        /// for binding.
        /// </summary>
        public ICommand OpenHaveYouTraveledWithPaymentCardPage { get; set; }

        public ICommand OpenHaveYouTraveledWithDigitalPaymentCardPage { get; set; }

        public SelectPaymentCardTypePageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }
    }
}
