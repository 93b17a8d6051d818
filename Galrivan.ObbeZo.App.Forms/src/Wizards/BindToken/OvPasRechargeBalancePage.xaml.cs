using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class OvPasRechargeBalancePage : BaseModalPage
{
    private readonly OvPasRechargeBalancePageViewModel _viewModel;

    public OvPasRechargeBalancePage(bool isDigitalOvPas, OvPasDetails ovPasDetails)
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetRequiredService<OvPasRechargeBalancePageViewModel>();

        _viewModel.AddRechargeBalanceCommand = new Command(() =>
        {
            _viewModel.ChangeBalanceViewModel.CurrencyEntryViewModel.OnValidate(
                _viewModel.ChangeBalanceViewModel.CurrencyEntryViewModel.Amount,
                ValidationMoments.ValueChanged);

            if (_viewModel.ChangeBalanceViewModel.IsInvalid)
            {
                return;
            }
            
            // @note Must force the update on the UI thread otherwise the command is on the background thread and the updates to the UI thread do not update.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await HandleOvPasRechargeBalanceAsync(isDigitalOvPas, _viewModel.Amount, ovPasDetails);
            });

        });

        _viewModel.SkipRechargeBalanceCommand = new Command(() =>
        {
            // @note Must force the update on the UI thread otherwise the command is on the background thread and the updates to the UI thread do not update.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await HandleOvPasRechargeBalanceAsync(isDigitalOvPas, Money.Zero, ovPasDetails);
            });

        });
        
        BindingContext = _viewModel;
    }

    private async Task HandleOvPasRechargeBalanceAsync(bool isDigitalOvPas, Money amount, OvPasDetails ovPasDetails)
    {
        if (isDigitalOvPas)
        {
            // Skip OvPAS creation and go straight to the digital OvPAS overview page
            await Navigation.PushAsync(new DigitalOvPasOverviewPage(amount)).ConfigureAwait(continueOnCapturedContext: false);
        }
        else
        {
            // Re-push the same OvPAS details as this may be an existing OvPAS in which case it will be updated, otherwise a new one will be created.
            await Navigation.PushAsync(new OvPasOverviewPage(ovPasDetails, amount)).ConfigureAwait(continueOnCapturedContext: false);
        }
        
    }

}
