/*
 * Modal page that previews two name lines: the constructor resolves its view model from the app's
 * service provider, fills in both lines and a back command, then binds the page to it.
 */
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Microsoft.Extensions.DependencyInjection;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

public partial class OvPasPreviewPage : BaseModalPage
{
	#region Private Fields

	private readonly OvPasPreviewPageViewModel _viewModel;

	#endregion

	public OvPasPreviewPage(string nameLine1, string nameLine2)
	{
		InitializeComponent();
		_viewModel = Startup.ServiceProvider.GetService<OvPasPreviewPageViewModel>();
		_viewModel.NameLine1 = nameLine1;
		_viewModel.NameLine2 = nameLine2;
		// Going back pops this page off the page's own navigation stack.
		_viewModel.ActionBack = new Command(async () => await Navigation.PopAsync());
		BindingContext = _viewModel;
	}
}
