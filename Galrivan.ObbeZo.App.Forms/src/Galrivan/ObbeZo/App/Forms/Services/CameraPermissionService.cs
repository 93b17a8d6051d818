namespace Galrivan.ObbeZo.App.Forms.Services;

public static class CameraPermissionService
{
    /// <summary>
    /// Asks for the camera only when it is not granted yet.
    /// </summary>
    public static async Task<PermissionStatus> CheckAndRequestCameraPermissionAsync()
    {
        var status = await Permissions.CheckStatusAsync<Permissions.Camera>();
        if (status != PermissionStatus.Granted)
        {
            status = await Permissions.RequestAsync<Permissions.Camera>();
        }

        return status;
    }
}
