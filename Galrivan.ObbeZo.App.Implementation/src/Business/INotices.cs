/*
 * Fetches the notices that are currently active, as an enumerable of Notice.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Implementation.Model.Notices;

namespace Galrivan.ObbeZo.App.Implementation.Business
{
    public interface INotices
    {
        Task<IEnumerable<Notice>> RetrieveActiveNoticesAsync();
    }
}
