/*
 * Code-behind for a .NET MAUI content view; its only job is loading the view's compiled XAML
 * markup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens.PaymentCardMessages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PaymentCardWaitingForDebtSettlementMessage : ContentView
{
	public PaymentCardWaitingForDebtSettlementMessage()
	{
		// Builds the child elements declared in the XAML; the view stays empty without this call.
		InitializeComponent();
	}
}
