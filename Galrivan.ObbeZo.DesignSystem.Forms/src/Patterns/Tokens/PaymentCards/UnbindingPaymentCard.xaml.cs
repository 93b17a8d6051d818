/*
 * A Border subclass whose content comes entirely from its XAML, compiled at build time.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens.PaymentCards;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class UnbindingPaymentCard : Border
{
    public UnbindingPaymentCard()
    {
        // Builds the XAML-defined children; without this call the border renders empty.
        InitializeComponent();
    }
}
