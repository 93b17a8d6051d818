namespace Galrivan.ObbeZo.App.Client.Services;

public interface IVersionTrackingService
{
    string CurrentVersion { get; }

    string CurrentVersionWithoutAppendix { get; }
}
