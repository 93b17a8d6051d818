/*
 * Dims the hosted content to 0.4 opacity while IsBusy is true, and restores 1.0 when it turns
 * false.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ActivityLayout : ContentView
{
    /// <summary>
    /// Two-way by default, so values set on the control flow back to a bound source.
    /// </summary>
    public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(
    nameof(IsBusy),
    typeof(bool),
    typeof(ActivityLayout),
    default(bool),
    BindingMode.TwoWay,
    propertyChanged: OnIsBusyChanged);
    public bool IsBusy
    {
        get => (bool)GetValue(IsBusyProperty);
        set => SetValue(IsBusyProperty, value);
    }

    public ActivityLayout()
    {
        InitializeComponent();
    }

    void UpdateOpacity()
    {
        this.Content.Opacity = this.IsBusy ? 0.4 : 1.0;
    }

    private static void OnIsBusyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // Opacity is set only when IsBusy changes, so content added later keeps its own opacity
        // until the next change.
        if (bindable is ActivityLayout layout && layout.Content != null)
        {
            layout.UpdateOpacity();
        }
    }
}
