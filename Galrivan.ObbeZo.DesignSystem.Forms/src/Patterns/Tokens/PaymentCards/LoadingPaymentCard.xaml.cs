/*
 * A MAUI Border whose contents come from its companion XAML, compiled ahead and built in the
 * constructor.
 */
using Microsoft.Maui.Controls.Xaml;
namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens.PaymentCards;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LoadingPaymentCard : Border
{
    public LoadingPaymentCard()
    {
        InitializeComponent();
    }
}
