/*
 * Options from the Notice section giving a remote URL and a local file path for disruption
 * notices.
 */
using System.Diagnostics.CodeAnalysis;

namespace Galrivan.ObbeZo.App.Implementation.Model.Options;

[ExcludeFromCodeCoverage(Justification = "Options for configuration do not need tests")]
public class NoticeOptions
{
    public static readonly string Position = "Notice";

    public Uri DisruptionUrl { get; set; }

    public string DisruptionFilePath { get; set; }
}
