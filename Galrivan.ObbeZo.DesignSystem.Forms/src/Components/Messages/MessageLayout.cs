namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Messages;

/// <summary>
/// How a Message arranges its parts: the icon with text, or a round image beside a title and text.
/// </summary>
public enum MessageLayout
{
    Default,
    RoundImageWithTitleAndText
}
