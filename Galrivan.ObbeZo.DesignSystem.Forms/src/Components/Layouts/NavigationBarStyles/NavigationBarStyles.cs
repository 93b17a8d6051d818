/*
 * Defines how a navigation bar reacts to its page. A behavior first gets state callbacks that set
 * title visibility and separator state, and is then told when scrolling reaches or leaves the top.
 * The main-page style shrinks the back button to half size after leaving the top and restores it
 * on return. The sub-page style also scales the title down and slides it toward the screen center.
 * The modal style hides the title and ignores scrolling.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts.NavigationBarStyles;

/// <summary>
/// Bundles the title label and back button so the scroll handlers can animate them; each handler
/// returns early when a control it needs is null.
/// </summary>
public class NavigationBarControls
{
    internal readonly Button BackButton;
    internal readonly Label TitleLabel;

    public NavigationBarControls(Label titleLabel, Button backButton)
    {
        BackButton = backButton;
        TitleLabel = titleLabel;
    }
}

public class MainPageNavigationBar : INavigationBarBehavior
{
    /// <summary>
    /// Null until Initialize runs; the scroll handlers use null-conditional calls, so they skip
    /// separator updates before then.
    /// </summary>
    private State.NavigationBarStateCallBacks? _navigationBarState;

    public void Initialize(State.NavigationBarStateCallBacks stateCallbacks)
    {
        _navigationBarState = stateCallbacks;
        _navigationBarState.ShowTitle(true);
        _navigationBarState.MaybeHideSeparator(true);
    }

    [ExcludeFromCodeCoverage(Justification = "Dependency on maui/platform animations makes it unfeasible to test")]
    public void OnTopOfPageReached(NavigationBarControls? controls)
    {
        // Without a back button there is nothing to animate, so the separator is also left
        // unchanged.
        if (controls?.BackButton == null)
        {
            return;
        }

        _navigationBarState?.MaybeHideSeparator(true);
        // The animation runs from 0 to 1, and each tick starts a 250 ms ScaleTo back to scale 1 on
        // the back button, which owns the committed animation.
        var resizeToNormalSizeAnimation = new Animation(v => controls.BackButton.ScaleTo(1, 250, Easing.CubicInOut), 0, 1);
        resizeToNormalSizeAnimation.Commit(
            owner: controls.BackButton,
            name: "resizeBackButtonToNormalSize");
    }

    [ExcludeFromCodeCoverage(Justification = "Dependency on maui/platform animations makes it unfeasible to test")]
    public void OnDepartureFromTopOfPage(NavigationBarControls? controls)
    {
        if (controls?.BackButton == null)
        {
            return;
        }

        _navigationBarState?.MaybeHideSeparator(false);

        const double smallBackButtonScale = 0.5;
        var resizeToSmallSizeAnimation = new Animation(v => controls.BackButton.ScaleTo(smallBackButtonScale, 250, Easing.CubicInOut), 0, 1);
        resizeToSmallSizeAnimation.Commit(
            owner: controls.BackButton,
            name: "resizeBackButtonToSmallSize");
    }
}

public class ModalPageNavigationBar : INavigationBarBehavior
{
    public void Initialize(State.NavigationBarStateCallBacks stateCallbacks)
    {
        stateCallbacks.ShowTitle(false);
        stateCallbacks.MaybeHideSeparator(true);
    }

    public void OnTopOfPageReached(NavigationBarControls? controls)
    {
    }

    public void OnDepartureFromTopOfPage(NavigationBarControls? controls)
    {
    }
}

public class SubPageNavigationBar : INavigationBarBehavior
{
    private const int AnimationLength = 500;
    /// <summary>
    /// Screen width in device-independent units, captured once when the instance is created; for
    /// example, 1170 pixels at density 3 gives 390.
    /// </summary>
    private readonly double _screenWidth = DeviceDisplay.Current.MainDisplayInfo.Width / DeviceDisplay.Current.MainDisplayInfo.Density;
    private readonly Easing _easingType = Easing.CubicInOut;
    private State.NavigationBarStateCallBacks? _navigationBarState;

    public void Initialize(State.NavigationBarStateCallBacks stateCallbacks)
    {
        _navigationBarState = stateCallbacks;
        _navigationBarState.ShowTitle(true);
        _navigationBarState.MaybeHideSeparator(true);
    }

    [ExcludeFromCodeCoverage(Justification = "Dependency on maui/platform implementation, makes it unfeasible to test this")]
    public void OnDepartureFromTopOfPage(NavigationBarControls? controls)
    {
        // Unlike the main-page style, this updates the separator before the null check, so it
        // changes even when the controls are missing.
        _navigationBarState?.MaybeHideSeparator(false);
        if ((controls?.TitleLabel == null) || (controls?.BackButton == null))
        {
            return;
        }

        //Math the place on x axis the title should traverse
        var mainpageScreenCenter = _screenWidth / 2;
        var titleLocation = GetScreenCoordinates(controls.TitleLabel);
        var pointCenterHorizontally = controls.TitleLabel.Width / 2;
        var pointCenterLabelPositionOnXaxis = titleLocation.X + pointCenterHorizontally;
        // Example: a width of 390 gives a center of 195; a title at X 56 with width 100 has its
        // center at 106, so it moves 89 units right. A negative value moves it left.
        var distanceOnXaxisToTraverse = mainpageScreenCenter - pointCenterLabelPositionOnXaxis;

        var resizeTitleAnimation = new Animation(v => controls.TitleLabel.ScaleTo(0.7, AnimationLength, _easingType), 0, 1);
        var translateTitleAnimation = new Animation(v => controls.TitleLabel.TranslateTo(distanceOnXaxisToTraverse, 0, AnimationLength, _easingType), 0, 1);
        var scaleDownBackButtonAnimation = new Animation(v => controls.BackButton.ScaleTo(0.8, AnimationLength, _easingType), 0, 1);

        // All three animations run together under one name, owned by the title label.
        resizeTitleAnimation
            .WithConcurrent(translateTitleAnimation)
            .WithConcurrent(scaleDownBackButtonAnimation)
            .Commit(
                owner: controls.TitleLabel,
                name: "ToSmallTitleSizeAnimation");
    }

    [ExcludeFromCodeCoverage(Justification = "Dependency on maui/platform implementatoin, makes it unfeasible to test this")]
    public void OnTopOfPageReached(NavigationBarControls? controls)
    {
        _navigationBarState?.MaybeHideSeparator(true);

        if ((controls?.TitleLabel == null) || (controls?.BackButton == null))
        {
            return;
        }

        var resizeTitleAnimation = new Animation(v => controls.TitleLabel.ScaleTo(1, AnimationLength, _easingType), 0, 1);
        // Translating to 0,0 returns the title to its laid-out position, undoing the departure
        // offset.
        var translateTitleAnimation = new Animation(v => controls.TitleLabel.TranslateTo(0, 0, AnimationLength, _easingType), 0, 1);
        var scaleUpBackButtonAnimation = new Animation(v => controls?.BackButton.ScaleTo(1, AnimationLength, _easingType), 0, 1);

        resizeTitleAnimation
            .WithConcurrent(translateTitleAnimation)
            .WithConcurrent(scaleUpBackButtonAnimation)
            .Commit(
                owner: controls.TitleLabel,
                name: "ToOriginalTitleSizeAnimation");
    }

    /// <summary>
    /// Adds the X and Y of each VisualElement ancestor to the view's own position and stops at the
    /// first parent that is not one; for example, a label at X 40 inside a parent at X 16 gives 56.
    /// </summary>
    private static Point GetScreenCoordinates(VisualElement view)
    {
        var point = new Point(view.X, view.Y);

        while (view.Parent is VisualElement parent)
        {
            point = point.Offset(parent.X, parent.Y);
            view = parent;
        }

        return point;
    }
}
