/*
 * Shows a modal page with card-tap instructions for one card type. The constructor resolves the
 * page's view model from the app's service provider, sets its card type, wires its finish command
 * to close this modal, and binds the page to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

public partial class PaymentCardInstructionTapPage
    : BaseModalPage,
        IRequirePaymentCardRefresh
{
    private readonly PaymentCardInstructionTapPageViewModel _viewModel;

    public PaymentCardInstructionTapPage(CardType cardType)
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<PaymentCardInstructionTapPageViewModel>();
        _viewModel.CardType = cardType;
        _viewModel.ActionFinish = new Command(async () =>
        {
            await Navigation.PopModalSafeAsync(true).ConfigureAwait(false);
        });
        // The binding context is assigned last, so bindings first see the view model with the card
        // type and finish command already set.
        BindingContext = _viewModel;
    }
}
