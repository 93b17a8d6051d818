/*
 * Shows the explanation step of the card-details wizard and binds it to a view model taken from
 * the service provider. Its next-page command pops this page with Navigation.PopAsync, so the user
 * returns to the page underneath instead of moving to a new one.
 */
using AccountDataExplanationPageViewModel = Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails.AccountDataExplanationPageViewModel;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation;
using Command = Microsoft.Maui.Controls.Command;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CardDetails;

[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AccountDataExplanationPage : BaseModalPageNoCancel
{
    private readonly AccountDataExplanationPageViewModel _viewModel;

    public AccountDataExplanationPage()
    {
        InitializeComponent();
        // GetService returns null for an unregistered type, so the view model must be registered
        // or the next line throws.
        _viewModel = Startup.ServiceProvider.GetService<AccountDataExplanationPageViewModel>();
        _viewModel.NextPageCommand = new Command(async void () =>
        {
            await Navigation.PopAsync();
        });
        BindingContext = _viewModel;
    }
}
