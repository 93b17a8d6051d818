/*
 * First onboarding step: fixed image, colour key and text, with no Previous button, since nothing
 * comes before it.
 */
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Onboarding;

public class WelcomeViewModel : BaseOnboardingViewModel
{
    public WelcomeViewModel()
    {
        Image = "onboarding_step_1_light.png";
        BackgroundColor = "ObbeZoYellow500";
        Title = AppResources.OnboardingPage_Welcome_Title;
        Description = AppResources.OnboardingPage_Welcome_Description;
        ShowPreviousButton = false;
        ShowNextButton = true;
    }

    /// <summary>
    /// Nothing to do here, so moving forward only advances the flow.
    /// </summary>
    public override Task HandleOnNextAsync()
    {
        return Task.CompletedTask;
    }
}
