/*
 * What's-new wizard page with build-time compiled XAML that hands its view model to the base page,
 * then builds its controls.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.WhatsNew;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.WhatsNew;

[XamlCompilation(XamlCompilationOptions.Compile)]
[ExcludeFromCodeCoverage]
public partial class WhatsNewPage : BaseContentPage
{
	public WhatsNewPage(WhatsNewPageViewModel viewModel) : base(viewModel)
	{
		// The base constructor has already run here, so the view model is passed on before the
		// XAML controls exist.
		InitializeComponent();
	}
}
