using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

public partial class OvPasPreviewPage : BaseModalPage
{
	#region Private Fields

	/// <summary>
	/// The XAML compiles its bindings against this view model type, which supplies NameLine1,
	/// NameLine2 and ActionBack.
	/// </summary>
	private readonly OvPasPreviewPageViewModel _viewModel;

	#endregion
}
