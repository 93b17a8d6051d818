/*
 * Code-behind for a MAUI content view whose visible content is declared in its paired XAML markup.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
 
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Messages;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens.PaymentCardMessages;

public partial class PaymentCardRetiredStateMessage : ContentView
{
    public PaymentCardRetiredStateMessage()
	{
		// Builds the controls declared in the XAML; without this call the view shows nothing.
		InitializeComponent();
    }
}
