/*
 * Builds a page for choosing a payment card type. It resolves its view model from the app-wide
 * service provider, gives it two navigation commands and then binds it. Each command builds its
 * target page only when it runs and pushes it onto this page's navigation stack with animation.
 */
using SkiaSharp.Extended.UI.Controls;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Sns;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Sns;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SelectPaymentCardTypePage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly SelectPaymentCardTypePageViewModel _viewModel;

    public SelectPaymentCardTypePage(Banks selectedBank) : base(true)
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<SelectPaymentCardTypePageViewModel>();
        // The lambda captures selectedBank, so the logo page receives the bank passed to this
        // constructor.
        _viewModel.OpenWhatLogoIsOnYourPaymentCardPage = CreateNavigationCommand(() => new WhatLogoIsOnYourPaymentCardPage(selectedBank));
        _viewModel.OpenHaveYouTraveledWithDigitalPaymentCardPage = CreateNavigationCommand(() => new HaveYouTraveledWithDigitalPaymentCardPage());

        BindingContext = _viewModel;
    }
    
    private Command CreateNavigationCommand(Func<Page> pageFactory)
    {
        // ReSharper disable once AsyncVoidLambda
        return new Command(async () =>
        {
            // The factory runs on every execution, so each tap pushes a new page instance.
            var page = pageFactory();
            await Navigation.PushAsync(page, true).ConfigureAwait(false);
        });
    }
}
