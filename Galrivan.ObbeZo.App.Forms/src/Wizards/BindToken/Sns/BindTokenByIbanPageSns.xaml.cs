/*
 * Hosts an IBAN-based token binding step as a modal page whose state and logic live in a view
 * model resolved from the app's service provider. The page supplies the view model's navigation
 * command and re-runs the card status check each time it appears.
 */
using CommunityToolkit.Maui;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Sns;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Sns;

public partial class BindTokenByIbanPageSns : BaseModalPage
{
    private readonly BindTokenByIbanPageSnsViewModel _viewModel;

    public BindTokenByIbanPageSns()
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<BindTokenByIbanPageSnsViewModel>();
        _viewModel.Initialize();

        // Assigned before BindingContext is set, so bindings read this command as soon as they
        // attach.
        _viewModel.CardAlreadyKnownInSystemCommand = new Command(async () =>
        {
            // Wrapped in MainThread so the navigation runs on the UI thread whichever thread
            // executes the command.
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                await Navigation.PushAndClearNavigationStackAsync(new IbanCsnAlreadyKnownPage()).ConfigureAwait(false);
            }).ConfigureAwait(false);
        });

        BindingContext = _viewModel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Runs on every appearance, not only at construction, so the status is checked again when
        // the user returns to this page.
        _viewModel.CheckCardStatusAndSetErrorMessage();
    }
}
