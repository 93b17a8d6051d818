/*
 * Builds an error Message whose text tracks the footer's ErrorMessage and whose style follows a
 * dynamic resource.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Messages;
#nullable disable

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;

public partial class StickyButtonsFooter : global::Microsoft.Maui.Controls.ContentView
{
	private DataTemplate ErrorMessageTemplate => new DataTemplate(() =>
	{
		var message = new Message();
		// The source is the footer itself, so the text ignores the BindingContext.
		message.SetBinding(Message.TextProperty, new Binding("ErrorMessage", source: this));
		message.SetDynamicResource(VisualElement.StyleProperty, "DefaultErrorMessageStyle");
		// Setting the margin locally makes it win over any margin the style sets.
		message.SetValue(View.MarginProperty, new Thickness(0));
		return message;
	});
}
