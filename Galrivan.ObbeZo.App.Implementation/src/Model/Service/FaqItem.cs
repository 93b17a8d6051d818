/*
 * An FAQ entry. AccessibilityBodyText strips tags from the HTML body on each read, so "<b>Hi</b>
 * there" becomes "Hi there".
 */
using System.Text.RegularExpressions;

namespace Galrivan.ObbeZo.App.Implementation.Model.Service;

public class FaqItem
{
    public FaqItem(string title, string shortText, string bodyHtmlText)
    {
        Title = title;
        ShortText = shortText;
        HtmlBodyText = bodyHtmlText;
    }

    public string Title { get; }
    public string ShortText { get; }
    public string HtmlBodyText { get; }
    public string AccessibilityBodyText => Regex.Replace(HtmlBodyText, "<.*?>", string.Empty);
}
