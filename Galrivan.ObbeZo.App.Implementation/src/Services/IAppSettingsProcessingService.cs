/*
 * Handles an AppSettingsResponseData and reports the outcome as a bool.
 */
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IAppSettingsProcessingService
{
    bool HandleAppSettings(AppSettingsResponseData appSettings);
}
