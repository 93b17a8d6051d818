/*
 * Lets the user pick the logo on their payment card and opens the matching next wizard page. The
 * constructor gets the view model from the app's service provider, gives it four navigation
 * commands, then binds it to the page. Visa and Mastercard go to one page; Vpay and Maestro go to
 * another that receives the bank passed in.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Asn;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Asn;

public partial class WhatLogoIsOnYourPaymentCardPage : IRequirePaymentCardRefresh
{
    private readonly WhatLogoIsOnYourPaymentCardPageViewModel _viewModel;

    public WhatLogoIsOnYourPaymentCardPage(Banks selectedBank) : base(true)
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetService<WhatLogoIsOnYourPaymentCardPageViewModel>();

        // Nothing runs after the push, so ConfigureAwait(false) changes nothing here.
        _viewModel.ActionSelectVisa = new Command(async () =>
        {
            await this.Navigation.PushAsync(new FindAsnPanCardYouWantToLinkPage()).ConfigureAwait(false);
        });

        _viewModel.ActionSelectMastercard = new Command(async () =>
        {
            await this.Navigation.PushAsync(new FindAsnPanCardYouWantToLinkPage()).ConfigureAwait(false);
        });

        _viewModel.ActionSelectVpay = new Command(async () =>
        {
            await this.Navigation.PushAsync(new Common.HaveYouTraveledWithPaymentCardPage(selectedBank)).ConfigureAwait(false);
        });

        _viewModel.ActionSelectMaestro = new Command(async () =>
        {
            await this.Navigation.PushAsync(new Common.HaveYouTraveledWithPaymentCardPage(selectedBank)).ConfigureAwait(false);
        });

        // Set last, so the bindings find all four commands already assigned.
        this.BindingContext = _viewModel;
    }
}
