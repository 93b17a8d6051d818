/*
 * Describes one feature for the What's New pages. It stores a title, a body and a theme-dependent
 * illustration when constructed. On request it builds the single-page view model through
 * WhatsNewFeatureBuilder. Whether the feature counts as enabled is decided by a delegate supplied
 * by the caller.
 */
using Galrivan.ObbeZo.App.Forms.Pages.WhatsNew;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.WhatsNew;

namespace Galrivan.ObbeZo.App.Implementation.Business;

/// <summary>
/// A one-page What's New entry for one feature: a title, a body and an illustration. Startup
/// registers one per feature key.
/// </summary>
public class WhatsNewFeatureProvider : IWhatsNewFeatureProvider
{
    /// <summary>
    /// Invoked on each FeatureIsEnabled call rather than once, so the answer can change after
    /// construction.
    /// </summary>
    private readonly Func<bool> _isEnabled;
    private readonly string _title;
    private readonly string _body;
    private readonly ThemeValue<string?> _illustrationSource;

    public WhatsNewFeatureProvider(WhatsNewFeatureKey featureKey, Func<bool> isEnabled, string title, string body,
        ThemeValue<string?> illustrationSource)
    {
        FeatureKey = featureKey;
        _isEnabled = isEnabled;
        _title = title;
        _body = body;
        _illustrationSource = illustrationSource;
    }

    public WhatsNewFeatureKey FeatureKey { get; }

    public bool FeatureIsEnabled() => _isEnabled();

    /// <summary>
    /// Builds a new view model on every call, with no completion action and the fixed title, body
    /// and illustration.
    /// </summary>
    public WhatsNewFeatureViewModel WhatsNewFeature() =>
        WhatsNewFeatureBuilder.ForFeature(FeatureKey)
            .WithoutOnCompleteAction()
            .WithThemeValue(page =>
            {
                page.IllustrationSource = _illustrationSource;
                // The same green color for every feature that this class provides, whatever its
                // key.
                page.Color = WhatsNewThemeValues.Green;
            })
            .WithContent(content =>
            {
                content.Title = _title;
                content.Body = _body;
            })
            .Build();
}
