// Stand-in for CommunityToolkit.Maui.Core's StatusBarStyle (not served here): the colour of the status bar's
// icons and text.
namespace CommunityToolkit.Maui.Core;

public enum StatusBarStyle
{
    DarkContent,
    LightContent,
}
