/*
 * Builds a horizontally scrolling row of chips. The view model is handed straight to the row as
 * its BindingContext when the property changes, and the row's BindableLayout then creates a
 * PaymentCardChip for each item in the view model's PaymentCardChips collection.
 */
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens;

/// <summary>
/// The card-chip picker: a horizontally scrolling row with a PaymentCardChip for each chip of the
/// PaymentCardChipSelectorViewModel (one a card and the add chip).
/// </summary>
public class PaymentCardChipSelectorView : ContentView
{
    /// <summary>
    /// Only the row's BindingContext is set, not this view's, so the items binding resolves against
    /// the given view model and not the page's context.
    /// </summary>
    public static readonly BindableProperty PaymentCardChipSelectorViewModelProperty = BindableProperty.Create(nameof(PaymentCardChipSelectorViewModel), typeof(PaymentCardChipSelectorViewModel), typeof(PaymentCardChipSelectorView), propertyChanged: (b, _, n) => ((PaymentCardChipSelectorView)b)._chips.BindingContext = n);

    private readonly HorizontalStackLayout _chips = new() { Spacing = 8 };

    public PaymentCardChipSelectorView()
    {
        // The path is relative to the row's BindingContext, so the row stays empty until a view
        // model with PaymentCardChips is set.
        _chips.SetBinding(BindableLayout.ItemsSourceProperty, nameof(PaymentCardChipSelectorViewModel.PaymentCardChips));
        // A new PaymentCardChip is created per item, and each one gets its item as BindingContext.
        BindableLayout.SetItemTemplate(_chips, new DataTemplate(typeof(PaymentCardChip)));
        Content = new ScrollView { Orientation = ScrollOrientation.Horizontal, HorizontalScrollBarVisibility = ScrollBarVisibility.Never, Content = _chips };
    }

    public PaymentCardChipSelectorViewModel PaymentCardChipSelectorViewModel
    {
        get => (PaymentCardChipSelectorViewModel)GetValue(PaymentCardChipSelectorViewModelProperty);
        set => SetValue(PaymentCardChipSelectorViewModelProperty, value);
    }
}
