/*
 * Starts an in-app update synchronously and returns no result.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IInAppUpdateService
{
    void StartUpdate();
}
