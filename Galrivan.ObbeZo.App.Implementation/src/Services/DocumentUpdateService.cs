/*
 * Turns server document-update responses into DocumentUpdate models. Each model keeps only the
 * highlight texts written in the app's current language. The language is read once per batch, and
 * each update is then mapped with that language.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.UserAppConfig;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public class DocumentUpdateService : IDocumentUpdateService {
    private readonly ILanguageInfo _language;

    public DocumentUpdateService(ILanguageInfo language) {
        _language = language;
    }

    /// <summary>
    /// The result has one entry per input, in the same order. A null input list throws from Select.
    /// </summary>
    public IList<DocumentUpdate> ProcessIncomingNotices(IList<DocumentUpdatesResponseData> documentUpdates) {
        Language appLanguage = _language.CurrentLanguage();

        return documentUpdates.Select(delegate(DocumentUpdatesResponseData documentUpdate) {
            return ToDocumentUpdate(documentUpdate, appLanguage);
        }).ToList();
    }

    private static DocumentUpdate ToDocumentUpdate(DocumentUpdatesResponseData documentUpdate, Language appLanguage) {
        string key = documentUpdate.Key;
        string version = documentUpdate.Version;
        // When the response has no highlights, null flows through to the localization step. That
        // step returns an empty list, so DocumentUpdate always gets a list.
        ICollection<HighlightResponseData> highlights = documentUpdate?.Highlights;
        IList<string> localizedHighlights = ToLocalizedHighlight(highlights?.ToList(), appLanguage);
        return new DocumentUpdate(key, version, localizedHighlights, documentUpdate.DocumentType);
    }

    /// <summary>
    /// Matches on the two-letter ISO code without regard to case. Example: app language "NL"
    /// matches a highlight with Lang "nl". Only the first match is used. With no match, or no items
    /// on it, the result is an empty list rather than null.
    /// </summary>
    private static IList<string> ToLocalizedHighlight(IList<HighlightResponseData> highLights, Language language) {
        string usedLanguageCode = language.TwoLetterIsoLanguage.ToLower(CultureInfo.InvariantCulture);

        return (IList<string>)(highLights?.FirstOrDefault(delegate(HighlightResponseData highlight) {
            return highlight.Lang.ToLower(CultureInfo.InvariantCulture).Equals(usedLanguageCode, System.StringComparison.CurrentCultureIgnoreCase);
        })?.Items?.ToList()) ?? new List<string>();
    }
}
