/*
 * Code-behind for a modal help page that gets its view model from the app's service provider,
 * gives it a finish command that closes this modal, and binds the page to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class PaymentReceiptOverviewHelpPage : BaseModalPage
{
    private readonly PaymentReceiptOverviewHelpPageViewModel _viewModel;

    public PaymentReceiptOverviewHelpPage()
    {
        // Builds the XAML-defined elements before the view model is attached as the binding
        // context.
        InitializeComponent();

        // Initialize the ViewModel
        _viewModel = Startup.ServiceProvider.GetService<PaymentReceiptOverviewHelpPageViewModel>();

        // Set close action
        _viewModel.ActionFinish = new Command(async () =>
        {
            await Navigation.PopModalSafeAsync(true).ConfigureAwait(false);
        });

        // DataContext
        BindingContext = _viewModel;
    }
}
