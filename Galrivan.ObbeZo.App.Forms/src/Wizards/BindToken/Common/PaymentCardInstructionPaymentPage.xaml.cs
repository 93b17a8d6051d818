/*
 * Modal page that takes its view model from the app's service provider, gives it a finish command
 * that pops this page from the modal stack, then binds to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Common;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PaymentCardInstructionPaymentPage : BaseModalPage, IRequirePaymentCardRefresh
{
    private readonly PaymentCardInstructionPaymentPageViewModel _viewModel;

    public PaymentCardInstructionPaymentPage()
    {
        InitializeComponent();
        // The view model must be registered in the provider, because GetService returns null
        // otherwise and the next line would throw.
        _viewModel = Startup.ServiceProvider.GetService<PaymentCardInstructionPaymentPageViewModel>();
        _viewModel.ActionFinish = new Command(async () =>
        {
            await Navigation.PopModalSafeAsync(true).ConfigureAwait(false);
        });
        // Set last so that bindings already see the ActionFinish command.
        BindingContext = _viewModel;
    }
}
