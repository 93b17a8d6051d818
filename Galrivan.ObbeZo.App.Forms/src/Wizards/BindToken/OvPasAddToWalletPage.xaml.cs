/*
 * Resolves the wallet view model from the service provider, hands it a command that pops this
 * modal, and blocks the hardware back button.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Shared.Extensions;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class OvPasAddToWalletPage : BaseModalPageNoCancel, IRequirePaymentCardRefresh
{
    public OvPasAddToWalletPage()
    {
        var viewModel = Startup.ServiceProvider.GetRequiredService<OvPasWalletViewModel>();
        BindingContext = viewModel;

        // Set before InitializeComponent, so the command already exists when the XAML bindings are
        // first evaluated.
        viewModel.ClosePage = new AsyncRelayCommand(async () =>
        {
            await ClosePageAsync();
        });

        InitializeComponent();
        
        // Must follow InitializeComponent, which creates GoogleWalletButton; its own view model
        // replaces the page context it would inherit.
        GoogleWalletButton.BindingContext = Startup.ServiceProvider.GetRequiredService<GoogleWalletButtonViewModel>();
    }

    private Task ClosePageAsync() => Navigation.PopModalSafeAsync();

    protected override bool OnBackButtonPressed()
    {
        // Returning true marks the press as handled, so back does not dismiss the modal.
        return true;
    }
}
