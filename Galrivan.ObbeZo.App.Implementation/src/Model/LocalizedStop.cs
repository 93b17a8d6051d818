/*
 * Copies a Stop's private code and localized names. Name comes from the entry whose language is
 * exactly "nl-NL", or is null if there is none.
 */
using System.Linq;

using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.Model;

public class LocalizedStop : Stop
{
    public string? Name { get; set; }

    public LocalizedStop(Stop stop)
        : base()
    {
        PrivateCode = stop.PrivateCode;
        LocalizedNames = stop.LocalizedNames;

        Name = LocalizedNames.FirstOrDefault(ln => ln.Language == "nl-NL")?.Text;
    }
}
