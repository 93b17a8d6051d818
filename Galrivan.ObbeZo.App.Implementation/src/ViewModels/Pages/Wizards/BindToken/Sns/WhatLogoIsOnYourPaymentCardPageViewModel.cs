/*
 * Exposes one settable command for each of the four card logos offered on the SNS logo question.
 * The view model holds no state or logic, so what each choice does depends on the command
 * assigned.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Sns;

[ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
public class WhatLogoIsOnYourPaymentCardPageViewModel : BasePageViewModel
{
    public ICommand ActionSelectVisa { get; set; }
    public ICommand ActionSelectMastercard { get; set; }
    public ICommand ActionSelectVpay { get; set; }
    public ICommand ActionSelectMaestro { get; set; }

    public WhatLogoIsOnYourPaymentCardPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
    {
    }
}
