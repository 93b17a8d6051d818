/*
 * Backs the card-logo choice page with one command per logo: Mastercard, V Pay, Maestro and Visa.
 * Each is assigned after construction by the code that builds the wizard.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.RegioBank;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage(Justification = "This viewmodel does not contain any logic")]
public class WhatLogoIsOnYourCardPageRegioBankViewModel : BasePageViewModel
{
    public ICommand ActionSelectMastercard { get; set; } = null!;
    public ICommand ActionSelectVpay { get; set; } = null!;
    public ICommand ActionSelectMaestro { get; set; } = null!;
    public ICommand ActionSelectVisa { get; set; } = null!;


    public WhatLogoIsOnYourCardPageRegioBankViewModel(IAnalyticsService analyticsService) : base(analyticsService)
    {
    }
}
