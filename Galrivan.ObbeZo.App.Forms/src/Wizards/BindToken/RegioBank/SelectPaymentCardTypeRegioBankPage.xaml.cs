/*
 * Shows a modal step in which the user picks a payment card type for a previously chosen bank. The
 * constructor gets its view model from the app service provider, gives it two navigation commands,
 * then binds it to the page.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.RegioBank;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.RegioBank;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SelectPaymentCardTypeRegioBankPage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly SelectPaymentCardTypeRegioBankPageViewModel _viewModel;

    public SelectPaymentCardTypeRegioBankPage(Banks selectedBank) : base(true)
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<SelectPaymentCardTypeRegioBankPageViewModel>();

        // Passes the bank chosen earlier on to the card-logo page.
        _viewModel.OpenHaveYouTraveledWithPaymentCardPage = new Command(async () =>
        {
            await Navigation
                .PushAsync(new WhatLogoIsOnYourCardPageRegioBank(selectedBank))
                .ConfigureAwait(false);
        });
        _viewModel.OpenHaveYouTraveledWithDigitalPaymentCardPage = new Command(async () =>
        {
            await Navigation
                .PushAsync(new HaveYouTraveledWithDigitalPaymentCardPage())
                .ConfigureAwait(false);
        });
        
        // Set last, so the first binding already sees both commands.
        BindingContext = _viewModel;
    }
}
