/*
 * Turns an API document update into a notice. The version string becomes LastModified when it
 * parses as a date, and MinValue otherwise. The API update type is matched by member name to
 * DocumentType, and any name it lacks gives Unknown.
 */
using System;
using System.Collections.Generic;

namespace Galrivan.ObbeZo.App.Implementation.Model.UserAppConfig;

public class DocumentUpdate : NoticeWithHighlights
{
    public DocumentType DocumentType { get; }
    public string Key { get; }
    public string? Version { get; set; }

    public DocumentUpdate(string key, string? version, IList<string> highLights, Api.DocumentUpdateType documentUpdateType)
    {
        LastModified = DateTimeOffset.TryParse(version, out var versionInstance) ? versionInstance : DateTimeOffset.MinValue;
        Highlights = highLights;
        Version = version;
        Key = key;
        DocumentType =
            Enum.TryParse(documentUpdateType.ToString(), out DocumentType o)
                ? o
                : DocumentType.Unknown;
    }
}
