/*
 * Loads the products held on the selected payment card and exposes them as a list, with header and
 * footer texts and a technical-error flag. RetrieveProductsAsync first fills the list with
 * placeholder items so the loading skeleton shows. It then replaces them with products named in
 * the UI language, a single no-products entry, or an empty list on failure. The retry view model
 * is bound to the same command, and ProductsRefreshing keeps a second call from running while one
 * is in progress.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

public partial class ProductsPageViewModel : ObservableObject
{
    private const string LoadingSkeletonLabel = "loading skeleton, not shown";

    private readonly IProducts _products;
    private readonly ITransitAccounts _transitAccounts;

    [ObservableProperty]
    private bool _productsRefreshing;

    [ObservableProperty]
    private bool _showTechnicalError;

    [ObservableProperty]
    private bool _hasProducts;

    [ObservableProperty]
    private string _listViewHeaderLabelText;

    [ObservableProperty]
    private string _listViewFooterLabelText;

    [ObservableProperty]
    private List<ProductViewModel> _productsView;

    public ICommand RetrieveProductsCommand { get; }

    public FailedAndTryAgainViewModel FailedAndTryAgainViewModel { get; }

    public ProductsPageViewModel(IProducts products, ITransitAccounts transitAccounts,
        FailedAndTryAgainViewModel failedAndTryAgainViewModel)
    {
        _products = products;
        _transitAccounts = transitAccounts;
        FailedAndTryAgainViewModel = failedAndTryAgainViewModel;

        RetrieveProductsCommand = new Command(async () => await RetrieveProductsAsync().ConfigureAwait(false));

        FailedAndTryAgainViewModel.Command = RetrieveProductsCommand;
    }

    public async Task RetrieveProductsAsync()
    {
        // A call made while another is running returns at once; the finally block resets the flag
        // even when the load fails.
        if (ProductsRefreshing) { return; }

        ProductsRefreshing = true;
        ShowTechnicalError = false;

        try
        {
            SetMockProductsForLoadingSkeleton();

            // The card's personalized name is formatted into the header before the products
            // request, so the header shows during loading.
            ListViewHeaderLabelText = string.Format(
                provider: CultureInfo.InvariantCulture,
                format: AppResources.ProductsPage_ListHeaderInfo,
                _transitAccounts.SelectedPaymentCard.Personalization.Name);

            var retrievedProducts = await _products.GetProductsAsync(_transitAccounts.SelectedPaymentCard.Xtat);

            if (retrievedProducts.Count > 0)
            {
                var productsView = retrievedProducts
                    .Select(CreateProductViewModel)
                    .Where(p => !string.IsNullOrWhiteSpace(p.Name));

                ProductsView = productsView.ToList();

                // If every product name was blank, the filtered list is empty and the add-products
                // text is shown instead of the questions text.
                ListViewFooterLabelText = productsView.Any()
                    ? AppResources.ProductsPage_Questions
                    : AppResources.ProductsPage_AddProducts;
            }
            else
            {
                // An empty result becomes one entry carrying the no-products text, so the list
                // shows a message instead of nothing.
                var noProductsAvailableViewModel = new ProductViewModel()
                {
                    Name = AppResources.ProductsPage_NoProducts
                };

                ProductsView = new List<ProductViewModel>(capacity: 1) { noProductsAvailableViewModel };

                ListViewFooterLabelText = AppResources.ProductsPage_AddProducts;
            }
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex);
            ShowTechnicalError = true;
            // On failure the skeleton entries are removed, and ShowTechnicalError lets the retry
            // view appear.
            ProductsView = new List<ProductViewModel>();
        }
        finally
        {
            ProductsRefreshing = false;
        }
    }

    private static ProductViewModel CreateProductViewModel(Api.Product product)
    {
        // The text whose Language equals the current UI culture name, such as "fr-FR", is taken
        // first. Failing that, the "en-US" text is used; if neither exists, the name stays null
        // and the caller's filter drops the product.
        var productName = product.Name
            .FirstOrDefault(a => a.Language == CultureInfo.CurrentUICulture.ToString())?
            .Text;
        if (string.IsNullOrWhiteSpace(productName))
        {
            productName = product.Name
                .FirstOrDefault(a => a.Language == "en-US")?
                .Text;
        }
        return new ProductViewModel
        {
            Name = productName
        };
    }

    private void SetMockProductsForLoadingSkeleton()
    {
        // Overcome the iOS issue where Skeleton Layout won't show if list was previously empty
        ProductsView = new List<ProductViewModel>
        {
            new() { Name = LoadingSkeletonLabel },
            new() { Name = LoadingSkeletonLabel },
            new() { Name = LoadingSkeletonLabel },
            new() { Name = LoadingSkeletonLabel }
        };

        OnPropertyChanged(nameof(ProductsView));
    }
}
