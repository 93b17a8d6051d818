/*
 * Which side of the button text the icon is placed on.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Buttons.LoadingButton;

public enum IconLocation
{
    Left,
    Right
}
