/*
 * Builds a circular page indicator for the footer. Its count and position are bound to this
 * footer's PageIndicatorCount and PageIndicatorPosition properties, and its light and dark theme
 * colors come from resource keys resolved by FindResource.
 */
using Microsoft.Maui.Controls;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;

public partial class StickyButtonsFooter
{
	private IndicatorView CreatePageIndicator()
	{
		var pageIndicator = new IndicatorView();
		pageIndicator.SetBinding(IndicatorView.CountProperty, new Binding("PageIndicatorCount", source: this));
		pageIndicator.SetBinding(IndicatorView.PositionProperty, new Binding("PageIndicatorPosition", source: this));
		pageIndicator.IndicatorsShape = IndicatorShape.Circle;
		pageIndicator.IndicatorSize = 8.0;
		pageIndicator.IsEnabled = false;
		// SetAppTheme takes the light-theme value first and the dark-theme value second.
		pageIndicator.SetAppTheme(IndicatorView.IndicatorColorProperty, FindResource("ObbeZoBlue100"), FindResource("ObbeZoGrey600"));
		pageIndicator.SetAppTheme(IndicatorView.SelectedIndicatorColorProperty, FindResource("ObbeZoBlue500"), FindResource("ObbeZoBlue400"));
		pageIndicator.HorizontalOptions = LayoutOptions.Center;
		return pageIndicator;
	}

	private object FindResource(string key)
	{
		// Resources on this element take precedence over the application resources.
		if (Resources != null && Resources.TryGetValue(key, out var value))
		{
			return value;
		}

		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
		{
			return appValue;
		}

		// A key found in neither dictionary yields null, which SetAppTheme then receives as that
		// theme's color.
		return null;
	}
}
