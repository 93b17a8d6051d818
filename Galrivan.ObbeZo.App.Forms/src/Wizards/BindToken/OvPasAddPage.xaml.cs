/*
 * Modal page that takes its view model from the app's service provider, gives it the command for
 * moving on to the card-naming page, and binds to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class OvPasAddPage : BaseModalPage
{
    private readonly OvPasAddPageViewModel _viewModel;

    public OvPasAddPage()
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<OvPasAddPageViewModel>();
        // The command is set before the binding context, so bindings find it already in place when
        // they first read the view model.
        _viewModel.GotoNextPage = new Command(async () =>
        {
            await Navigation.PushAndClearNavigationStackAsync(new PaymentCardPersonalizeNamePage(), true).ConfigureAwait(false);
        });

        BindingContext = _viewModel;

    }
}
