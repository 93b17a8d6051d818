/*
 * Builds a two-column row for the footer's wait message: a clock icon beside a label that shows
 * this view's CustomWaitMessage, with both colored from theme resources.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.DesignSystem.Forms.Controls;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Messages;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;

public partial class StickyButtonsFooter : ContentView
{
	private Grid CreateWaitMessageView()
	{
		// The Auto column fits the 28-unit icon, and the Star column gives the message the rest of
		// the width.
		var grid = new Grid
		{
			ColumnSpacing = 8.0,
			ColumnDefinitions =
			{
				new ColumnDefinition(GridLength.Auto),
				new ColumnDefinition(GridLength.Star)
			}
		};

		var clockImage = new ObbeZoImage
		{
			Source = ImageSource.FromFile("clock_outline_regular.png"),
			VerticalOptions = LayoutOptions.Start,
			WidthRequest = 28.0,
			HeightRequest = 28.0
		};
		Grid.SetColumn(clockImage, 0);
		// Light theme uses ObbeZoBlue700 and dark theme uses ObbeZoWhite; a key that isn't found
		// gives null.
		clockImage.SetAppTheme<object>(ObbeZoImage.ColorProperty, FindResourceValue("ObbeZoBlue700"), FindResourceValue("ObbeZoWhite"));
		// Only the label is read aloud.
		AutomationProperties.SetIsInAccessibleTree(clockImage, false);
		grid.Children.Add(clockImage);

		var messageLabel = new Label();
		Grid.SetColumn(messageLabel, 1);
		// The source is the footer itself, so the text follows CustomWaitMessage whatever the
		// BindingContext.
		messageLabel.SetBinding(Label.TextProperty, new Binding("CustomWaitMessage", source: this));
		messageLabel.SetAppTheme<object>(Label.TextColorProperty, FindResourceValue("ObbeZoBlue700"), FindResourceValue("ObbeZoWhite"));
		messageLabel.Margin = new Thickness(0.0);
		messageLabel.StyleClass = new List<string>(1) { "LabelSmallFontSize" };
		messageLabel.VerticalOptions = LayoutOptions.Start;
		grid.Children.Add(messageLabel);

		return grid;
	}

	/// <summary>
	/// Keys in this view's Resources win over application resources; returns null if neither has
	/// the key.
	/// </summary>
	private object FindResourceValue(string key)
	{
		if (Resources != null && Resources.TryGetValue(key, out var value))
		{
			return value;
		}

		return Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value) ? value : null;
	}
}
