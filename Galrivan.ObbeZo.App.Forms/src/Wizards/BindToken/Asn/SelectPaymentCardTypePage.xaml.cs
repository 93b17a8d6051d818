/*
 * Builds a wizard page that takes its view model from the app's service provider, gives it two
 * commands that each build a page and push it onto the navigation stack, and binds to it. The
 * selected bank is captured so the logo page gets it.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Asn;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Asn;
using Page = Microsoft.Maui.Controls.Page;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Asn;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SelectPaymentCardTypePage : IRequirePaymentCardRefresh
{
    private readonly SelectPaymentCardTypePageViewModel _viewModel;

    public SelectPaymentCardTypePage(Banks selectedBank)
        : base(true)
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<SelectPaymentCardTypePageViewModel>();

        // The factory runs only when the command executes, so each tap builds a new page instance.
        _viewModel.OpenWhatLogoIsOnYourPaymentCardPage = CreateNavigationCommand(() => new WhatLogoIsOnYourPaymentCardPage(selectedBank));
        _viewModel.OpenHaveYouTraveledWithDigitalPaymentCardPage = CreateNavigationCommand(() => new HaveYouTraveledWithDigitalPaymentCardPage());

        // The commands are set first, so the first binding pass already reads them.
        BindingContext = _viewModel;
    }

    private Command CreateNavigationCommand(Func<Page> pageFactory)
    {
        return new Command(async () =>
        {
            var page = pageFactory();
            await Navigation.PushAsync(page).ConfigureAwait(false);
        });
    }
}
