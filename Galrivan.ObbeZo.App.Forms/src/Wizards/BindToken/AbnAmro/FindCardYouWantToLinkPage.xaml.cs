/*
 * Modal page that gets its view model from the app's service provider, makes the view model's next
 * command push an IBAN binding page, then binds to it.
 */
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.AbnAmro;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.AbnAmro;

public partial class FindCardYouWantToLinkPage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly FindCardYouWantToLinkPageViewModel _viewModel;

    public FindCardYouWantToLinkPage() : base(true)
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider!.GetService<FindCardYouWantToLinkPageViewModel>()!;
        
        // Pressing next pushes a new IBAN binding page onto this page's navigation stack.
        _viewModel.NextButtonClickCommand = new Command(async () =>
        {
            await Navigation.PushAsync(new BindTokenByIbanPage()).ConfigureAwait(false);
        });
        
        // Set last, so bindings see the view model with its next command already assigned.
        BindingContext = _viewModel;
    }
}
