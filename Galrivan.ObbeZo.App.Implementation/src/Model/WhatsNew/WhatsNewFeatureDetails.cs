/*
 * Describes the pages of a what's-new feature. WhatsNewFeatureContent holds the texts and buttons,
 * and WhatsNewFeatureDetails adds a theme-dependent illustration and color.
 */
using System.Collections.Generic;
using Microsoft.Maui.Graphics;

namespace Galrivan.ObbeZo.App.Implementation.Model.WhatsNew;

public class WhatsNewFeatureContent
{
    public IList<string> ListBody { get; set; } = new List<string>();
   
    /// <summary>
    /// The first argument is stored as CloseButtonText. Title, Body and BackButtonText are set
    /// through initializers.
    /// </summary>
    public WhatsNewFeatureContent(string actionButtonText, string chatBubbleText, string primaryButtonText)
    {
        CloseButtonText = actionButtonText;
        ChatBubbleText = chatBubbleText;
        PrimaryButtonText = primaryButtonText;
    }

    public string? Title { get; set; }
    public string? Body { get; set; }
    public string? ChatBubbleText { get; set; }
    public string? PrimaryButtonText { get; set; }
    public string? BackButtonText { get; set; }
    public string CloseButtonText { get; set; }
}

public class WhatsNewFeatureDetails
{
    public WhatsNewFeatureDetails(WhatsNewFeatureContent content, ThemeValue<string> illustrationSource)
    {
        Content = content;
        IllustrationSource = illustrationSource;
    }

    public WhatsNewFeatureContent Content { get; }

    /// <summary>
    /// The constructor does not set this, so it stays null unless assigned.
    /// </summary>
    public ThemeValue<Color?> Color { get; set; }
    public ThemeValue<string> IllustrationSource { get; set; }
}
