/*
 * Builds a modal page's XAML content, then binds it to a view model taken from the app-wide
 * service provider.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.RegioBank;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.RegioBank;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FindRegioBankPanCardYouWantToLinkPage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly FindRegioBankPanCardYouWantToLinkPageViewModel _viewModel;
    public FindRegioBankPanCardYouWantToLinkPage() : base(true)
    {
        this.InitializeComponent();
        // GetService returns null when this view model type is not registered, which would leave
        // the binding context null.
        this._viewModel = Startup.ServiceProvider.GetService<FindRegioBankPanCardYouWantToLinkPageViewModel>();
        // Bindings declared in the XAML resolve against this view model once it is assigned here.
        base.BindingContext = this._viewModel;
    }
}
