/*
 * Builds a modal page for recharging or withdrawing balance. It resolves its view model from the
 * app's service provider and wires that view model's help, close and next commands to page
 * navigation. The mode given at construction decides where Next leads: a recharge validates the
 * amount before opening payment method selection, and a withdrawal opens the withdrawal details
 * entry.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Payment;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.WithdrawBalance;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;

namespace Galrivan.ObbeZo.App.Forms.Pages;

[ExcludeFromCodeCoverage]
public partial class ChangeBalancePage : BaseModalPage
{
    private readonly ChangeBalancePageViewModel _viewModel;

    public ChangeBalancePage(ChangeBalanceMode mode = ChangeBalanceMode.Recharge)
    {
        // GetService returns null when the type is not registered, and the Mode assignment below
        // would then throw.
        _viewModel = Startup.ServiceProvider.GetService<ChangeBalancePageViewModel>();

        BindingContext = _viewModel;

        _viewModel.Mode = mode;

        _viewModel.OpenBalanceInformationCommand = new AsyncRelayCommand(async () =>
        {
            // The cast assumes Mode still holds a value, as it does after the constructor sets it.
            await Navigation.PushAsync(new MoreAboutBalanceHelpPage((ChangeBalanceMode)_viewModel.Mode!)).ConfigureAwait(false);
        });

        _viewModel.CloseCommand = new AsyncRelayCommand(async () =>
        {
            await Navigation.PopModalAsync();
        });

        _viewModel.NextCommand = new AsyncRelayCommand(async () =>
        {
            if (_viewModel.Mode == ChangeBalanceMode.Recharge)
            {
                // Validating as if focus were lost checks an amount the user never left the field
                // on, so IsInvalid is current when read below.
                _viewModel.ChangeBalanceViewModel.CurrencyEntryViewModel.OnValidate(_viewModel.ChangeBalanceViewModel.SelectedAmount, ValidationMoments.FocusLost);

                if (_viewModel.ChangeBalanceViewModel.IsInvalid)
                {
                    return;
                }

                // Logging and saving the payment session run only once validation has passed.
                _viewModel.LogButtonPressedCommand.Execute(null);
                _viewModel.SavePaymentSessionForLaterChecksCommand.Execute(null);
                await Navigation.PushAsync(new SelectPaymentMethodPage(new Amount(_viewModel.ChangeBalanceViewModel.SelectedAmount), StartPaymentOptions.RechargeBalance)).ConfigureAwait(false);
            }
            else
            {
                // This branch passes the selected amount on without validating it here.
                await Navigation.PushAsync(new WithdrawBalanceEnterDetailsPage(_viewModel.ChangeBalanceViewModel.SelectedAmount));
            }
        });

        InitializeComponent();

        _viewModel.PageLoadedCommand.Execute(null);

    }

}
