namespace Galrivan.ObbeZo.App.Client.Services;

/// <summary>
/// The version of the installed app, as sent to the API and compared with the supported one.
/// </summary>
public interface IVersionTrackingService
{
    string CurrentVersion { get; }

    string CurrentVersionWithoutAppendix { get; }
}
