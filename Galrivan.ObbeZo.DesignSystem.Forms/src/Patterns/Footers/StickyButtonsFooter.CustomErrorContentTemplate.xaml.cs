/*
 * Builds a template whose instances are ContentViews, each with its content bound to this footer's
 * CustomErrorContent rather than set once.
 */
using Microsoft.Maui.Controls;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;

public partial class StickyButtonsFooter : ContentView
{
    private DataTemplate CreateCustomErrorContentTemplate()
    {
        return new DataTemplate(() =>
        {
            var contentView = new ContentView();
            // The source is the footer itself, so the binding context that the template's view
            // inherits is ignored.
            contentView.SetBinding(ContentView.ContentProperty, new Binding("CustomErrorContent", source: this));
            return contentView;
        });
    }
}
