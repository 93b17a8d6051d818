namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;

public enum FooterButtonLayout
{
    Empty,
    PrimaryButtonOnly,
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
