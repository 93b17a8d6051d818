/*
 * Code-behind for a currency entry that forwards events from its inner AmountEntry to a
 * CurrencyEntryViewModel taken from the binding context. Validation checks pass the value on as
 * euro Money, parse failures invalidate, resets clear validation, and focus changes set HasFocus.
 * Handlers read the field when they fire, so they follow later binding context changes.
 */
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

/// <summary>
/// Entry control for entering monetary amounts
/// </summary>
public partial class CurrencyEntry
{
    /// <summary>
    /// Null whenever the binding context is not a CurrencyEntryViewModel, which makes every handler
    /// a no-op.
    /// </summary>
    private CurrencyEntryViewModel? _currencyEntryViewModel;

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        // The as cast yields null rather than throwing for other context types.
        _currencyEntryViewModel = BindingContext as CurrencyEntryViewModel;
    }

    public CurrencyEntry()
    {
        InitializeComponent();

        AmountEntry.ValidationCheck += (_, arg) =>
        {
            _currencyEntryViewModel?.OnValidate(Money.FromEuro(arg.Value), arg.Moment);
        };
        
        AmountEntry.ParsingFailed += (_, _) =>
        {
            _currencyEntryViewModel?.Invalidate();
        };

        AmountEntry.ValidationReset += (_, _ ) =>
        {
            _currencyEntryViewModel?.ResetValidation();
        };
        
        // Both focus events copy e.IsFocused, so one property tracks gaining and losing focus.
        AmountEntry.Focused += (_, e) =>
        {
            if (_currencyEntryViewModel != null)
            {
                _currencyEntryViewModel.HasFocus = e.IsFocused;
            }
        };
        
        AmountEntry.Unfocused += (_, e) =>
        {
            if (_currencyEntryViewModel != null)
            {
                _currencyEntryViewModel.HasFocus = e.IsFocused;
            }
        };
    }
}
