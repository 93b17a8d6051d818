/*
 * Holds the two bool callbacks a navigation bar behavior calls to set separator and title state; a
 * null argument becomes a no-op, so behaviors can call them without checks.
 */
using System;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts.NavigationBarStyles.State;

public class NavigationBarStateCallBacks
{
    public NavigationBarStateCallBacks(
        Action<bool>? maybeHideSeperator,
        Action<bool>? showTitle)
    {
        MaybeHideSeparator = maybeHideSeperator ?? (_ => { });
        ShowTitle = showTitle ?? (_ => { });
    }

    public Action<bool> MaybeHideSeparator { get; }
    public Action<bool> ShowTitle { get; }
}
