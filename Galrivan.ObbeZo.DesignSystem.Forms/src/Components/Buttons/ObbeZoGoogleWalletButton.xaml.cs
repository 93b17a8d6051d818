/*
 * Icon button variant that adds nothing beyond loading its own XAML layout.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons;

public partial class ObbeZoGoogleWalletButton : ObbeZoIconButton
{
    public ObbeZoGoogleWalletButton()
    {
        InitializeComponent();
    }
}
