/*
 * Modal page ending the balance-withdrawal wizard, which binds a service-resolved view model,
 * passes it the amount and makes closing dismiss the modal.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.WithdrawBalance;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.WithdrawBalance;

[ExcludeFromCodeCoverage]
public partial class WithdrawBalanceCompletedPage : BaseModalPage, IRequirePaymentCardRefresh
{
    public WithdrawBalanceCompletedPage(Money amount)
    {
        // GetRequiredService throws if the view model type is not registered.
        var viewModel = Startup.ServiceProvider.GetRequiredService<WithdrawBalanceCompletedViewModel>();
        BindingContext = viewModel;
    
        viewModel.CloseCommand = new AsyncRelayCommand(async () =>
        {
            await Navigation.PopModalSafeAsync();
        });

        viewModel.Amount = amount;
        // The view model is bound and given the amount before the XAML loads, so its bindings
        // start with the amount set.
        InitializeComponent();
    }
}
