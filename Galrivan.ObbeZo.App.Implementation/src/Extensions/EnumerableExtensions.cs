using Galrivan.ObbeZo.App.Implementation.Model;

namespace Galrivan.ObbeZo.App.Implementation.Extensions;

public static class EnumerableExtensions
{
    public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
    {
        foreach (var item in items)
        {
            action(item);
        }
    }

    /// <summary>
    /// Groups items under the label the key selector gives, keeping the order of the items: a
    /// group stands where its first item stood, and items keep their order inside it.
    /// </summary>
    public static IEnumerable<NamedGroup<TResult>> ToNamedGroupList<TSource, TResult>(
        this IEnumerable<TSource> items,
        Func<TSource, string> groupLabel,
        Func<TSource, TResult> map) =>
        items.GroupBy(groupLabel)
            .Select(group => new NamedGroup<TResult>(group.Key, group.Select(map)))
            .ToList();
}
