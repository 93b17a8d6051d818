/*
 * Two accessibility kinds a control can be given: button or link.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Types;

public enum AccessibilityType
{
    Button,
    Link
}
