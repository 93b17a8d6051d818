/*
 * Footer message kinds, ranging from None through fixed messages and a page indicator to Custom.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model.DesignSystem;


public enum FooterMessage
{
    None,
    SafeDataProcessingMessage,
    WaitMessage,
    LoginMessage,
    PageIndicator,
    Custom,
}
