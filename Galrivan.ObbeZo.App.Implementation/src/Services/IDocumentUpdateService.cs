/*
 * Turns the list of document update response items into a list of DocumentUpdate entries.
 */
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model.UserAppConfig;

namespace Galrivan.ObbeZo.App.Implementation.Services;
public interface IDocumentUpdateService
{
    public IList<DocumentUpdate> ProcessIncomingNotices(
            IList<DocumentUpdatesResponseData> documentUpdates);
}
