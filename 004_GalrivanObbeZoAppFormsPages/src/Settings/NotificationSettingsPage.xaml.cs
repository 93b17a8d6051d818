#nullable disable
using Maui.Skeleton;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

namespace Galrivan.ObbeZo.App.Forms.Pages.Settings;

public partial class NotificationSettingsPage : BaseContentPage
{
    /// <summary>
    /// Null until a NotificationSettingsPageViewModel is assigned as BindingContext; any other
    /// context also yields null.
    /// </summary>
    private NotificationSettingsPageViewModel ViewModel => BindingContext as NotificationSettingsPageViewModel;

    public NotificationSettingsPage()
	{
		// Must run first so the XAML-named elements such as ScrollBehavior exist before use.
		InitializeComponent();
	}
}
