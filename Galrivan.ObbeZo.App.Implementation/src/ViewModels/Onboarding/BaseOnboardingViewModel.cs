/*
 * Abstract base for onboarding steps: each subclass fills the display properties in its
 * constructor, and the setters are protected, so the view can only read them.
 */
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Onboarding;

public abstract class BaseOnboardingViewModel
{
    public string Image { get; protected set; }
    public string BackgroundColor { get; protected set; }
    public string Title { get; protected set; }
    public string Description { get; protected set; }
    public bool ShowPreviousButton { get; protected set; }
    public bool ShowNextButton { get; protected set; }

    /// <summary>
    /// The step's action when the user moves forward; a step with nothing to do returns a completed
    /// task.
    /// </summary>
    public abstract Task HandleOnNextAsync();
}
