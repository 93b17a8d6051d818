/*
 * Declares an awaitable initialization contract for the user app config retry service.
 */
using System.Threading.Tasks;

namespace Galrivan.ObbeZo.App.Forms.Services
{
    public interface IUserAppConfigRetryService
    {
        /// <summary>
        /// Callers await the returned Task to know when initialization has finished.
        /// </summary>
        Task Initialize();
    }
}
