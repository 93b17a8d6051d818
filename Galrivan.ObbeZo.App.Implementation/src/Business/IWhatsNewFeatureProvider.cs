/*
 * One what's-new feature: its key, whether it is enabled, and the view model shown for it.
 */
using Galrivan.ObbeZo.App.Implementation.Model.WhatsNew;
namespace Galrivan.ObbeZo.App.Implementation.Business;

public interface IWhatsNewFeatureProvider
{
    WhatsNewFeatureKey FeatureKey { get; }

    bool FeatureIsEnabled();

    WhatsNewFeatureViewModel WhatsNewFeature();
}
