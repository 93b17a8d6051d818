/*
 * Keeps the root of the applied control template bound to the same data as this view. The context
 * is pushed to the root when the view's own BindingContext changes and when a child is added. It
 * is cleared from the old root just before ControlTemplate changes.
 */
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens.PaymentCardMessages;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PaymentCardMessage : ContentView
{
    // TemplatedView.Children is obsolete as an error in MAUI 10; the template root is the first visual child.
    private new IList<View> Children => ((IVisualTreeElement)this).GetVisualChildren().OfType<View>().ToList();

    public PaymentCardMessage()
    {
        InitializeComponent();

        // Fires when a template root is inserted, so a newly applied template gets the current
        // context.
        ChildAdded += ControlViewOnChildAdded;
    }

    protected override void OnPropertyChanging(string propertyName = null)
    {
        // Runs before the template is swapped, so the outgoing root stops tracking the data.
        if (propertyName == "ControlTemplate" && Children.Any())
        {
            Children[0].BindingContext = null;
        }
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        SetControlBindingContext();
    }

    private void ControlViewOnChildAdded(object sender, ElementEventArgs e)
    {
        SetControlBindingContext();
    }

    private void SetControlBindingContext()
    {
        if (Children.Any())
        {
            // Only the first visual child, the template root, receives the context.
            Children[0].BindingContext = BindingContext;
        }
    }
}
