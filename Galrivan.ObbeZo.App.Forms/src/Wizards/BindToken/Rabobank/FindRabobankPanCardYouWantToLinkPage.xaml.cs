/*
 * Builds a modal page whose XAML bindings resolve against a view model taken from the
 * application-wide service provider when the page is constructed.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Rabobank;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;
namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Rabobank;

public partial class FindRabobankPanCardYouWantToLinkPage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly FindRabobankPanCardYouWantToLinkPageViewModel _viewModel;
    public FindRabobankPanCardYouWantToLinkPage() : base(true)
    {
        InitializeComponent();

        // GetService returns null if the view model is not registered, so the page would then bind
        // to nothing.
        _viewModel = Startup.ServiceProvider.GetService<FindRabobankPanCardYouWantToLinkPageViewModel>();

        BindingContext = _viewModel;
    }
}
