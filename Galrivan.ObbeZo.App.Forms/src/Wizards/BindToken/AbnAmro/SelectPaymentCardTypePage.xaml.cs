/*
 * Modal wizard page that gets its view model from the app-wide service provider, assigns the view
 * model's two navigation commands so each pushes the next wizard page, and then makes the view
 * model the page's binding context.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.AbnAmro;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.AbnAmro;

public partial class SelectPaymentCardTypePage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly SelectPaymentCardTypePageViewModel _viewModel;

    public SelectPaymentCardTypePage(Banks selectedBank) : base(true)
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<SelectPaymentCardTypePageViewModel>();

        // The bank passed to the constructor is captured here and handed on to the physical-card
        // page; the digital-card page is created without it.
        _viewModel.OpenHaveYouTraveledWithPaymentCardPage = new Command(async void () =>
        {
            await Navigation.PushAsync(
                new HaveYouTraveledWithPaymentCardPage(selectedBank)).ConfigureAwait(false);
        });

        _viewModel.OpenHaveYouTraveledWithDigitalPaymentCardPage = new Command(async void () =>
        {
            await Navigation.PushAsync(new HaveYouTraveledWithDigitalPaymentCardPage()).ConfigureAwait(false);
        });

        BindingContext = _viewModel;
    }
}
