/*
 * Hosts a modal overview page that takes its view model from the app's service provider,
 * optionally seeds it with a recharge amount, and gives it three navigation commands: go back to
 * edit the recharge balance, go back two steps to edit personal information, or move on to
 * choosing a payment method.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Payment;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DigitalOvPasOverviewPage : BaseModalPage
{
    private readonly DigitalOvPasOverviewPageViewModel _viewModel;
    
    public DigitalOvPasOverviewPage(Money? rechargeBalanceAmount = null)
    {
        InitializeComponent();
        
        _viewModel = Startup.ServiceProvider.GetService<DigitalOvPasOverviewPageViewModel>()!;

        // With no amount given, Initialize is skipped and the view model keeps whatever state it
        // resolved with.
        if (rechargeBalanceAmount != null)
        {
            _viewModel.Initialize(rechargeBalanceAmount.Value);
        }

        _viewModel.ActionEditRechargeBalance = new AsyncRelayCommand(async () =>
        {
            await Navigation.PopAsync()
                .ConfigureAwait(false);
        });

        _viewModel.ActionEditPersonalInformation = new AsyncRelayCommand(async () =>
        {
            // NavigationStack[^2] is the page just below this one. For a stack [A, B, this],
            // removing B and then popping lands on A, skipping B. Fewer than two pages makes the
            // index throw.
            Navigation.RemovePage(Navigation.NavigationStack[^2]);
            await Navigation.PopAsync()
                .ConfigureAwait(false);
        });

        _viewModel.ActionOvPasPay = new AsyncRelayCommand(async () =>
        {
            // The payment page gets the recharge amount and the total, paired as an Amount.
            await Navigation.PushAsync(
                    new SelectPaymentMethodPage(
                        new Amount(
                            _viewModel.BalanceRechargeAmount,
                            _viewModel.TotalAmount),
                        StartPaymentOptions.BuyDigitalOvPas))
                .ConfigureAwait(false);
        });

        // The binding context is assigned last, after all commands are set on the view model.
        BindingContext = _viewModel;
    }
}
