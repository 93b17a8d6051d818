/*
 * Base for notices: a last-modified time plus optional highlight lines, which DocumentUpdate
 * fills.
 */
using System;
using System.Collections.Generic;

namespace Galrivan.ObbeZo.App.Implementation.Model.UserAppConfig;

public class NoticeWithHighlights
{
    public DateTimeOffset LastModified { get; set; }

    public IEnumerable<string>? Highlights { get; set; }
}
