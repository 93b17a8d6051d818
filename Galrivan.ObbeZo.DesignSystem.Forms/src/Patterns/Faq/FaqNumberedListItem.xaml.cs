/*
 * Shows one entry of an FAQ numbered list. Whatever FaqNumberedListItemViewModel is set to,
 * through the constructor or a binding, becomes the control's BindingContext, so the XAML binds
 * straight to that view model.
 */
using System.Diagnostics.CodeAnalysis;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Faq;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FaqNumberedListItem : Grid
{
    /// <summary>
    /// Defaults to null and binds two-way. The changed callback runs only when the value actually
    /// changes, so the BindingContext stays unset until a view model is assigned.
    /// </summary>
    public static readonly BindableProperty FaqNumberedListItemViewModelProperty = BindableProperty.Create(
        nameof(FaqNumberedListItemViewModel), typeof(FaqNumberedListItemViewModel), typeof(FaqNumberedListItem), defaultValue: null,
        defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnFaqNumberedListItemChanged);

    public FaqNumberedListItem()
    {
        InitializeComponent();
    }

    public FaqNumberedListItem(FaqNumberedListItemViewModel faqNumberedListItemViewModel) : this()
    {
        FaqNumberedListItemViewModel = faqNumberedListItemViewModel;
    }

    public FaqNumberedListItemViewModel FaqNumberedListItemViewModel
    {
        get => (FaqNumberedListItemViewModel) GetValue(FaqNumberedListItemViewModelProperty);
        set => SetValue(FaqNumberedListItemViewModelProperty, value);
    }

    private static void OnFaqNumberedListItemChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        if (bindable is FaqNumberedListItem item)
        {
            item.BindingContext = newvalue;
        }
    }
}
