/*
 * Holds the platform name and the app language as settable properties.
 */
using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.App.Implementation.Services
{
    public interface IDeviceInfoService
    {
        public string Platform { get; set; }
        public Language AppLanguage { get; set; }
    }
}
