/*
 * Visual variants a button can take: primary, secondary or ghost.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model;

public enum ButtonVariant
{
    Primary,
    Secondary,
    Ghost
}
