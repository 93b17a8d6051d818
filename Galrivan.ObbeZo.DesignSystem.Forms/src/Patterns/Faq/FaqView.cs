/*
 * Builds a stacked section from three bindable properties of its own. Title and Description feed
 * two labels, and FaqItems drives a BindableLayout that creates one FaqItem per view model. Every
 * binding uses this view as source, so the section ignores its inherited BindingContext and the
 * page must set these properties directly.
 */
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Faq;

/// <summary>
/// Frequently asked questions under a title and an optional description, one FaqItem per question.
/// </summary>
public class FaqView : ContentView
{
    public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(FaqView));
    public static readonly BindableProperty DescriptionProperty = BindableProperty.Create(nameof(Description), typeof(string), typeof(FaqView));
    public static readonly BindableProperty FaqItemsProperty = BindableProperty.Create(nameof(FaqItems), typeof(IEnumerable<FaqItemViewModel>), typeof(FaqView));

    public FaqView()
    {
        var title = new Label { StyleClass = new List<string> { "LabelLargeFontSize", "LabelBoldMulish" } };
        title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
        var description = new Label { StyleClass = new List<string> { "LabelMediumFontSize" } };
        description.SetBinding(Label.TextProperty, new Binding(nameof(Description), source: this));
        // A null or empty Description collapses its label, so the stack shows no empty row between
        // the title and the items.
        description.SetBinding(IsVisibleProperty, new Binding(nameof(Description), source: this, converter: new Converters.NullValueBoolConverter()));
        var items = new VerticalStackLayout { Spacing = 8 };
        BindableLayout.SetItemTemplate(items, new DataTemplate(() =>
        {
            var item = new FaqItem();
            // Binding to "." hands each item's whole FaqItemViewModel to the FaqItem, because the
            // template's context is the item itself.
            item.SetBinding(FaqItem.FaqItemViewModelProperty, new Binding("."));
            return item;
        }));
        items.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(FaqItems), source: this));
        Content = new VerticalStackLayout { Spacing = 16, Children = { title, description, items } };
    }

    public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
    public string Description { get => (string)GetValue(DescriptionProperty); set => SetValue(DescriptionProperty, value); }
    public IEnumerable<FaqItemViewModel> FaqItems { get => (IEnumerable<FaqItemViewModel>)GetValue(FaqItemsProperty); set => SetValue(FaqItemsProperty, value); }
}
