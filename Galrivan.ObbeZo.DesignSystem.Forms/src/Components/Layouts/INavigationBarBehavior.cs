using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts.NavigationBarStyles;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts.NavigationBarStyles.State;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

/// <summary>
/// How a navigation bar reacts to its page being scrolled away from, and back to, the top.
/// </summary>
public interface INavigationBarBehavior
{
    void Initialize(NavigationBarStateCallBacks stateCallbacks);
    void OnTopOfPageReached(NavigationBarControls? controls);
    void OnDepartureFromTopOfPage(NavigationBarControls? controls);
}
