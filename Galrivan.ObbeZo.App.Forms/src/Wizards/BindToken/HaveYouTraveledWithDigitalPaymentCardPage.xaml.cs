/*
 * Asks the user a yes/no question inside a modal wizard. It resolves its view model from the app's
 * service provider, points the view model's No and Yes commands at pushes of two different next
 * pages, and then binds the view model to the page.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

public partial class HaveYouTraveledWithDigitalPaymentCardPage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly HaveYouTraveledWithDigitalPaymentCardPageViewModel _viewModel;

    public HaveYouTraveledWithDigitalPaymentCardPage() : base(true)
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetService<HaveYouTraveledWithDigitalPaymentCardPageViewModel>();

        // The commands are set before BindingContext, so the bindings find them already in place
        // when the context is applied.
        _viewModel.NoButtonClickCommand = new Command(async () =>
        {
            await Navigation.PushAsync(new TravelWithDigitalPaymentCardFirstPage()).ConfigureAwait(false);
        });

        _viewModel.YesButtonClickCommand = new Command(async () =>
        {
            // Answering yes skips the travel walkthrough and goes straight to the payment card
            // lookup page.
            await Navigation.PushAsync(new PaymentCardLookupPaymentPage()).ConfigureAwait(false);
        });

        BindingContext = _viewModel;
    }
}
