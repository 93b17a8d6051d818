/*
 * Builds a modal overview page that gets its view model from the app's service provider and fills
 * it either from card details plus a recharge amount or from transaction details. It then wires
 * the view model's edit and pay actions to navigation onto other wizard pages. The commands read
 * view model properties when they run, so each pushed page gets the current values.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Payment;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

[ExcludeFromCodeCoverage]
public partial class OvPasOverviewPage : BaseModalPage
{
    private readonly OvPasOverviewPageViewModel _viewModel;

    public OvPasOverviewPage(OvPasDetails? ovPasDetails, Money? rechargeBalanceAmount, TransactionDetails? transactionDetails = null)
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetRequiredService<OvPasOverviewPageViewModel>();

        // Card details win only when both values are present; a card without an amount falls
        // through to transaction details, and if neither applies the view model is not
        // initialized.
        if (ovPasDetails is not null && rechargeBalanceAmount.HasValue)
        {
            _viewModel.Initialize(ovPasDetails, rechargeBalanceAmount.Value);
        }
        else if (transactionDetails is not null)
        {
            _viewModel.Initialize(transactionDetails);
        }

        _viewModel.ActionEditRechargeBalance = new AsyncRelayCommand(async () => await Navigation
            .PushAsync(new OvPasRechargeBalancePage(false,_viewModel.OvPasDetails))
            .ConfigureAwait(false));
        
         // Unlike the recharge edit, this and the name edit clear the navigation stack, so back
         // navigation does not return to this overview.
         _viewModel.ActionEditPersonalInformation = new AsyncRelayCommand(async () => await Navigation
                 .PushAndClearNavigationStackAsync(new OvPasDetailsFormPage(true, _viewModel.BalanceRechargeAmount, _viewModel.OvPasDetails))
                    .ConfigureAwait(false));

        _viewModel.ActionEditName = new AsyncRelayCommand(async () => await Navigation
            .PushAndClearNavigationStackAsync(new AddPhysicalOvPasCardNamePage(_viewModel.OvPasDetails, true))
            .ConfigureAwait(false));
        
        _viewModel.ActionOvPasPay = new AsyncRelayCommand(async () =>
        {
            // The payment session save is started before moving on to payment method selection,
            // which gets the recharge amount and the total together.
            _viewModel.SavePaymentSessionCommand.Execute(null);
            // Handle OV pas pay action
            await Navigation.PushAsync(new SelectPaymentMethodPage(new Amount(_viewModel.BalanceRechargeAmount, _viewModel.TotalAmount), StartPaymentOptions.BuyPhysicalOvPas)).ConfigureAwait(false);
        });

        BindingContext = _viewModel;
    }
}
