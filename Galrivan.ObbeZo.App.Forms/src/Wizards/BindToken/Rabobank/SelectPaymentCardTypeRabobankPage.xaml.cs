/*
 * Resolves the page's view model from the app's service provider, gives it two commands that push
 * the next wizard pages, then binds the page to it.
 */
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Rabobank;
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Rabobank;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SelectPaymentCardTypeRabobankPage : ModalPage, IRequirePaymentCardRefresh
{
    
    private readonly SelectPaymentCardTypeRabobankPageViewModel _viewModel;

    public SelectPaymentCardTypeRabobankPage(Banks selectedBank):base(true)
	{
        InitializeComponent();
        // Startup.ServiceProvider must already be built; a null result here would fail on the next
        // line.
        _viewModel = Startup.ServiceProvider.GetService<SelectPaymentCardTypeRabobankPageViewModel>();
        // Only this page gets selectedBank, which the closure captures.
        _viewModel.OpenWhatLogoIsOnYourRabobankPaymentCardPage = new Command(async () =>
        {
            await this.Navigation.PushAsync(new WhatLogoIsOnYourRabobankPaymentCardPage(selectedBank), true)
                .ConfigureAwait(false);
        });
        _viewModel.OpenHaveYouTraveledWithDigitalPaymentCardPage = new Command(async () =>
        {
            await this.Navigation.PushAsync(new HaveYouTraveledWithDigitalPaymentCardPage(), true)
                .ConfigureAwait(false);
        });
        
        // Set last so bindings see both commands already assigned.
        BindingContext = _viewModel;
    }
}
