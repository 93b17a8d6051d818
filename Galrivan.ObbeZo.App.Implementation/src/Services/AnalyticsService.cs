/*
 * Sends analytics events to App Center. The two Track overloads pass a name, with or without
 * string properties, straight through. The Log helpers build names from a tracking constant, a
 * colon and a space, and the given text.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.AppCenter.Analytics;

namespace Galrivan.ObbeZo.App.Implementation.Services;

[ExcludeFromCodeCoverage]
public class AnalyticsService : IAnalyticsService {
    public void Track(string eventName) {
        Analytics.TrackEvent(eventName);
    }

    public void Track(string eventName, Dictionary<string, string> extraProperties) {
        Analytics.TrackEvent(eventName, extraProperties);
    }

    /// <summary>
    /// The title becomes part of the event name, not a property, so each distinct title is reported
    /// as its own event name.
    /// </summary>
    public void LogNavigatedToPage(string pageTitle) {
        Track($"{AppTrackingConstants.NavigatedToPage}: {pageTitle}");
    }

    public void LogNavigatedToTab(string tabTitle) {
        Track($"{AppTrackingConstants.NavigatedToTab}: {tabTitle}");
    }

    public void LogLinkOpened(string link) {
        Track($"{AppTrackingConstants.LinkOpened}: {link}");
    }

    public void LogButtonPressed(string button) {
        Track($"{AppTrackingConstants.ButtonPressed}: {button}");
    }
}
