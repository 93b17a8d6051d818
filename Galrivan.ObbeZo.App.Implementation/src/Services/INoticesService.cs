/*
 * Fetches the current notices asynchronously as an enumerable.
 */
using Galrivan.ObbeZo.App.Implementation.Model.Notices;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface INoticesService
{
    Task<IEnumerable<Notice>> RetrieveNoticesAsync();
}
