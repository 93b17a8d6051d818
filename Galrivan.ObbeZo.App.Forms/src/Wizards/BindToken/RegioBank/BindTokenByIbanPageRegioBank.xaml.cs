/*
 * Modal page that resolves and initializes its view model, gives it a navigation command, binds
 * it, and asks it to check the card status whenever the page appears.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.RegioBank;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.RegioBank;

public partial class BindTokenByIbanPageRegioBank : BaseModalPage
{
    private readonly BindTokenByIbanPageRegioBankViewModel _viewModel;

    public BindTokenByIbanPageRegioBank()
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<BindTokenByIbanPageRegioBankViewModel>();
        _viewModel.Initialize();
        // The page supplies this command because it owns Navigation, and sets it before binding
        // the view model.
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

        // Runs on each appearance, so the status is rechecked when returning here.
        _viewModel.CheckCardStatusAndSetErrorMessage();
    }
}
