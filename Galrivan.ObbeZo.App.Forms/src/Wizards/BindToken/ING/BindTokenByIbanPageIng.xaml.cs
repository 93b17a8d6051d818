/*
 * Modal page that takes its view model from the app's service provider, gives it a navigation
 * command, binds to it, and has it re-check card status whenever the page appears.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.ING;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.ING;

public partial class BindTokenByIbanPageIng : BaseModalPage
{
    private readonly BindTokenByIbanPageIngViewModel _viewModel;
        
    public BindTokenByIbanPageIng()
    {
        InitializeComponent();
            
            // GetService returns null for an unregistered type, and the lines below use _viewModel
            // without a check.
            _viewModel = Startup.ServiceProvider.GetService<BindTokenByIbanPageIngViewModel>();
            _viewModel.Initialize();
            // Navigation changes the UI, so it is run on the main thread.
            _viewModel.CardAlreadyKnownInSystemCommand = new Command(async () => await MainThread.InvokeOnMainThreadAsync(async () =>
                await Navigation.PushAndClearNavigationStackAsync(new IbanCsnAlreadyKnownPage()).ConfigureAwait(false)).ConfigureAwait(false));
            BindingContext = _viewModel;
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Runs on every appearance, so the error message is refreshed each time the page is shown
        // again.
        _viewModel.CheckCardStatusAndSetErrorMessage();
    }
}
