/*
 * A List that carries a group name. A non-empty name is stored through FirstCharToUpper; a null or
 * empty one leaves Name, and so ToString, null.
 */
using System.Collections.Generic;

using Galrivan.ObbeZo.App.Implementation.Extensions;

namespace Galrivan.ObbeZo.App.Implementation.Model;

public class NamedGroup<T> : List<T>
{
    public string Name { get; private set; }

    public NamedGroup(string name, IEnumerable<T> groupedItems)
        : base(groupedItems)
    {
        if (!string.IsNullOrEmpty(name))
        {
            Name = name.FirstCharToUpper();
        }
    }

    public override string ToString() => Name;
}
