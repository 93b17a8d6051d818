/*
 * Code-behind for a ModalPage that resolves its view model from the app's service provider, gives
 * it a next-button command that pushes the bank's IBAN token-binding page, and then binds the view
 * to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Rabobank;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Rabobank;

public partial class FindRabobankIbanCardYouWantToLinkPage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly FindRabobankIbanCardYouWantToLinkPageViewModel _viewModel;

    public FindRabobankIbanCardYouWantToLinkPage() 
        : base(true)
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<FindRabobankIbanCardYouWantToLinkPageViewModel>()!;

        _viewModel.NextButtonClickCommand = new Command(async () =>
        {
            await Navigation.PushAsync(new BindTokenByIbanPageRaboBank(),true).ConfigureAwait(false);
        });
        
        // Set last so that bindings read the view model with its command already assigned.
        BindingContext = _viewModel;
    }
}
