/*
 * Returns the products the client reports for the given xtat value, passing the call straight
 * through without filtering or null checks.
 */
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Business;

public class Products : IProducts
{
    private IProductsClient _productsClient;

    public Products(IProductsClient productsClient)
    {
        _productsClient = productsClient;
    }

    public async Task<ICollection<Product>> GetProductsAsync(Guid xtat)
    {
        return await _productsClient.GetProductsAsync(xtat);
    }
}
