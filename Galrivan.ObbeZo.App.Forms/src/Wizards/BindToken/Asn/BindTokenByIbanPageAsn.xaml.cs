/*
 * Modal page that takes its view model from the app's service provider, initializes it, and binds
 * the page to it. A command on the view model replaces the navigation stack with
 * IbanCsnAlreadyKnownPage on the main thread. Each time the page appears, the view model re-checks
 * the card status.
 */
using System.CodeDom.Compiler;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Asn;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Asn;

public partial class BindTokenByIbanPageAsn : BaseModalPage
{
    private readonly BindTokenByIbanPageAsnViewModel _viewModel;

    public BindTokenByIbanPageAsn()
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<BindTokenByIbanPageAsnViewModel>();

        _viewModel.Initialize();
        _viewModel.CardAlreadyKnownInSystemCommand = new Command(CardAlreadyKnownInSystem);
        
        // The navigation is marshalled onto the main thread because the command may be raised from
        // another thread.
        async void CardAlreadyKnownInSystem(object obj) =>
            await MainThread.InvokeOnMainThreadAsync(async () => await Navigation.PushAndClearNavigationStackAsync(new IbanCsnAlreadyKnownPage()).ConfigureAwait(false)).ConfigureAwait(false);

        BindingContext = _viewModel;
    }
    
    protected override void OnAppearing()
    {
        base.OnAppearing();
        // This runs on every appearance, so the error message is refreshed when the user returns
        // to this page.
        _viewModel.CheckCardStatusAndSetErrorMessage();
    }
}
