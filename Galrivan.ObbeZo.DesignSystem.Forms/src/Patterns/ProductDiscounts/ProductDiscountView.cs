/*
 * Shows a discount's title in a bordered card whose visibility follows the ProductDiscount value
 * through NullValueBoolConverter. The title text is bound separately to Title, so the discount
 * object itself only controls whether the card appears.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.DesignSystem.Forms.Converters;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.ProductDiscounts;

/// <summary>
/// One product discount applied to a trip, shown under its title.
/// </summary>
public class ProductDiscountView : ContentView
{
    public static readonly BindableProperty ProductDiscountProperty = BindableProperty.Create(nameof(ProductDiscount), typeof(ProductDiscount), typeof(ProductDiscountView));
    public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(ProductDiscountView));

    public ProductDiscountView()
    {
        var title = new Label { StyleClass = new List<string> { "LabelMediumFontSize", "LabelBoldMulish" } };
        title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
        Content = new Border { StyleClass = new List<string> { "ListItemShadow" }, Padding = new Thickness(16, 12), Content = title };
        // Visibility is bound on the Border that Content holds, so when it hides, the whole card
        // hides.
        Content.SetBinding(IsVisibleProperty, new Binding(nameof(ProductDiscount), source: this, converter: new NullValueBoolConverter()));
    }

    public ProductDiscount ProductDiscount { get => (ProductDiscount)GetValue(ProductDiscountProperty); set => SetValue(ProductDiscountProperty, value); }
    public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
}
