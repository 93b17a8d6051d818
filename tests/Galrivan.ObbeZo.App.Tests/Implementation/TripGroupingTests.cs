/*
 * Checks how trips become named day groups. ToNamedGroupList groups items by a label and keeps the
 * order in which they arrive. TripsPageViewModel's private static ProcessTripsBatch, reached by
 * reflection, merges a next page of groups into the groups already shown.
 */
using System.Reflection;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Implementation;

public class TripGroupingTests
{
    [Fact]
    public void GroupsByLabelInTheOrderTheItemsCame()
    {
        var trips = new[] { ("today", 1), ("today", 2), ("yesterday", 3), ("today", 4) };

        // The labels come in lower case; the group names come out capitalised.
        var groups = trips.ToNamedGroupList(trip => trip.Item1, trip => trip.Item2).ToList();

        Assert.Equal(["Today", "Yesterday"], groups.Select(group => group.Name));
        // The later "today" item joins the first group instead of opening a new one, so group
        // order follows each label's first appearance.
        Assert.Equal([1, 2, 4], groups[0]);
        Assert.Equal([3], groups[1]);
    }

    [Fact]
    public void ANextPageJoinsTheDayAlreadyShownAndSkipsTripsAlreadyThere()
    {
        // Builds a day group of bare trip summaries that carry only an id.
        static TripSummaryViewGroup Day(string name, params long[] ids) =>
            new(name, ids.Select(id => new TripSummaryViewModel(new TimeService()) { Id = id }));
        var shown = new List<TripSummaryViewGroup> { Day("Today", 1, 2) };

        // The trips page hands each next page to ProcessTripsBatch with the groups it shows.
        typeof(TripsPageViewModel).GetMethod("ProcessTripsBatch", BindingFlags.NonPublic | BindingFlags.Static)
            .Invoke(null, [new List<TripSummaryViewGroup> { Day("Today", 2, 3), Day("Yesterday", 4) }, shown]);

        Assert.Equal(["Today", "Yesterday"], shown.Select(group => group.Name));
        // Trip 2 is already in the shown Today group and is skipped, trip 3 is added to it, and
        // Yesterday is appended as a new group.
        Assert.Equal([1L, 2, 3], shown[0].Select(trip => trip.Id));
        Assert.Equal([4L], shown[1].Select(trip => trip.Id));
    }
}
