/*
 * Resolves the page's view model from the app's service provider, gives it two commands that push
 * further wizard pages with animation, and then makes it the binding context. One command passes
 * on the bank given to the constructor, the other takes no arguments.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Other;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Other;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SelectPaymentCardTypeOtherPage : IRequirePaymentCardRefresh
{
    private readonly SelectPaymentCardTypeOtherPageViewModel _viewModel;

    public SelectPaymentCardTypeOtherPage(Banks selectedBank) : base(true)
    {
        InitializeComponent();
        // GetService returns null when the view model is not registered, and the command
        // assignments below would then throw.
        _viewModel = Startup.ServiceProvider.GetService<SelectPaymentCardTypeOtherPageViewModel>();

        // The lambda captures selectedBank, so every run of this command opens the page for the
        // bank given at construction.
        _viewModel.OpenFindDigitsOnCardYouWantToLinkPage = new Command(
            async () =>
                await Navigation
                    .PushAsync(
                        new FindDigitsOnCardYouWantToLinkPage(selectedBank),
                        true
                    )
                    .ConfigureAwait(false)
        );

        _viewModel.OpenHaveYouTraveledWithDigitalPaymentCardPage = new Command(
            async () =>
                await Navigation
                    .PushAsync(
                        new HaveYouTraveledWithDigitalPaymentCardPage(),
                        true
                    )
                    .ConfigureAwait(false)
        );

        // Set after both commands are assigned, so the bindings read the commands already in
        // place.
        BindingContext = _viewModel;
    }
}
