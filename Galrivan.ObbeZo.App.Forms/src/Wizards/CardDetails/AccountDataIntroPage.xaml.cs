/*
 * Shows the entry page of the card-details wizard. It receives the identifier of a payment method
 * and hands it to its view model. Its next-page command pushes a new CreateAccountDataPage onto
 * the navigation stack.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation;
using AccountDataIntroPageViewModel = Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails.AccountDataIntroPageViewModel;
using Command = Microsoft.Maui.Controls.Command;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CardDetails;

[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AccountDataIntroPage : BaseModalPage
{
    private readonly AccountDataIntroPageViewModel _viewModel;

    public AccountDataIntroPage(Guid paymentMethodGuid)
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetService<AccountDataIntroPageViewModel>();
        // Initialize runs with the Guid before the view model becomes the BindingContext, so the
        // first binding pass sees the initialized state.
        _viewModel.Initialize(paymentMethodGuid);
        _viewModel.NextPageCommand = new Command(async void () =>
        {
            await Navigation.PushAsync(new CreateAccountDataPage());
        });
        BindingContext = _viewModel;
    }
}
