/*
 * Builds a modal page from its XAML layout and binds it to a view model taken from the app-wide
 * service provider.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Asn;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Asn;

public partial class FindAsnPanCardYouWantToLinkPage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly FindAsnPanCardYouWantToLinkPageViewModel _viewModel;
    public FindAsnPanCardYouWantToLinkPage() : base(true)
    {
        InitializeComponent();
        // GetService returns null when this view model type isn't registered, so BindingContext
        // would then be null.
        _viewModel = Startup.ServiceProvider.GetService<FindAsnPanCardYouWantToLinkPageViewModel>();
        BindingContext = _viewModel;
    }
}
