/*
 * Builds the products page, taking its view model from the app's service provider and starting the
 * product load in the background while the page is constructed.
 */
using CommunityToolkit.Maui.Layouts;
using Microsoft.Extensions.DependencyInjection;
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public partial class ProductsPage : BaseContentPage
{
    private readonly ProductsPageViewModel _productsPageViewModel;
    public ProductsPage()
    {
        _productsPageViewModel = Startup.ServiceProvider.GetService<ProductsPageViewModel>();
        // The load runs on the thread pool and is not awaited, so the constructor goes on while
        // products are still loading.
        _ = Task.Run(_productsPageViewModel.RetrieveProductsAsync);
        BindingContext = _productsPageViewModel;
        InitializeComponent();
    }
}
