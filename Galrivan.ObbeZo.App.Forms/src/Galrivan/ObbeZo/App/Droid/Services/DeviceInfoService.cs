/*
 * Exposes the app language, read and written through Localization, and the platform name taken
 * once from MAUI device info when the service is built.
 */
using Microsoft.Maui.Devices;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;


namespace Galrivan.ObbeZo.App.Droid.Services
{
    public class DeviceInfoService : IDeviceInfoService
    {
        public Language AppLanguage
        {
            get => Localization.LanguagePreference();
            set => Localization.UpdateLanguagePreference(value);
        }

        public string Platform { get; set; } = DeviceInfo.Platform.ToString() ?? string.Empty;
    }
}
