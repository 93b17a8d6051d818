using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Asn
{
    /// <summary>
    ///     VieWmodel for 'What logo is on your payment card? page in case a supported PAN card in selected'
    /// </summary>
    [ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
    public class WhatLogoIsOnYourPaymentCardPageViewModel : BasePageViewModel
    {
        /// <summary>
        /// Each command handles one card brand choice and is supplied by the caller that hosts the
        /// page.
        /// </summary>
        public ICommand ActionSelectVisa { get; set; }

        public ICommand ActionSelectMastercard { get; set; }

        public ICommand ActionSelectVpay { get; set; }

        public ICommand ActionSelectMaestro { get; set; }

        public WhatLogoIsOnYourPaymentCardPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }
    }
}
