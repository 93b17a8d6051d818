/*
 * Sets up the details step of the balance withdrawal wizard for a chosen amount. The constructor
 * gets its view model from the app's service provider, binds it, and gives it the amount and a
 * next-step command that opens the completion page with that amount.
 */
using System.ComponentModel.DataAnnotations;

using CommunityToolkit.Mvvm.Input;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Accessibility;

using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.WithdrawBalance;
using Galrivan.ObbeZo.App.Shared.Extensions;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.WithdrawBalance;

public partial class WithdrawBalanceEnterDetailsPage : BaseModalPage
{
    public WithdrawBalanceEnterDetailsPage(Money selectedAmount)
    {
        var viewModel = Startup.ServiceProvider.GetService<WithdrawBalanceEnterDetailsPageViewModel>()!;
        
        BindingContext = viewModel;
        viewModel.Amount = selectedAmount;

        // The command reads Amount when it runs, not when it is built, so any later change to the
        // view model's amount reaches the completion page.
        viewModel.NextPageCommand = new AsyncRelayCommand(async () =>
        {
            await Navigation.PushAndClearNavigationStackAsync(new WithdrawBalanceCompletedPage(viewModel.Amount));
        });

        InitializeComponent();            
    }
}
