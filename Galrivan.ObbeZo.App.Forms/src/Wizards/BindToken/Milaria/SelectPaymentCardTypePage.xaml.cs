/*
 * Modal wizard page that resolves its view model from the app's service provider, gives it two
 * commands that push further wizard pages, then binds it as its context.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Milaria;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Milaria;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SelectPaymentCardTypePage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly SelectPaymentCardTypePageViewModel _viewModel;

    public SelectPaymentCardTypePage() : base(true)
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetService<SelectPaymentCardTypePageViewModel>();
        // The commands are set before BindingContext so bindings find them on first evaluation;
        // GetService returns null for an unregistered view model, which makes this line throw.
        _viewModel.OpenHaveYouTraveledWithPaymentCardPage = CreateNavigationCommand<FindCardYouWantToLinkPage>();
        _viewModel.OpenHaveYouTraveledWithDigitalPaymentCardPage = CreateNavigationCommand<HaveYouTraveledWithDigitalPaymentCardPage>();
        BindingContext = _viewModel;
    }

    private Command CreateNavigationCommand<TPage>() where TPage : Page, new()
    {
        // Each run builds a fresh TPage and pushes it with animation.
        return new Command(async () =>
        {
            var page = new TPage();
            await Navigation.PushAsync(page, true).ConfigureAwait(false);
        });
    }
}
