/*
 * Bundles unseen what's-new features and document updates, and answers whether each kind is
 * pending.
 */
using System.Collections.Generic;
using System.Linq;

namespace Galrivan.ObbeZo.App.Implementation.Model.UserAppConfig;

public class UserAppConfigUpdates
{
    public UserAppConfigUpdates(
        IReadOnlyCollection<WhatsNewFeatureConfiguration> unseenWhatsNewFeature,
        IReadOnlyCollection<DocumentUpdate> documentUpdates)
    {
        // Null inputs become empty lists, so the Has properties and lookups never meet a null
        // collection.
        UnseenWhatsNewFeatures = unseenWhatsNewFeature ?? new List<WhatsNewFeatureConfiguration>();
        UnseenDocumentUpdates = documentUpdates ?? new List<DocumentUpdate>();
    }

    public bool HasWhatsNewItem => UnseenWhatsNewFeatures.Any();
    public bool HasPrivacyUpdate => PrivacyStatement != null;
    public bool HasTermsAndConditionUpdate => TermsAndConditions != null;
    public IReadOnlyCollection<DocumentUpdate> UnseenDocumentUpdates { get; }
    public IReadOnlyCollection<WhatsNewFeatureConfiguration> UnseenWhatsNewFeatures { get; }
    /// <summary>
    /// Each read scans the updates again and takes the first one of its type. HasPrivacyUpdate and
    /// HasTermsAndConditionUpdate are true exactly when these lookups find one.
    /// </summary>
    public DocumentUpdate? PrivacyStatement => UnseenDocumentUpdates?.FirstOrDefault(du => du.DocumentType is DocumentType.PrivacyStatement);
    public DocumentUpdate? TermsAndConditions => UnseenDocumentUpdates?.FirstOrDefault(du => du.DocumentType is DocumentType.TermsAndConditions);
}
