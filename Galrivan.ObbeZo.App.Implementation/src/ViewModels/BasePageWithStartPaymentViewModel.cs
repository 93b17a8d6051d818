/*
 * Shared payment start flow for pages: an iDEAL or credit card entry point picks a path by
 * StartPaymentOptions, asks ITransactions for a transaction URL and opens it in the browser. Each
 * path returns at once if IsBusy is already set, clears ErrorMessage before calling out, and
 * resets IsBusy in finally. Recharge and debt settlement use the card selected in the payment card
 * view model. Failures become a user-facing ErrorMessage rather than exceptions.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Devices;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels;

public abstract class BasePageWithStartPaymentViewModel : BasePageViewModel
{
    private readonly PaymentCardWithMessageViewModel _paymentCardWithMessageViewModel;
    private readonly ITransactions _transactions;
    private readonly IBrowserActionService _browserActionService;
    private readonly IDeviceInfoService _deviceInfoService;
    private string _errorMessage;
    private bool _isBusy;

    protected BasePageWithStartPaymentViewModel(
        PaymentCardWithMessageViewModel paymentCardWithMessageViewModel,
        ITransactions transactions,
        IBrowserActionService browserActionService,
        IAnalyticsService analyticsService,
        IDeviceInfoService deviceInfoService) : base(analyticsService)
    {
        _paymentCardWithMessageViewModel = paymentCardWithMessageViewModel;
        _transactions = transactions;
        _browserActionService = browserActionService;
        _deviceInfoService = deviceInfoService;
    }

    /// <summary>
    /// True whenever ErrorMessage is non-empty, so setting it to string.Empty at the start of a
    /// payment hides the error.
    /// </summary>
    public bool HasError => !string.IsNullOrEmpty(ErrorMessage);

    public string ErrorMessage
    {
        get => _errorMessage;
        set
        {
            // The setter also raises HasError, since that value is computed from this field and
            // has no notification of its own.
            SetProperty(ref _errorMessage, value);
            OnPropertyChanged(nameof(HasError));
        }
    }

    public bool IsBusy
    {
        get => _isBusy;
        set
        {
            SetProperty(ref _isBusy, value);
            OnPropertyChanged(nameof(_isBusy));
        }
    }

    public Task StartIdealPaymentAsync(StartPaymentOptions options, Amount? amount = default)
    {
        return StartPaymentAsync(TransactionPaymentMethod.Ideal, options, amount);
    }

    public Task StartCreditCardPaymentAsync(StartPaymentOptions options, Amount? amount = default)
    {
        return StartPaymentAsync(TransactionPaymentMethod.CreditCard, options, amount);
    }

    private async Task StartPaymentAsync(
        TransactionPaymentMethod paymentMethod, StartPaymentOptions options, Amount? amount = default)
    {
        switch (options)
        {
            case StartPaymentOptions.SettleDebt:
                await StartSettleDebtAsync(paymentMethod).ConfigureAwait(false);
                break;
            case StartPaymentOptions.RechargeBalance:
                await StartRechargeBalanceAsync(paymentMethod, amount).ConfigureAwait(false);
                break;
            case StartPaymentOptions.BuyDigitalOvPas:
                // Platform is compared as a string against the Android name, so any other platform
                // value, not only iOS, selects the App Store variant.
                await StartBuyOvPasAsync(paymentMethod, amount,
                    _deviceInfoService.Platform == DevicePlatform.Android.ToString()
                        ? BuyOvPasType.AndroidAppPlaystore
                        : BuyOvPasType.IosAppAppStore).ConfigureAwait(false);
                break;
            case StartPaymentOptions.BuyPhysicalOvPas:
                await StartBuyOvPasAsync(paymentMethod, amount, BuyOvPasType.Physical).ConfigureAwait(false);
                break;
            // Options outside the four handled values throw instead of silently doing nothing.
            default:
                throw new InvalidOperationException($"{options} not supported");
        }
    }

    private async Task StartBuyOvPasAsync(TransactionPaymentMethod paymentMethod, Amount? amount,
        BuyOvPasType ovPasType)
    {
        // Returning while busy means a double tap starts only one transaction; the caller gets a
        // completed task and no error.
        if (IsBusy)
        {
            return;
        }

        IsBusy = true;
        ErrorMessage = string.Empty;

        try
        {
            // A missing amount is sent as zero cents, and the cents value is cast to int, so the
            // amount has to fit that range.
            var startTransactionUrl = await _transactions.StartNewBuyOvPasTransactionAsync(paymentMethod,
                (int)(amount?.AmountToPay ?? Money.Zero).AmountInCents, ovPasType).ConfigureAwait(false);
            await _browserActionService.StartActionInBrowser(startTransactionUrl).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            // Any failure, whether from the API call or the browser launch, is reported to Crashes
            // and shown as the generic technical error.
            Crashes.TrackError(ex);
            ErrorMessage = AppResources.TechnicalError;
        }
        finally
        {
            IsBusy = false;
        }
    }

    private async Task StartRechargeBalanceAsync(TransactionPaymentMethod paymentMethod, Amount? amount)
    {
        if (IsBusy)
        {
            return;
        }

        IsBusy = true;
        ErrorMessage = string.Empty;

        try
        {
            // SelectedPaymentCard is read without a null check; if no card is selected, the
            // resulting exception is caught below and shown as the technical error.
            var startTransactionUrl = await _transactions.StartNewRechargeBalanceTransactionAsync(paymentMethod,
                _paymentCardWithMessageViewModel.SelectedPaymentCard.Xbot,
                (int)(amount?.AmountToPay ?? Money.Zero).AmountInCents).ConfigureAwait(false);
            await _browserActionService.StartActionInBrowser(startTransactionUrl).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex);
            ErrorMessage = AppResources.TechnicalError;
        }
        finally
        {
            IsBusy = false;
        }
    }

    private async Task StartSettleDebtAsync(TransactionPaymentMethod paymentMethod)
    {
        if (IsBusy)
        {
            return;
        }

        IsBusy = true;
        ErrorMessage = string.Empty;

        try
        {
            var checkInOutUrl = await _transactions.StartNewSettleDebtTransactionAsync(paymentMethod,
                _paymentCardWithMessageViewModel.SelectedPaymentCard.Xbot).ConfigureAwait(false);
            await _browserActionService.StartActionInBrowser(checkInOutUrl).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            // Only a 400 response whose body was deserialised as ValidationProblemDetails gets a
            // specific message. Every other failure, including other status codes, falls through
            // to the generic try-later text and, unlike the other paths, is not sent to Crashes.
            if (ex is ApiException { StatusCode: 400 } exception)
            {
                if (exception is ApiException<ValidationProblemDetails> typedException)
                {
                    DetermineDebtErrorMessage(typedException.Result);
                    // Returning from the catch skips the generic message below, and the finally
                    // block still clears IsBusy.
                    return;
                }
            }

            ErrorMessage = AppResources.PaymentTermCouldntBeDeterminedTryAgainLater;
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Maps the Detail code of a validation problem to a localized message; an unknown or null code
    /// gets the try-later text.
    /// </summary>
    private void DetermineDebtErrorMessage(ValidationProblemDetails problemDetails)
    {
        switch (problemDetails.Detail)
        {
        case "NoDebtOnToken":
            ErrorMessage = AppResources.OpenDebtAlreadySettled;
            break;
        case "RecentTapsOnToken":
            ErrorMessage = AppResources.DebtPaymentTapTermDescription;
            break;
        case "DebtPaymentTermExpired":
        {
            var paymentTermFormatted = string.Empty;
            // The optional PaymentTerm property is parsed as an invariant TimeSpan and rounded up
            // to whole days, so 2.12:00:00 is 2.5 days and becomes 3. If the property is absent or
            // cannot be parsed, the term part stays empty but the expired message is still shown.
            if (problemDetails.AdditionalProperties.TryGetValue("PaymentTerm", out var paymentTermString) // NOSONAR: properties is dictionary with string keys
                && TimeSpan.TryParse(paymentTermString.ToString(), CultureInfo.InvariantCulture, out var paymentTerm))
            {
                var paymentTermInDays = (int)Math.Ceiling(paymentTerm.TotalDays);
                paymentTermFormatted =
                    string.Format(CultureInfo.InvariantCulture, AppResources.PaymentTermExpired_PaymentTerm, paymentTermInDays);
            }

            ErrorMessage = string.Format(CultureInfo.InvariantCulture, AppResources.PaymentTermExpired, paymentTermFormatted);
            break;
        }
        case "NotAbleToDeterminePaymentTermForDebt":
            ErrorMessage = AppResources.PaymentTermCouldntBeDetermined;
            break;
        default:
            ErrorMessage = AppResources.PaymentTermCouldntBeDeterminedTryAgainLater;
            break;
        }
    }
}
