/*
 * Code-behind for a modal page that loads its XAML layout, then takes its view model from the
 * app-wide service provider and binds the page to it.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Sns;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Sns;

public partial class FindSnsPanCardYouWantToLinkPage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly FindSnsPanCardYouWantToLinkPageViewModel _viewModel;

    public FindSnsPanCardYouWantToLinkPage() : base(true)
    {
        InitializeComponent();
        // GetService returns null when no such view model is registered, leaving the page's
        // bindings without a source.
        _viewModel = Startup.ServiceProvider.GetService<FindSnsPanCardYouWantToLinkPageViewModel>();
        BindingContext = _viewModel;
    }
}
