/*
 * Modal wizard page that asks whether a payment card has already been used for travel. It resolves
 * its view model from the app's service provider, passes it the card type, and wires the view
 * model's two answer commands to push the next wizard page.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PaymentCardAlreadyTraveledCheckPage : BaseModalPage, IRequirePaymentCardRefresh
{
    private readonly PaymentCardAlreadyTraveledCheckPageViewModel _viewModel;
    
    public PaymentCardAlreadyTraveledCheckPage(CardType cardType)
    {
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<PaymentCardAlreadyTraveledCheckPageViewModel>();
        _viewModel.CardType = cardType;
        
        _viewModel.ActionDidNotTravel = new Command(async () =>
        {
            // IbanKoppelenEnabled is read each time the command runs, not when the page is built,
            // so a later change to it takes effect.
            if (cardType == CardType.OvChipKaart && _viewModel.IbanKoppelenEnabled)
            {
                // show the debit card type page
                await Navigation.PushAsync(new DebitCardWhatTypePage()).ConfigureAwait(false);
            }
            else
            {
                await Navigation.PushAsync(new PaymentCardInstructionTapPage(cardType)).ConfigureAwait(false);
            }
        });
        _viewModel.ActionDidTravel = new Command(async () => await Navigation.PushAsync(new PaymentCardLookupPaymentPage()).ConfigureAwait(false));
        
        // Set after both commands are assigned, so the page's bindings find them when they are
        // first evaluated.
        BindingContext = _viewModel;
    }
}
