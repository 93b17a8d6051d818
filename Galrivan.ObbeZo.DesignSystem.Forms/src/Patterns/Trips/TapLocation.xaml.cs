/*
 * A horizontal layout that exposes trip tap-location state as bindable properties, so XAML and
 * view models can drive how it looks. Most properties are plain inputs. IsInvalid is derived:
 * whenever any of four inputs changes, the property-change override recomputes it. Because every
 * property binds two-way by default, a bound source also receives the computed IsInvalid value.
 */
using Microsoft.Maui.Controls;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Trips
{
	public partial class TapLocation : global::Microsoft.Maui.Controls.HorizontalStackLayout
	{
		public bool ShouldShowTapLocationIcon { get => (bool)GetValue(ShouldShowTapLocationIconProperty); set => SetValue(ShouldShowTapLocationIconProperty, value); }

		public bool IsTapCorrected { get => (bool)GetValue(IsTapCorrectedProperty); set => SetValue(IsTapCorrectedProperty, value); }

		public bool IsTapExpected { get => (bool)GetValue(IsTapExpectedProperty); set => SetValue(IsTapExpectedProperty, value); }

		public bool IsTapMissing { get => (bool)GetValue(IsTapMissingProperty); set => SetValue(IsTapMissingProperty, value); }

		public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }

		public string TapLocationName { get => (string)GetValue(TapLocationNameProperty); set => SetValue(TapLocationNameProperty, value); }

		public bool IsTapSpecial { get => (bool)GetValue(IsTapSpecialProperty); set => SetValue(IsTapSpecialProperty, value); }

		public bool IsCorrectionTermExpiredAndDetailsView { get => (bool)GetValue(IsCorrectionTermExpiredAndDetailsViewProperty); set => SetValue(IsCorrectionTermExpiredAndDetailsViewProperty, value); }

		public bool IsCorrectionConfirmation { get => (bool)GetValue(IsCorrectionConfirmationProperty); set => SetValue(IsCorrectionConfirmationProperty, value); }

		public bool ShouldTruncateLocation { get => (bool)GetValue(ShouldTruncateLocationProperty); set => SetValue(ShouldTruncateLocationProperty, value); }

		public bool IsInvalid { get => (bool)GetValue(IsInvalidProperty); set => SetValue(IsInvalidProperty, value); }

		/// <summary>
		/// Each property here is registered the same way, with a null default and TwoWay as the
		/// default binding mode, so a binding that names no mode still writes values set on this
		/// control back to its source.
		/// </summary>
		public static readonly BindableProperty ShouldShowTapLocationIconProperty = BindableProperty.Create("ShouldShowTapLocationIcon", typeof(bool), typeof(TapLocation), null, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);

		public static readonly BindableProperty IsTapCorrectedProperty = BindableProperty.Create("IsTapCorrected", typeof(bool), typeof(TapLocation), null, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);

		public static readonly BindableProperty IsTapExpectedProperty = BindableProperty.Create("IsTapExpected", typeof(bool), typeof(TapLocation), null, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);

		public static readonly BindableProperty IsTapMissingProperty = BindableProperty.Create("IsTapMissing", typeof(bool), typeof(TapLocation), null, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);

		public static readonly BindableProperty IsBusyProperty = BindableProperty.Create("IsBusy", typeof(bool), typeof(TapLocation), null, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);

		public static readonly BindableProperty TapLocationNameProperty = BindableProperty.Create("TapLocationName", typeof(string), typeof(TapLocation), null, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);

		public static readonly BindableProperty IsTapSpecialProperty = BindableProperty.Create("IsTapSpecial", typeof(bool), typeof(TapLocation), null, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);

		public static readonly BindableProperty IsCorrectionTermExpiredAndDetailsViewProperty = BindableProperty.Create("IsCorrectionTermExpiredAndDetailsView", typeof(bool), typeof(TapLocation), null, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);

		public static readonly BindableProperty IsCorrectionConfirmationProperty = BindableProperty.Create("IsCorrectionConfirmation", typeof(bool), typeof(TapLocation), null, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);

		public static readonly BindableProperty ShouldTruncateLocationProperty = BindableProperty.Create("ShouldTruncateLocation", typeof(bool), typeof(TapLocation), null, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);

		/// <summary>
		/// IsInvalid has a public setter, but a value set from outside only lasts until
		/// IsCorrectionConfirmation, IsTapMissing, IsCorrectionTermExpiredAndDetailsView or IsBusy
		/// changes next. At that point the override below replaces it.
		/// </summary>
		public static readonly BindableProperty IsInvalidProperty = BindableProperty.Create("IsInvalid", typeof(bool), typeof(TapLocation), null, global::Microsoft.Maui.Controls.BindingMode.TwoWay, null, null, null, null, null);

		public TapLocation()
		{
			// Builds the children declared in the matching XAML file; the bindable properties
			// above exist before this runs.
			InitializeComponent();
		}

		protected override void OnPropertyChanged(string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);

			// Only these four names lead to a recompute. Setting IsInvalid below raises a change
			// for "IsInvalid", which is not in this list, so the recompute does not run again for
			// it.
			if (propertyName is nameof(IsCorrectionConfirmation) or nameof(IsTapMissing) or nameof(IsCorrectionTermExpiredAndDetailsView) or nameof(IsBusy))
			{
				// The tap counts as invalid only when it is missing and none of the three blocking
				// states apply. For example, IsTapMissing true with the other three false gives
				// true. Setting IsBusy to true afterwards recomputes it as false.
				IsInvalid = !IsCorrectionConfirmation && IsTapMissing && !IsCorrectionTermExpiredAndDetailsView && !IsBusy;
			}
		}
	}
}
