/*
 * Builds a modal page for a card's PAN step by taking its view model from the service provider,
 * giving it the card type, and wiring its two commands to navigation before binding it.
 */
namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Shared.Extensions;

public partial class PaymentCardPanBasePage : BaseModalPage, IRequirePaymentCardRefresh
{
    private readonly PaymentCardPanBasePageViewModel _viewModel;

    public PaymentCardPanBasePage(Implementation.Model.CardType cardType)
    {
        InitializeComponent();
        this._viewModel = Startup.ServiceProvider.GetService<PaymentCardPanBasePageViewModel>();
        this._viewModel.CardType = cardType;
        this._viewModel.Initialize();

        // Goes deeper in the wizard, passing on the same card type.
        this._viewModel.ActionDoNotHavePan = new Command(async () =>
        {
            await this.Navigation.PushAsync(new PaymentCardAlreadyTraveledCheckPage(cardType), true);
        });

        // Closes the whole modal instead of going back one page.
        this._viewModel.ActionDeleteCard = new Command(async () =>
        {
            await this.Navigation.PopModalSafeAsync(true);
        });

        // Set last, once the commands are assigned.
        this.BindingContext = this._viewModel;
    }
}
