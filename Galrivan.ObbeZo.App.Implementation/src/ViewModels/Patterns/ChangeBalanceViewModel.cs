/*
 * Drives an amount entry for recharging or withdrawing a balance. The constructor sets the entry's
 * bounds and error texts; when the balance is negative, the minimum becomes the debt, capped at
 * the maximum amount. Every change of entry state goes through CheckIfValid. It sets IsInvalid,
 * raises notifications for the derived properties, runs AmountChangedCommand and rebuilds the
 * accessibility label. For recharges the room left is MaximumBalanceAmount minus CurrentBalance.
 * That room shapes the info text, the custom too-large message and the preset 10/20/50 radio
 * options. AmountChangedCommand is init-only and must be supplied before any amount changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;

public class ChangeBalanceViewModel : BaseViewModel
{
    /// <summary>
    /// The entry accepts at most 10 characters.
    /// </summary>
    private const int MaxInputLength = 10;
    private readonly ChangeBalanceMode _mode;

    private Money MaximumBalanceAmount { get; set; }
    private Money MinimalAmount { get; set; }
    private Money MaximumAmount { get; set; }
    public Money CurrentBalance { get; set; }
    public CurrencyEntryViewModel CurrencyEntryViewModel { get; set; } = null!;

    public string DefaultEntryInfoText => GetDefaultEntryInfoText();

    private ObservableCollection<RadioButtonViewModel>? _radioButtonAmountObjects;

    /// <summary>
    /// The list is built once, on first read, and then cached. Later changes to CurrentBalance, and
    /// the notification raised in CheckIfValid, leave it as it is.
    /// </summary>
    public ObservableCollection<RadioButtonViewModel> RadioButtonAmountObjects => _radioButtonAmountObjects ??= GetRadioButtonObjects();

    public Money SelectedAmount => CurrencyEntryViewModel.Amount;

    public decimal Value => CurrencyEntryViewModel.Amount.AmountInEuros;

    public string RadioInputValue
    {
        // The amount is formatted in the same style AddRadioButton uses for a button's Value, so
        // the selected amount matches a radio button's value.
        get => (string)CurrencyEntryViewModel.Amount.Format(new MoneyFormatOptions(CentFormat.IncludeCentsOnNonZeroFractional, false, false));

        set
        {
            // A comma is replaced by a dot before invariant parsing, so "12,50" becomes 12.50.
            // Text that is not a number makes decimal.Parse throw.
            var parsedAmount = decimal.Parse(value.Replace(',', '.'), CultureInfo.InvariantCulture);
            // Only a different amount resets validation and replaces the entry's amount.
            // Re-selecting the same value keeps any error that is shown.
            if (CurrencyEntryViewModel.Amount.AmountInEuros != parsedAmount)
            {
                CurrencyEntryViewModel.ResetValidation();
                CurrencyEntryViewModel.Amount = Money.FromEuro(parsedAmount);
            }
        }
    }

    private bool _isInvalid;
    public bool IsInvalid
    {
        get => _isInvalid;
        set
        {
            SetProperty(ref _isInvalid, value);
            OnPropertyChanged(nameof(IsInvalid));
        }
    }

    public ICommand AmountChangedCommand { get; init; } = null!;

    /// <summary>
    /// With this constructor the maximum balance equals the maximum amount and the balance is zero,
    /// so the recharge room equals the maximum amount.
    /// </summary>
    public ChangeBalanceViewModel(Money minimalAmount, Money maximumAmount, ChangeBalanceMode mode) : this(minimalAmount, maximumAmount, maximumAmount, Money.Zero, mode) { }

    public ChangeBalanceViewModel(Money minimalAmount, Money maximumAmount, Money maximumBalanceAmount, Money currentBalance, ChangeBalanceMode mode)
    {
        MinimalAmount = minimalAmount;
        MaximumAmount = maximumAmount;
        MaximumBalanceAmount = maximumBalanceAmount;
        CurrentBalance = currentBalance;
        _mode = mode;

        // With a negative balance the minimum is the debt. For example, a balance of -12 with a
        // maximum of 100 gives a minimum of 12, and -150 gives 100.
        var minimumAmount = CurrentBalance < Money.Zero ? GetMinimumAmountIfNegativeBalance() : MinimalAmount;
        var formattedMinimum = minimumAmount.Format(CentFormat.IncludeCentsOnNonZeroFractional);
        var formattedMaximum = MaximumAmount.Format(CentFormat.IncludeCentsOnNonZeroFractional);
        var tooSmallMessage = string.Format(CultureInfo.CurrentCulture, _mode == ChangeBalanceMode.Recharge ? AppResources.RechargeBalancePage_TheAmountIsLessThanTheMinimum : AppResources.WithdrawBalancePage_Errors_MinValue, formattedMinimum);
        // For a withdrawal the too-large text is a fixed resource. For a recharge it names the
        // formatted maximum amount.
        string tooLargeMessage = _mode == ChangeBalanceMode.Withdraw ? AppResources.WithdrawBalancePage_Errors_MaxValue : string.Format(CultureInfo.CurrentCulture, AppResources.RechargeBalancePage_YouCanRechargeUpToMaxRechargeAmount, formattedMaximum);

        // StateChanged sends every entry state change to CheckIfValid. ValidateWhen combines three
        // moments as flags.
        CurrencyEntryViewModel = new CurrencyEntryViewModel
        {
            Label = _mode == ChangeBalanceMode.Withdraw ? AppResources.WithdrawBalancePage_Amount : AppResources.RechargeBalancePage_ChooseYourAmount,
            UseSimpleErrorMessageStyle = true,
            ValidateWhen = ValidationMoments.SeparatorTyped | ValidationMoments.FocusLost | ValidationMoments.InvalidInput,
            MinValue = minimumAmount.AmountInEuros,
            MaxValue = MaximumAmount.AmountInEuros,
            MaxLength = MaxInputLength,
            InvalidInputMessage = AppResources.RechargeBalancePage_InputContainsInvalidCharacters,
            TooSmallMessage = tooSmallMessage,
            TooLargeMessage = tooLargeMessage,
            StateChanged = new RelayCommand<Money>(CheckIfValid)
        };

        // IsInvalid is still false here, so the first label carries the default info text.
        CurrencyEntryViewModel.AccessibilityLabel = GetFormFieldAccessibilityLabel(CurrencyEntryViewModel.Amount);
    }

    private Money GetMinimumAmountIfNegativeBalance()
    {
        // An absolute balance equal to the maximum takes the second branch, which gives the same
        // value.
        return Math.Abs(CurrentBalance.AmountInEuros) < MaximumAmount.AmountInEuros ? Money.FromEuro(Math.Abs(CurrentBalance.AmountInEuros)) : MaximumAmount;
    }

    private void CheckIfValid(Money amount)
    {
        // This branch covers a recharge that fits the per-recharge limit but would push the
        // balance over its maximum. For example, a maximum balance of 100, a balance of 60 and an
        // amount of 50 give a room of 40, so 50 shows the custom message.
        if (_mode == ChangeBalanceMode.Recharge && amount > GetAvailableAmountToRecharge() && amount <= MaximumAmount)
        {
            // 25
            var formattedUntilMaxRecharge = GetAvailableAmountToRecharge().Format();
            // 100
            var formattedMaxBalance = MaximumBalanceAmount.Format(CentFormat.IncludeCentsOnNonZeroFractional);
            // You can adjust the amount so that the total balance remains below the maximum (€25 + €100),
            var tooLargeUntilMessage = string.Format(CultureInfo.CurrentCulture, AppResources.RechargeBalancePage_YouCanRechargeUpToPlusMaximum, formattedUntilMaxRecharge, formattedMaxBalance);
            CurrencyEntryViewModel.SetCustomErrorMessage(tooLargeUntilMessage);
            IsInvalid = true;

        }
        else if (amount > MaximumAmount || amount.HasCents)
        {
            // Amounts above the maximum, or amounts with cents, go through the entry's own
            // validation, and IsInvalid is the negation of its result.
            IsInvalid = !CurrencyEntryViewModel.Validate(amount);
        }
        else
        {
            // Otherwise the error state the entry already has is used unchanged.
            IsInvalid = CurrencyEntryViewModel.HasErrorMessage;
        }

        OnPropertyChanged(nameof(Value));
        OnPropertyChanged(nameof(SelectedAmount));
        OnPropertyChanged(nameof(RadioButtonAmountObjects));
        OnPropertyChanged(nameof(RadioInputValue));
        OnPropertyChanged(nameof(DefaultEntryInfoText));

        // This runs on every state change, valid or not, so the parent is told of each new amount.
        AmountChangedCommand.Execute(null);
        // The label is rebuilt after IsInvalid is updated, so it carries the current error or info
        // text.
        CurrencyEntryViewModel.AccessibilityLabel = GetFormFieldAccessibilityLabel(amount);
    }

    private Money GetAvailableAmountToRecharge()
    {
        // A negative balance increases the room. For example, a maximum of 150 and a balance of
        // -10 give 160.
        return MaximumBalanceAmount - CurrentBalance;
    }

    private string GetFormFieldAccessibilityLabel(Money amount)
    {
        var message = IsInvalid ? CurrencyEntryViewModel.ErrorMessage : DefaultEntryInfoText;
        var formattedAmount = amount.Format();
        return string.Format(CultureInfo.CurrentCulture, AppResources.RechargeBalancePage_InputfieldAccessibilityLabel, formattedAmount, message);
    }

    private string GetDefaultEntryInfoText()
    {
        // Withdrawals always show MinimalAmount, not the debt-adjusted minimum used for
        // validation.
        if (_mode == ChangeBalanceMode.Withdraw)
        {
            //€50
            var formattedMin = MinimalAmount.Format(CentFormat.IncludeCentsOnNonZeroFractional);
            // You can withdraw €50
            return string.Format(CultureInfo.CurrentCulture, AppResources.WithdrawBalancePage_InfoInputMessage, formattedMin);
        }

        var availableAmount = GetAvailableAmountToRecharge();
        // With no room left, no info text is shown.
        if (availableAmount == Money.Zero)
        {
            return string.Empty;
        }

        // When the room is below the per-recharge maximum, the room is shown using the default
        // Format, not the cent option used for the maximum.
        if (availableAmount < MaximumAmount)
        {
            //€25.50
            var formattedUntil = availableAmount.Format();
            // You can recharge up to €25.50
            return string.Format(CultureInfo.CurrentCulture, AppResources.RechargeBalancePage_YouCanRechargeUpTo, formattedUntil);
        }

        // €100
        var formattedMax = MaximumAmount.Format(CentFormat.IncludeCentsOnNonZeroFractional);
        // You can recharge up to €100
        return string.Format(CultureInfo.CurrentCulture, AppResources.RechargeBalancePage_YouCanRechargeUpToMaxRechargeAmount, formattedMax);
    }

    private static RadioButtonViewModel AddRadioButton(Money amount)
    {
        // Value and LabelText share the short format that RadioInputValue produces, while the
        // accessibility text uses the cent-option format.
        var formattedRadioButtonValue = amount.Format(new MoneyFormatOptions(CentFormat.IncludeCentsOnNonZeroFractional, false, false));

        return new RadioButtonViewModel
        {
            Value = (string)formattedRadioButtonValue,
            LabelText = (string)formattedRadioButtonValue,
            LabelAccessibilityText = (string)amount.Format(CentFormat.IncludeCentsOnNonZeroFractional),
            ImageSource = "euro_outline_regular.png"
        };
    }

    private ObservableCollection<RadioButtonViewModel> GetRadioButtonObjects()
    {
        var availableAmount = _mode == ChangeBalanceMode.Recharge ? GetAvailableAmountToRecharge() : CurrentBalance;
        // Presets stay in the order 10, 20, 50 and are kept only when they fit within the recharge
        // room or, for withdrawals, within the balance.
        var availableRadioButtonValues = new[] { Money.TenEuro, Money.TwentyEuro, Money.FiftyEuro }.Where(amount => availableAmount >= amount).ToList();

        // For a positive balance that is not already a preset, the full balance is added as an
        // extra option. For example, a balance of 35 gives 10, 20 and 35.
        if (_mode == ChangeBalanceMode.Withdraw && !availableRadioButtonValues.Contains(CurrentBalance) && CurrentBalance > Money.Zero)
        {
            availableRadioButtonValues.Add(CurrentBalance);
        }

        // When recharging with a debt, only presets that cover it are kept, but 50 stays if it
        // passed the first filter. For example, -15 keeps 20 and 50, and -60 keeps only 50.
        if (_mode == ChangeBalanceMode.Recharge && CurrentBalance < Money.Zero)
        {
            availableRadioButtonValues =
                availableRadioButtonValues.Where(amount => amount.AmountInEuros >= Math.Abs(CurrentBalance.AmountInEuros) || amount == Money.FiftyEuro).ToList();
        }

        return new ObservableCollection<RadioButtonViewModel>(availableRadioButtonValues.Select(AddRadioButton));
    }
}
