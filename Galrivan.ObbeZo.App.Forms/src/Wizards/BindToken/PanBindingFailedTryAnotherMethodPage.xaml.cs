/*
 * Page shown when a card-number binding fails in the token-binding wizard. It resolves its view
 * model from the app's service provider, gives it a finish command that closes this modal, and
 * binds to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

public partial class PanBindingFailedTryAnotherMethodPage : BaseModalPage, IRequirePaymentCardRefresh
{
    // ViewModel
    private readonly PanBindingFailedTryAnotherMethodPageViewModel _viewModel;

    // Constructors
    public PanBindingFailedTryAnotherMethodPage()
    {
        // Initialize the view
        InitializeComponent();
        
        // Initialize the ViewModel
        _viewModel = Startup.ServiceProvider.GetService<PanBindingFailedTryAnotherMethodPageViewModel>();
        // Assigned before BindingContext is set, so the command is already in place when bindings
        // first read the view model.
        _viewModel.ActionFinish = new Command(async () =>
        {
            // Nothing runs after this await, so ConfigureAwait(false) resuming off the UI thread
            // touches no UI state.
            await Navigation.PopModalSafeAsync(true).ConfigureAwait(false);
        });
        
        // Set the binding context to the ViewModel
        BindingContext = _viewModel;
    }
}
