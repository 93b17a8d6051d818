/*
 * Subclasses the MAUI Button; its empty constructor adds no behavior.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons;

public class ObbeZoAppleWalletButton : Microsoft.Maui.Controls.Button
{
    public ObbeZoAppleWalletButton()
    {

    }
}
