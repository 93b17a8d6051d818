/*
 * Modal page showing a recharged balance: it closes by popping the modal, and it fills its view
 * model with the balance and clears the payment session before binding.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.RechargeBalance;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.RechargeBalance;

public partial class ShowRechargedBalancePage : BaseModalPageNoCancel, IRequirePaymentCardRefresh
{
    public ShowRechargedBalancePage(decimal balance)
    {
        CloseCommand = new Command(async () => await Navigation.PopModalSafeAsync());
        InitializeComponent();
        var viewModel = Startup.ServiceProvider.GetService<ShowRechargedBalancePageViewModel>();
        viewModel.Balance = balance;
        viewModel.ClearPaymentSession();
        // Balance and the session clearing are done before BindingContext is set, so the bindings
        // first read the final balance.
        BindingContext = viewModel;
    }

    public Command CloseCommand { get; }
}
