/*
 * Page layout states; None comes first, so it is the default value.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model;

public enum LayoutState
{
    None,
    Loading,
    Saving,
    Success,
    Error,
    Empty,
    Custom,
}
