/*
 * Declares a platform hook that sends the app to the background.
 */
namespace Galrivan.ObbeZo.App.Forms.Platforms.Services
{
    public interface IPlatformService
    {
        void SendAppToBackground();
    }
}
