/*
 * Modal page that resolves its view model from the app's service provider, initializes it, and
 * gives it a command that replaces the navigation stack with IbanCsnAlreadyKnownPage. It binds the
 * view model and re-checks the card status each time the page appears.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Rabobank;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Rabobank;

public partial class BindTokenByIbanPageRaboBank : BaseModalPage
{
    private readonly BindTokenByIbanPageRaboBankViewModel _viewModel;

    public BindTokenByIbanPageRaboBank()
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<BindTokenByIbanPageRaboBankViewModel>();
        _viewModel.Initialize();

        // Navigation runs through the main thread whatever thread invokes the command.
        _viewModel.CardAlreadyKnownInSystemCommand = new Command(async () =>
            await MainThread.InvokeOnMainThreadAsync(
                    async () => await Navigation.PushAndClearNavigationStackAsync(new IbanCsnAlreadyKnownPage())
                                    .ConfigureAwait(false))
                .ConfigureAwait(false));
        // Set after the command is assigned, so bindings pick up the finished view model.
        BindingContext = _viewModel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Runs on every appearance, including returns to this page, not just once after
        // construction.
        _viewModel.CheckCardStatusAndSetErrorMessage();
    }
}
