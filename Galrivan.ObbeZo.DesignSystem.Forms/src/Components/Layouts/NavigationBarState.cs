/*
 * Holds observable navigation-bar flags for title visibility and separator hiding, which a
 * swappable behavior writes through callbacks handed to it. Bindings observe the changes via
 * PropertyChanged. The always-hide option forces the separator flag true.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts.NavigationBarStyles;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts.NavigationBarStyles.State;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

public class NavigationBarState : ObservableObject
{
    private readonly Func<bool> _alwaysHideSeperatorOption;
    private bool _showTitle;
    private bool _hideSeperator;

    public INavigationBarBehavior Behavior { get; private set; }


    public NavigationBarState(Func<bool> alwaysHideSeperatorOption)
    {
        ArgumentNullException.ThrowIfNull(alwaysHideSeperatorOption);

        _alwaysHideSeperatorOption = alwaysHideSeperatorOption;

        // The option must be stored before this call, because Initialize may invoke
        // SetHideSeperator, which reads it.
        WithBehavior(new MainPageNavigationBar());
    }


    public bool ShowTitle
    {
        get => _showTitle;
        private set
        {
            _showTitle = value;
            OnPropertyChanged(nameof(ShowTitle));
        }
    }

    public bool HideSeparator
    {
        get => _hideSeperator;
        private set
        {
            _hideSeperator = value;
            OnPropertyChanged(nameof(HideSeparator));
        }
    }

    private void SetHideSeperator(bool newState)
    {
        // The option is re-read on every update; for example, option true with newState false
        // still yields true.
        HideSeparator = _alwaysHideSeperatorOption() | newState;
    }

    private void SetShowTitle(bool showTitle)
    {
        ShowTitle = showTitle;
    }

    public void WithBehavior(INavigationBarBehavior behavior)
    {
        ArgumentNullException.ThrowIfNull(behavior);

        var stateCallBacks = new NavigationBarStateCallBacks(SetHideSeperator, SetShowTitle);
        Behavior = behavior;
        // Both flags keep their previous values until the new behavior calls a setter.
        behavior.Initialize(stateCallBacks);
    }
}
