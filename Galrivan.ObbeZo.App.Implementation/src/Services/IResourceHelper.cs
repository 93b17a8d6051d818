/*
 * Looks up a resource by key and returns it as the requested type.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services
{
    public interface IResourceHelper
    {
        T GetResource<T>(string key);
    }
}
