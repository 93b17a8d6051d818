using CommunityToolkit.Maui.Behaviors;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Onboarding;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class OnboardingPage : BaseContentPage
{
	/// <summary>
	/// Slides, indicator and status bar all bind to the view model.
	/// </summary>
	public OnboardingPage()
	{
		InitializeComponent();
	}
}
