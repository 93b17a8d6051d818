/*
 * Shows the debit-card type choice as a modal wizard page: the constructor resolves its view
 * model, wires both choices to push the next wizard step, then binds the view model.
 */
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Microsoft.Extensions.DependencyInjection;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

public partial class DebitCardWhatTypePage : BaseModalPage
{
    #region Private Attributes

    private readonly DebitCardWhatTypePageViewModel _viewModel;

    #endregion
    
    #region Constructor

    public DebitCardWhatTypePage()
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetService<DebitCardWhatTypePageViewModel>();
        // arrange action debit card
        _viewModel.ActionDebitCard = new Command(async () =>
        {
            await Navigation.PushAsync(new BindTokenByIbanPage()).ConfigureAwait(false);
        });
        // Arrange action debit card digital
        _viewModel.ActionDigitalDebitCard = new Command(async () =>
        {
            // The digital card gets the tap-instruction page with CardType.DigitalDebit, while the
            // plain debit card goes to IBAN binding.
            await Navigation.PushAsync(new PaymentCardInstructionTapPage(CardType.DigitalDebit)).ConfigureAwait(false);
        });
        // Set last, so bindings first resolve with both commands already assigned.
        BindingContext = _viewModel;
    }
    
    #endregion
}
