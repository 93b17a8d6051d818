/*
 * Eight navigation bar looks, which the bar maps onto three scroll behaviours.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

public enum NavigationBarStyle
{
    Default,
    Large,
    Collapsible,
    Secondary,
    ModalWithCancelButton,
    Dark,
    Container,
    CompanyWithDetailsPage
}
