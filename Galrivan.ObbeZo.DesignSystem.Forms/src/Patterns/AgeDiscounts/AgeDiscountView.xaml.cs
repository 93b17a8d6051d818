/*
 * Code-behind for a MAUI view that shows age-discount information for a tariff profile. Setting
 * `TariffProfile` runs a change handler that decides whether an expiry line appears and fills its
 * text. Setting `Title` decides whether the title shows. The XAML binds to the other bindable
 * properties.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.DesignSystem.Forms.Extensions;
using Color = Microsoft.Maui.Graphics.Color;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.AgeDiscounts;

[ExcludeFromCodeCoverage]
public partial class AgeDiscountView
{
	#region properties

	/// <summary>
	/// The change handler only ever changes the expiry-label properties and can hide the discount
	/// information. It never sets the discount information back to visible.
	/// </summary>
	public static readonly BindableProperty TariffProfileProperty = BindableProperty.Create(nameof(TariffProfile), typeof(TariffProfileDefinition), typeof(AgeDiscountView), null, propertyChanged: OnTariffProfileChanged);
	public TariffProfileDefinition TariffProfile
	{
		get => (TariffProfileDefinition)GetValue(TariffProfileProperty);
		set => SetValue(TariffProfileProperty, value);
	}

	public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(AgeDiscountView), null, propertyChanged: OnTitleChanged);
	public string Title
	{
		get => (string)GetValue(TitleProperty);
		set => SetValue(TitleProperty, value);
	}

	public static readonly BindableProperty RectangleColorProperty = BindableProperty.Create(nameof(RectangleColor), typeof(Color), typeof(AgeDiscountView));
	public Color RectangleColor
	{
		get => (Color)GetValue(RectangleColorProperty);
		set => SetValue(RectangleColorProperty, value);
	}
	
	/// <summary>
	/// Labels fall back to the "Mulish" font family unless a binding or setter overrides it.
	/// </summary>
	public static readonly BindableProperty LabelFontFamilyProperty = BindableProperty.Create(nameof(LabelFontFamily), typeof(string), typeof(AgeDiscountView), "Mulish");
	public string LabelFontFamily
	{
		get => (string)GetValue(LabelFontFamilyProperty);
		set => SetValue(LabelFontFamilyProperty, value);
	}
	
	public static readonly BindableProperty IsAgeDiscountExpiryLabelVisibleProperty = BindableProperty.Create(nameof(IsAgeDiscountExpiryLabelVisible), typeof(bool), typeof(AgeDiscountView));
	public bool IsAgeDiscountExpiryLabelVisible
	{
		get => (bool)GetValue(IsAgeDiscountExpiryLabelVisibleProperty);
		set => SetValue(IsAgeDiscountExpiryLabelVisibleProperty, value);
	}
	
	public static readonly BindableProperty AgeDiscountExpiryLabelProperty = BindableProperty.Create(nameof(AgeDiscountExpiryLabel), typeof(string), typeof(AgeDiscountView));
	public string AgeDiscountExpiryLabel
	{
		get => (string)GetValue(AgeDiscountExpiryLabelProperty);
		set => SetValue(AgeDiscountExpiryLabelProperty, value);
	}
	
	/// <summary>
	/// Only the tariff-profile handler writes this property, and only to hide the discount
	/// information when an expiry date is shown.
	/// </summary>
	private static readonly BindableProperty IsProductDiscountInformationVisibleProperty = BindableProperty.Create(nameof(IsDiscountInformationVisible), typeof(bool), typeof(AgeDiscountView));
	public bool IsDiscountInformationVisible
	{
		get => (bool)GetValue(IsProductDiscountInformationVisibleProperty);
		set => SetValue(IsProductDiscountInformationVisibleProperty, value);
	}
	
	private static readonly BindableProperty IsTitleVisibleProperty = BindableProperty.Create(nameof(IsTitleVisible), typeof(bool), typeof(AgeDiscountView));
	public bool IsTitleVisible
	{
		get => (bool)GetValue(IsTitleVisibleProperty);
		set => SetValue(IsTitleVisibleProperty, value);
	}

	#endregion

	public AgeDiscountView()
	{
		InitializeComponent();

		// The colour resource key is picked once, here, from the white/grey pair through
		// `DisplayValue`, so nothing in this class updates it later. `Application.Current` must
		// exist before the view is built.
		RectangleColor = Application.Current!.Resources.GetResourceValue<Color>(new ThemeValue<string>("ObbeZoWhite", "ObbeZoGrey800").DisplayValue);
	}

	private static void OnTariffProfileChanged(BindableObject bindable, object oldValue, object newValue)
	{
		if (bindable is not AgeDiscountView ageDiscountView)
		{
			return;
		}

		// `TariffProfileInstance` is tested before `TariffProfileDefinition`, so an instance value
		// takes this branch. A null value matches neither branch and leaves every property as it
		// was.
		if (newValue is TariffProfileInstance tariffProfile)
		{
			// Without an expiry date only the label is hidden. The old label text and the
			// discount-information flag are left unchanged.
			if (tariffProfile.ValidUntil == null)
			{
				ageDiscountView.IsAgeDiscountExpiryLabelVisible = false;
				return;
			}
			
			ageDiscountView.IsAgeDiscountExpiryLabelVisible = true;
			ageDiscountView.IsDiscountInformationVisible = false;
			// The fixed pattern gives a two-digit day, a two-digit month and a four-digit year,
			// joined by hyphens. The result goes into the resource's format string.
			var validUntil = tariffProfile.ValidUntil.Value.ToString("dd-MM-yyyy", CultureInfo.CurrentCulture);
			ageDiscountView.AgeDiscountExpiryLabel = string.Format(CultureInfo.CurrentCulture, AppResources.AgeDiscountExpiresOn, validUntil);
		}
		else if (newValue is TariffProfileDefinition)
		{
			ageDiscountView.IsAgeDiscountExpiryLabelVisible = false;
		}
	}

	private static void OnTitleChanged(BindableObject bindable, object oldValue, object newValue)
	{
		if (bindable is AgeDiscountView view)
		{
			// A null or empty title hides the title. Any other string shows it, including one made
			// only of whitespace.
			view.IsTitleVisible = !string.IsNullOrEmpty((string?)newValue);
		}
	}
}
