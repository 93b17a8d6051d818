/*
 * Reusable content view that exposes a payment summary view model and a chevron flag as bindable
 * properties, so a parent can set them through data binding.
 */
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Forms.Controls;

public partial class PaymentItemView : ContentView
{
    public static readonly BindableProperty PaymentSummaryViewModelProperty = BindableProperty.Create(nameof(PaymentSummaryViewModel), typeof(PaymentSummaryViewModel), typeof(PaymentItemView));

    public PaymentSummaryViewModel PaymentSummaryViewModel { get => (PaymentSummaryViewModel)GetValue(PaymentSummaryViewModelProperty); set => SetValue(PaymentSummaryViewModelProperty, value); }

    /// <summary>
    /// No default value is passed, so this starts as false until a caller sets it.
    /// </summary>
    public static readonly BindableProperty DisplayChevronRightProperty = BindableProperty.Create(nameof(DisplayChevronRight), typeof(bool), typeof(PaymentItemView));

    public bool DisplayChevronRight { get => (bool)GetValue(DisplayChevronRightProperty); set => SetValue(DisplayChevronRightProperty, value); }

    public PaymentItemView()
	{
		// Builds the children declared in the paired XAML markup.
		InitializeComponent();
	}
}
