/*
 * Builds a modal wizard page whose view model comes from the app's service provider and whose next
 * command pushes the IBAN binding page, then binds that view model.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.ING;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.ING;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FindCardYouWantToAddPageIng : Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts.ModalPage, IRequirePaymentCardRefresh
{
    private readonly FindCardYouWantToAddPageIngViewModel _viewModel;

    public FindCardYouWantToAddPageIng() : base(true)
    {
        InitializeComponent();

        // GetService returns null when the type is unregistered, and the command assignment below
        // would then throw.
        _viewModel = Startup.ServiceProvider.GetService<FindCardYouWantToAddPageIngViewModel>();
        // The command is assigned before BindingContext so bindings read it when the context
        // attaches.
        _viewModel.NextButtonClickCommand = new Command(async () =>
        {
            await Navigation
                .PushAsync(new BindTokenByIbanPageIng(), true)
                .ConfigureAwait(false);
        });

        BindingContext = _viewModel;
    }
}
