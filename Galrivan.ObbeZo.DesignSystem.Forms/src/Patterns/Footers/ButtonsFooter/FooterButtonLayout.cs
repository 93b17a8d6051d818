/*
 * Two enums naming the footer's button arrangements and error presentations; Single is an alias of
 * PrimaryButtonOnly.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;

public enum FooterButtonLayout
{
    Empty,
    PrimaryButtonOnly,
    Single = PrimaryButtonOnly,
    Horizontal,
    Vertical,
    VerticalWithTwoSecondaryStyledButtons,
    Custom
}

public enum FooterErrorLayout
{
    NoCardView,
    CardView,
    Custom
}
