namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Messages;

/// <summary>
/// What a Message tells the user.
/// </summary>
public enum MessageType
{
    Info
}
