/*
 * Fetches the products held under one xtat as a collection.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
namespace Galrivan.ObbeZo.App.Implementation.Business;
public interface IProducts
{
    Task<ICollection<Product>> GetProductsAsync(Guid xtat);
}
