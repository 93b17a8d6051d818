using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Asn;

[global::Microsoft.Maui.Controls.Xaml.XamlCompilation(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
public partial class FindAsnIbanCardYouWantToLinkPage : global::Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts.ModalPage, IRequirePaymentCardRefresh
{
	
	private readonly global::Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Asn.FindAsnIbanCardYouWantToLinkPageViewModel _viewModel;
	
	public FindAsnIbanCardYouWantToLinkPage() : base(true)
	{ 
		InitializeComponent();
		this._viewModel =
		Startup.ServiceProvider.GetService<global::Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Asn.FindAsnIbanCardYouWantToLinkPageViewModel>();	
		this._viewModel.NextButtonClickCommand = new global::Microsoft.Maui.Controls.Command(async () =>
		{
		await this.Navigation.PushAsync(new BindTokenByIbanPageAsn()).ConfigureAwait(continueOnCapturedContext: false); }
);
		BindingContext = this._viewModel;
	}
}
