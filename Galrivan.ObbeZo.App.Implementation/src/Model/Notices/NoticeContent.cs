/*
 * One language's notice text, tagged with its language code.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model.Notices;

public class NoticeContent
{
    public string Content { get; set; }
    public string LanguageCode { get; set; }
}
