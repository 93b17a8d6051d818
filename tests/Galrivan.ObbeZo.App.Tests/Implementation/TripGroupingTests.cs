using Galrivan.ObbeZo.App.Implementation.Extensions;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Implementation;

public class TripGroupingTests
{
    [Fact]
    public void GroupsByLabelInTheOrderTheItemsCame()
    {
        var trips = new[] { ("today", 1), ("today", 2), ("yesterday", 3), ("today", 4) };

        var groups = trips.ToNamedGroupList(trip => trip.Item1, trip => trip.Item2).ToList();

        Assert.Equal(["Today", "Yesterday"], groups.Select(group => group.Name));
        Assert.Equal([1, 2, 4], groups[0]);
        Assert.Equal([3], groups[1]);
    }
}
