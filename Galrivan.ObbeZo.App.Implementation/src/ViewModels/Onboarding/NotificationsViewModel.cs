/*
 * Onboarding step for notifications: the constructor sets the image, text and both navigation
 * buttons, and moving forward asks the push permission service for permission.
 */
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Onboarding;

public class NotificationsViewModel : BaseOnboardingViewModel
{
    private readonly IPushNotificationPermissionService _notificationPermissionService;

    public NotificationsViewModel(IPushNotificationPermissionService notificationPermissionService)
    {
        _notificationPermissionService = notificationPermissionService;
        Image = "onboarding_step_2_light.png";
        // The theme is read once, at construction, so a later theme switch does not change
        // BackgroundColor; with no current Application the comparison is false and the light-theme
        // key is used.
        BackgroundColor = Application.Current?.RequestedTheme == AppTheme.Dark
            ? "ObbeZoGreen500"
            : "ObbeZoGreen600";
        Title = AppResources.OnboardingPage_Notifications_Title;
        Description = AppResources.OnboardingPage_Notifications_Description;
        ShowPreviousButton = true;
        ShowNextButton = true;
    }

    public override async Task HandleOnNextAsync()
    {
        // The task completes once the permission service has finished asking, whatever the user
        // chose.
        await _notificationPermissionService.AskForPermissionAsync().ConfigureAwait(false);
    }
}
