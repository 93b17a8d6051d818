/*
 * Lets the user pay a given amount with iDEAL, Mastercard or Visa, and starts the payment through
 * the base class. NavigatedToPage must run on each visit. It formats the amount label, clears the
 * error and loading flags, and rebuilds the three tap commands so they capture the current amount
 * and start options. Each method-specific start sets its own loading flag and refuses a debt
 * settlement that the backend says cannot start on the selected card. It reports other exceptions
 * to App Center, shows a technical error and clears the flag at the end. Mastercard and Visa both
 * use the same credit-card start.
 */
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Payment;

public class SelectPaymentMethodPageViewModel : BasePageWithStartPaymentViewModel
{
    private readonly ITransactions _transactions;
    private readonly PaymentCardWithMessageViewModel _paymentCardWithMessageViewModel;
    private bool _isIdealLoading;
    private bool _isMastercardLoading;
    private bool _isVisaLoading;

    public SelectPaymentMethodPageViewModel(
        PaymentCardWithMessageViewModel paymentCardWithMessageViewModel,
        ITransactions transactions,
        IBrowserActionService browserActionService,
        IAnalyticsService analyticsService,
        IDeviceInfoService deviceInfoService
        )
        : base(paymentCardWithMessageViewModel, transactions, browserActionService, analyticsService, deviceInfoService)
    {
        _transactions = transactions;
        _paymentCardWithMessageViewModel = paymentCardWithMessageViewModel;
    }

    /// <summary>
    /// Plain auto-properties, so setting the label or the commands raises no change notification;
    /// NavigatedToPage assigns them.
    /// </summary>
    public string AmountLabel { get; set; }

    public ICommand IdealTappedCommand { get; set; }
    public ICommand MastercardTappedCommand { get; set; }
    public ICommand VisaTappedCommand { get; set; }

    public bool IsIdealLoading
    {
        get => _isIdealLoading;
        set => SetProperty(ref _isIdealLoading, value);
    }

    public bool IsMastercardLoading
    {
        get => _isMastercardLoading;
        set => SetProperty(ref _isMastercardLoading, value);
    }

    public bool IsVisaLoading
    {
        get => _isVisaLoading;
        set => SetProperty(ref _isVisaLoading, value);
    }

    public void NavigatedToPage(Amount amountToPay, StartPaymentOptions startPaymentOptions)
    {
        // The page shows what is charged. Cents are shown only when the fraction is non-zero.
        var formatted = amountToPay.AmountToPay.Format(new MoneyFormatOptions(CentFormat.IncludeCentsOnNonZeroFractional));
        // AmountPay is a format string that takes the formatted amount as its single argument.
        AmountLabel = string.Format(System.Globalization.CultureInfo.CurrentUICulture, AppResources.AmountPay, formatted);

        // Resets the error and loading state left over from an earlier visit.
        ErrorMessage = string.Empty;
        IsIdealLoading = false;
        IsMastercardLoading = false;
        IsVisaLoading = false;

        // Each command captures the amount and options of this visit, and a later visit replaces
        // all three commands.
        IdealTappedCommand = new Microsoft.Maui.Controls.Command(async () =>
            await StartNewIdealPaymentAsync(startPaymentOptions, amountToPay).ConfigureAwait(false)
        );

        MastercardTappedCommand = new Microsoft.Maui.Controls.Command(async () =>
            await StartMastercardPaymentAsync(startPaymentOptions, amountToPay).ConfigureAwait(false)
        );

        VisaTappedCommand = new Microsoft.Maui.Controls.Command(async () =>
            await StartVisaPaymentAsync(startPaymentOptions, amountToPay).ConfigureAwait(false)
        );
    }

    public async Task StartNewIdealPaymentAsync(StartPaymentOptions options, Amount amount)
    {
        // The flag is set before the debt check, so the loading state also covers that backend
        // call.
        IsIdealLoading = true;

        try
        {
            // When this returns true, the check has already set ErrorMessage, and the finally
            // block still clears the loading flag.
            if (await IsUnableToStartDebtTransactionAsync(options))
                return;

            await StartIdealPaymentAsync(options, amount).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            // The exception is reported to App Center crash tracking, and the page shows only a
            // generic message.
            Crashes.TrackError(e);
            ErrorMessage = AppResources.TechnicalError;
        }
        finally
        {
            IsIdealLoading = false;
        }
    }

    private async Task StartMastercardPaymentAsync(StartPaymentOptions options, Amount amount)
    {
        IsMastercardLoading = true;

        try
        {
            if (await IsUnableToStartDebtTransactionAsync(options))
                return;

            // Mastercard and Visa both start a credit-card payment; only the loading flag differs.
            await StartCreditCardPaymentAsync(options, amount).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            Crashes.TrackError(e);
            ErrorMessage = AppResources.TechnicalError;
        }
        finally
        {
            IsMastercardLoading = false;
        }
    }

    private async Task StartVisaPaymentAsync(StartPaymentOptions options, Amount amount)
    {
        IsVisaLoading = true;

        try
        {
            if (await IsUnableToStartDebtTransactionAsync(options))
                return;

            await StartCreditCardPaymentAsync(options, amount).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            Crashes.TrackError(e);
            ErrorMessage = AppResources.TechnicalError;
        }
        finally
        {
            IsVisaLoading = false;
        }
    }

    /// <summary>
    /// Returns true only for a SettleDebt payment that the backend says cannot start on the
    /// selected card. For example, SettleDebt with a backend answer of false sets the error and
    /// returns true, while any other option returns false without calling the backend.
    /// </summary>
    private async Task<bool> IsUnableToStartDebtTransactionAsync(StartPaymentOptions options)
    {
        // The variable first means "this is a debt payment" and is then narrowed to "a debt
        // payment that cannot start".
        var isDebtOptions = options == StartPaymentOptions.SettleDebt;
        if (isDebtOptions)
        {
            // Needs a selected payment card, because its Xbot identifies the token being checked.
            isDebtOptions = !await _transactions.GetIsAbleToStartDebtTransactionOnTokenAsync(_paymentCardWithMessageViewModel.SelectedPaymentCard.Xbot);
        }

        if (isDebtOptions)
        {
            ErrorMessage = AppResources.DebtPaymentTapTermDescription;
            return true;
        }

        return false;
    }
}
