/*
 * Renders one FAQ entry from a FaqItemViewModel. Assigning the view model, by constructor or
 * binding, makes it the BindingContext and rebuilds the NumberedList container with one
 * FaqNumberedListItem per entry in the view model's NumberedList. A tap flips IsOpen on whichever
 * FaqItemViewModel is the BindingContext.
 */
using System.Diagnostics.CodeAnalysis;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Faq;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FaqItem : StackLayout
{
    public static readonly BindableProperty FaqItemViewModelProperty = BindableProperty.Create(
        nameof(FaqItemViewModel), typeof(FaqItemViewModel), typeof(FaqItem), defaultValue: null,
        defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnFaqItemViewModelChanged);

    public FaqItem()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Chains to the parameterless constructor first, so NumberedList exists before the
    /// property-changed handler fills it.
    /// </summary>
    public FaqItem(FaqItemViewModel faqItemViewModel) : this()
    {
        FaqItemViewModel = faqItemViewModel;
    }

    public FaqItemViewModel FaqItemViewModel
    {
        get => (FaqItemViewModel) GetValue(FaqItemViewModelProperty);
        set => SetValue(FaqItemViewModelProperty, value);
    }

    public bool NumberedListVisible => NumberedList.Children.Any();

    private static void OnFaqItemViewModelChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        if (bindable is FaqItem item)
        {
            item.BindingContext = newvalue;
            item.SetupNumberedList();
        }
    }

    private void ItemTapped(object sender, EventArgs e)
    {
        if (BindingContext is FaqItemViewModel faqItemViewModel)
        {
            faqItemViewModel.IsOpen = !faqItemViewModel.IsOpen;
        }
    }

    public void SetupNumberedList()
    {
        // Clearing first stops repeated calls from duplicating entries. The view model and its
        // NumberedList must both be non-null here.
        NumberedList.Children.Clear();
        foreach (var item in FaqItemViewModel.NumberedList)
        {
            NumberedList.Children.Add(new FaqNumberedListItem(item));
        }
    }
}
