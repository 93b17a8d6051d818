/*
 * Modal page that resolves and initializes its view model from the app's service provider, gives
 * it a command that navigates to IbanCsnAlreadyKnownPage, and rechecks the card status whenever
 * the page appears.
 */
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.App.Shared.Extensions;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Common;

public partial class BindTokenByIbanPage : BaseModalPage
{
    private readonly BindTokenByIbanPageViewModel _viewModel;

    public BindTokenByIbanPage()
    {
        InitializeComponent();

        // If the view model is not registered, GetService returns null and the next line throws.
        _viewModel = Startup.ServiceProvider.GetService<BindTokenByIbanPageViewModel>()!;
        _viewModel.Initialize();

        // The command is set before BindingContext, so bindings read it when the context is
        // assigned.
        _viewModel.CardAlreadyKnownInSystemCommand = new Command(async () =>
        {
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

        // This runs on every appearance, including returns to this page, so the error message
        // reflects the current card status.
        _viewModel.CheckCardStatusAndSetErrorMessage();
    }
}
