/*
 * Builds the balance help page by resolving its view model from the app's service provider, giving
 * it the requested change mode, and binding it as the page's data context.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;

namespace Galrivan.ObbeZo.App.Forms.Pages;

/// <summary>
/// A page that provides more information about balance management
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public partial class MoreAboutBalanceHelpPage
{
    public MoreAboutBalanceHelpPage(ChangeBalanceMode mode)
    {
        this.InitializeComponent();

        var vm = Startup.ServiceProvider.GetService<MoreAboutBalanceHelpPageViewModel>();
        // The mode is set before binding, so bindings read it when they first attach.
        vm.Mode = mode;
        this.BindingContext = vm;
    }
}
