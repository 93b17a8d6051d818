/*
 * Builds a fixed layout in the constructor and binds each text to this view's own properties with
 * source: this. The description and amount share a two-column header row, and the service
 * reference sits below it, shown only when ShowServiceReferenceId is true. AccessibilityLabel is
 * copied into SemanticProperties.Description through its change callback, and IsBusy drives the
 * skeleton state of the whole layout through a binding.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
using SkeletonAttached = Maui.Skeleton.Skeleton;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Payments;

/// <summary>
/// One payment of a receipt: description and amount, and the service reference id when there is one.
/// </summary>
public class PaymentDetailItemView : ContentView
{
    public static readonly BindableProperty ServiceReferenceIdProperty = BindableProperty.Create(nameof(ServiceReferenceId), typeof(string), typeof(PaymentDetailItemView));
    public static readonly BindableProperty PaymentTypeProperty = BindableProperty.Create(nameof(PaymentType), typeof(PaymentType), typeof(PaymentDetailItemView));
    /// <summary>
    /// Each new value becomes the view's semantic description, so screen readers read this text;
    /// setting null clears it.
    /// </summary>
    public static readonly BindableProperty AccessibilityLabelProperty = BindableProperty.Create(nameof(AccessibilityLabel), typeof(string), typeof(PaymentDetailItemView), propertyChanged: (b, _, n) => SemanticProperties.SetDescription(b, (string)n));
    public static readonly BindableProperty DescriptionProperty = BindableProperty.Create(nameof(Description), typeof(string), typeof(PaymentDetailItemView));
    public static readonly BindableProperty ShowServiceReferenceIdProperty = BindableProperty.Create(nameof(ShowServiceReferenceId), typeof(bool), typeof(PaymentDetailItemView));
    public static readonly BindableProperty AmountProperty = BindableProperty.Create(nameof(Amount), typeof(string), typeof(PaymentDetailItemView));
    public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(PaymentDetailItemView));

    public PaymentDetailItemView()
    {
        // The description takes the star column and the amount the Auto column, so a long
        // description wraps while the amount keeps its full width.
        var description = Bound(new Label { StyleClass = new List<string> { "LabelMediumFontSize", "LabelBoldMulish" } }, nameof(Description));
        var amount = Bound(new Label { StyleClass = new List<string> { "LabelMediumFontSize", "LabelBoldMulish" }, HorizontalOptions = LayoutOptions.End }, nameof(Amount));
        Grid.SetColumn(amount, 1);
        var reference = Bound(new Label { StyleClass = new List<string> { "LabelSmallFontSize" } }, nameof(ServiceReferenceId));
        // Hiding the reference line removes its row from the stack, so the item shrinks to the
        // header row plus padding.
        reference.SetBinding(IsVisibleProperty, new Binding(nameof(ShowServiceReferenceId), source: this));

        var layout = new VerticalStackLayout
        {
            Spacing = 8,
            Padding = new Thickness(16, 12),
            Children = { new Grid { ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)), Children = { description, amount } }, reference }
        };
        // Busy state is bound on the layout, not on each label, so the skeleton attached property
        // applies to the whole item at once.
        layout.SetBinding(SkeletonAttached.IsBusyProperty, new Binding(nameof(IsBusy), source: this));
        Content = layout;
    }

    /// <summary>
    /// Binds the label's text to the named property of this view and returns the same label, which
    /// lets creation and binding sit in one expression.
    /// </summary>
    private Label Bound(Label label, string property)
    {
        label.SetBinding(Label.TextProperty, new Binding(property, source: this));
        return label;
    }

    public string ServiceReferenceId { get => (string)GetValue(ServiceReferenceIdProperty); set => SetValue(ServiceReferenceIdProperty, value); }
    public PaymentType PaymentType { get => (PaymentType)GetValue(PaymentTypeProperty); set => SetValue(PaymentTypeProperty, value); }
    public string AccessibilityLabel { get => (string)GetValue(AccessibilityLabelProperty); set => SetValue(AccessibilityLabelProperty, value); }
    public string Description { get => (string)GetValue(DescriptionProperty); set => SetValue(DescriptionProperty, value); }
    public bool ShowServiceReferenceId { get => (bool)GetValue(ShowServiceReferenceIdProperty); set => SetValue(ShowServiceReferenceIdProperty, value); }
    public string Amount { get => (string)GetValue(AmountProperty); set => SetValue(AmountProperty, value); }
    public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
}
