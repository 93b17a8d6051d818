/*
 * Modal help page with no cancel option: it resolves its view model from the app's service
 * provider, binds to it, and makes the footer's primary button pop the page off the navigation
 * stack.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

public partial class ServiceReferenceIdHelpPage : BaseModalPageNoCancel
{
    private readonly ServiceReferenceIdHelpPageViewModel
        _serviceReferenceIdHelpPageViewModel;

    public ServiceReferenceIdHelpPage()
    {
        InitializeComponent();
        _serviceReferenceIdHelpPageViewModel = Startup.ServiceProvider.GetService<ServiceReferenceIdHelpPageViewModel>();
        BindingContext = _serviceReferenceIdHelpPageViewModel;

        // The footer's primary button is the only dismiss action wired here.
        Footer.PrimaryButtonCommand = new AsyncRelayCommand(async () => await DismissTapped());
    }

    private async Task DismissTapped()
    {
        // Nothing runs after the pop, so resuming off the UI thread touches no UI.
        await Navigation.PopAsync().ConfigureAwait(false);
    }
}
