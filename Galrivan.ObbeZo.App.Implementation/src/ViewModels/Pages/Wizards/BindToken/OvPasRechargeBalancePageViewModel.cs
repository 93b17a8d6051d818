/*
 * Backs the OvPas balance recharge step. A ChangeBalanceViewModel, bounded by the minimum and
 * maximum top-up amounts from options, holds the chosen amount, and this class derives the pay
 * button's visibility and text from it. The child's AmountChangedCommand refreshes both derived
 * properties, and Reset sets the amount back to zero.
 */
using System;
using Galrivan.ObbeZo.App.Content;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;
using System.Windows.Input;
using System.Globalization;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken
{
    public partial class OvPasRechargeBalancePageViewModel : BasePageViewModel
    {
        private readonly OvPasOptions _ovPasOptions;

        /// <summary>
        /// Both bounds are rebuilt from options on each read; the constructor reads them once to
        /// set up the child.
        /// </summary>
        private Money MinimalRechargeAmount => Money.FromCents(_ovPasOptions.MinTopUpBalanceAmountInCents);

        private Money MaximumRechargeAmount => Money.FromCents(_ovPasOptions.MaxTopUpBalanceAmountInCents);

        public ChangeBalanceViewModel ChangeBalanceViewModel { get; }

        public ICommand AddRechargeBalanceCommand { get; set; }

        public ICommand SkipRechargeBalanceCommand { get; set; }

        /// <summary>
        /// Hidden for a zero amount or while the child reports the input invalid.
        /// </summary>
        public bool PayButtonVisible => ChangeBalanceViewModel.SelectedAmount > Money.Zero && !ChangeBalanceViewModel.IsInvalid;

        /// <summary>
        /// Formats the child's decimal Value as euros, while visibility and Amount use
        /// SelectedAmount.
        /// </summary>
        public string PayButtonText => string.Format(CultureInfo.CurrentCulture, AppResources.Wizard_BindToken_OvPasRechargeBalancePage_rechargeBalance, FormattedMoney(ChangeBalanceViewModel.Value));

        private static string FormattedMoney(decimal amount)
        {
            var formatOptions = new MoneyFormatOptions(CentFormat.IncludeCentsOnNonZeroFractional, false, true);
            return Money.FromEuro(amount).Format(formatOptions);
        }

        public Money Amount => ChangeBalanceViewModel.SelectedAmount;

        public OvPasRechargeBalancePageViewModel(IOptions<OvPasOptions> ovPasOptions, IAnalyticsService analyticsService)
            :base(analyticsService)
        {
            // Throws ArgumentNullException when the options wrapper or its Value is null.
            _ovPasOptions = (ovPasOptions != null ? ovPasOptions.Value : null) ?? throw new ArgumentNullException(nameof(ovPasOptions));

            ChangeBalanceViewModel = new ChangeBalanceViewModel(MinimalRechargeAmount, MaximumRechargeAmount, ChangeBalanceMode.Recharge)
            {
                AmountChangedCommand = new Command(() =>
                {
                    // Both properties read the child's state, so they must be re-raised whenever
                    // its amount changes.
                    OnPropertyChanged(nameof(PayButtonText));
                    OnPropertyChanged(nameof(PayButtonVisible));
                })
            };
        }

        public void Reset()
        {
            ChangeBalanceViewModel.CurrencyEntryViewModel.Amount = Money.Zero;
        }
    }
}
