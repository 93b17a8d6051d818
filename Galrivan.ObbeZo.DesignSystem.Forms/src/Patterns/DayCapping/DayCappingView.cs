/*
 * Wraps a bindable Title label in a shadowed card and hides the whole card through its DayCapping
 * property; the page sets both, and the view never reads the capping data beyond checking that it
 * is there.
 */
using DayCappingDto = Galrivan.ObbeZo.App.Implementation.Api.DayCapping;
using Galrivan.ObbeZo.DesignSystem.Forms.Converters;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.DayCapping;

/// <summary>
/// Trip detail telling that the day's fares were capped; shows its title while a cap is set.
/// </summary>
public class DayCappingView : ContentView
{
    public static readonly BindableProperty DayCappingProperty = BindableProperty.Create(nameof(DayCapping), typeof(DayCappingDto), typeof(DayCappingView));
    public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(DayCappingView));

    public DayCappingView()
    {
        var title = new Label { StyleClass = new List<string> { "LabelMediumFontSize", "LabelBoldMulish" } };
        title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
        Content = new Border { StyleClass = new List<string> { "ListItemShadow" }, Padding = new Thickness(16, 12), Content = title };
        // The binding is set on Content, not on this view, so only the card is hidden;
        // NullValueBoolConverter turns any non-null DayCapping object into true and null into
        // false.
        Content.SetBinding(IsVisibleProperty, new Binding(nameof(DayCapping), source: this, converter: new NullValueBoolConverter()));
    }

    public DayCappingDto DayCapping { get => (DayCappingDto)GetValue(DayCappingProperty); set => SetValue(DayCappingProperty, value); }
    public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
}
