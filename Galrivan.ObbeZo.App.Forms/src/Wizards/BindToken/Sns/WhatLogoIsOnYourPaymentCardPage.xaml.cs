/*
 * Modal wizard step whose view model gets four navigation commands. Visa and Mastercard both push
 * the SNS card-selection page, while V Pay and Maestro push the shared travel-question page with
 * the bank given to the constructor.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Sns;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Sns;

public partial class WhatLogoIsOnYourPaymentCardPage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly WhatLogoIsOnYourPaymentCardPageViewModel _viewModel;

    public WhatLogoIsOnYourPaymentCardPage(Banks selectedBank) : base(true)
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<WhatLogoIsOnYourPaymentCardPageViewModel>();

        // The Visa and Mastercard commands do the same thing and pass on no bank.
        _viewModel.ActionSelectVisa = new Command(async () => { await Navigation.PushAsync(new FindSnsPanCardYouWantToLinkPage(), true).ConfigureAwait(false); });
        _viewModel.ActionSelectMastercard = new Command(async () => { await Navigation.PushAsync(new FindSnsPanCardYouWantToLinkPage(), true).ConfigureAwait(false); });

        // The lambdas capture selectedBank, so the bank chosen earlier in the wizard reaches the
        // next page.
        _viewModel.ActionSelectVpay = new Command(async () => { await Navigation.PushAsync(new Common.HaveYouTraveledWithPaymentCardPage(selectedBank), true).ConfigureAwait(false); });
        _viewModel.ActionSelectMaestro = new Command(async () => { await Navigation.PushAsync(new Common.HaveYouTraveledWithPaymentCardPage(selectedBank), true).ConfigureAwait(false); });

        // This runs after every command is assigned.
        BindingContext = _viewModel;
    }
}
