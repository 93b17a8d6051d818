/*
 * Ends a token through the request passed to EndTokenOrderAsync.
 */
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Business
{
    public interface IOvPas
    {
        Task EndTokenOrderAsync(EndTokenRequest endTokenRequest);
    }
}
