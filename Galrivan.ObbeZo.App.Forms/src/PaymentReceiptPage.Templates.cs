/*
 * Builds in code the item views of the payment receipt page: a payment group, whose own list uses
 * the payment row template, plus a trip row and a trip-supplement row. Each view is wrapped in a
 * shadowed border. Every view gets its values through bindings to the item it shows, except the
 * trip row's correction command, which binds to the page's own view model.
 */
using Galrivan.ObbeZo.App.Forms.Controls;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Payments;

namespace Galrivan.ObbeZo.App.Forms.Pages;

/// <summary>
/// The item templates that the page built in code (PaymentReceiptPage.CodeView.xaml.cs) names: a
/// payment group as PaymentReceiptPage.xaml and PaymentReceiptPage.GeneratedPaymentGroupTemplate.xaml.cs
/// lay it out, and the trip items with their correction command.
/// </summary>
public partial class PaymentReceiptPage : BaseContentPage
{
    /// <summary>
    /// The group itself is the bound item: its Name heads the block, and the group, enumerated,
    /// feeds the inner list, where CreatePaymentTemplate builds each payment.
    /// </summary>
    private View CreatePaymentGroupTemplate()
    {
        var nameLabel = new Label { StyleClass = new List<string> { "LabelSmallFontSize" } };
        nameLabel.SetBinding(Label.TextProperty, nameof(PaymentSummaryViewGroup.Name));

        var payments = new VerticalStackLayout { Spacing = 8 };
        payments.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("."));
        BindableLayout.SetItemTemplate(payments, new DataTemplate(CreatePaymentTemplate));

        // The name has 16 units of space above it and 8 below, and the payment rows follow 8 units
        // apart.
        return new VerticalStackLayout
        {
            Children = { new VerticalStackLayout { Padding = new Thickness(0, 16, 0, 8), Children = { nameLabel } }, payments }
        };
    }

    private View CreatePaymentTemplate()
    {
        var paymentDetailItemView = new PaymentDetailItemView();
        paymentDetailItemView.SetBinding(PaymentDetailItemView.ServiceReferenceIdProperty, nameof(PaymentSummaryViewModel.ServiceReferenceId));
        paymentDetailItemView.SetBinding(PaymentDetailItemView.PaymentTypeProperty, nameof(PaymentSummaryViewModel.PaymentType));
        paymentDetailItemView.SetBinding(PaymentDetailItemView.AccessibilityLabelProperty, nameof(PaymentSummaryViewModel.AccessibilityLabelForDetails));
        paymentDetailItemView.SetBinding(PaymentDetailItemView.DescriptionProperty, nameof(PaymentSummaryViewModel.Description));
        paymentDetailItemView.SetBinding(PaymentDetailItemView.ShowServiceReferenceIdProperty, nameof(PaymentSummaryViewModel.ShowServiceReferenceId));
        paymentDetailItemView.SetBinding(PaymentDetailItemView.AmountProperty, nameof(PaymentSummaryViewModel.Amount));
        paymentDetailItemView.SetBinding(PaymentDetailItemView.IsBusyProperty, nameof(PaymentSummaryViewModel.IsBusy));

        // Tapping the row runs the copy command with the row's own ServiceReferenceId as the
        // parameter.
        var copyServiceReferenceId = new TapGestureRecognizer();
        copyServiceReferenceId.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PaymentSummaryViewModel.CopyServiceReferenceIdCommand));
        copyServiceReferenceId.SetBinding(TapGestureRecognizer.CommandParameterProperty, nameof(PaymentSummaryViewModel.ServiceReferenceId));

        var border = new Border
        {
            Style = (Style)GetStaticResource("BorderShadowOnly"),
            StyleClass = new List<string> { "PaymentDetailItemViewBackground" },
            Content = paymentDetailItemView
        };
        // The stroke width comes from the item, while its colour follows the theme: ObbeZoBlue700
        // in light mode and ObbeZoPink500 in dark mode.
        border.SetBinding(Border.StrokeThicknessProperty, nameof(PaymentSummaryViewModel.StrokeThickness));
        border.SetAppThemeColor(Border.StrokeProperty, (Color)GetStaticResource("ObbeZoBlue700"), (Color)GetStaticResource("ObbeZoPink500"));
        border.GestureRecognizers.Add(copyServiceReferenceId);
        return border;
    }

    private View CreateTripItemTemplate()
    {
        var tripItemView = new TripItemView();
        tripItemView.SetBinding(TripItemView.TripViewModelProperty, new Binding("."));
        // A row's binding context is its trip, so this binding uses the page as its source and
        // reads ActionStartCorrection from the page's view model.
        tripItemView.SetBinding(TripItemView.StartCorrectionCommandProperty, new Binding("BindingContext.ActionStartCorrection", source: this));
        return new Border { Style = (Style)GetStaticResource("BorderShadowOnly"), StyleClass = new List<string> { "TripItemViewBackground" }, Content = tripItemView };
    }

    private View CreateTripSupplementItemTemplate()
    {
        // Supplement rows have no correction command and no background style class, only the
        // shadow border.
        var tripSupplementItemView = new TripSupplementItemView();
        tripSupplementItemView.SetBinding(TripSupplementItemView.TripViewModelProperty, new Binding("."));
        return new Border { Style = (Style)GetStaticResource("BorderShadowOnly"), Content = tripSupplementItemView };
    }
}
