/*
 * Turns a push notification action name and JSON payload into a display title and body, and
 * reports the outcome to analytics. HandleNotification resets both texts, parses the action as a
 * NotificationType, and dispatches to a handler that deserialises the payload and formats
 * localized strings. Each handler picks a variant without the card name when the token name is
 * blank. Success ends in the shared setter, which stores the texts and tracks a Notification
 * event. A missing or unknown action, or any exception, is sent to Crashes and tracked as
 * NotificationError. After a call, null texts mean there is nothing to show.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Exceptions.Notifications;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Model.Notifications;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels;

public class NotificationViewModel
{
    private const string EventNotification = "Notification";
    private const string EventNotificationError = "NotificationError";
    private const string EventNotificationErrorReason = "Reason";
    private const string EventNotificationErrorException = "Exception";
    private const string EventNotificationAction = "Action";

    private readonly IAnalyticsService _analyticsService;
    private readonly ITimeService _timeService;

    public string NotificationTitle { get; private set; }
    public string NotificationBody { get; private set; }

    public NotificationViewModel(IAnalyticsService analyticsService, ITimeService timeService)
    {
        _analyticsService = analyticsService ?? throw new ArgumentNullException(nameof(analyticsService));
        _timeService = timeService ?? throw new ArgumentNullException(nameof(timeService));
    }

    public void HandleNotification(string action, string customObjectJson)
    {
        // Clearing first ensures that a failed or unhandled notification never leaves the texts of
        // a previous one behind.
        NotificationTitle = null;
        NotificationBody = null;
        try
        {
            if (!string.IsNullOrEmpty(action))
            {
                // Enum.TryParse also accepts numeric strings, so a number outside the four handled
                // values parses but matches no case; the texts then stay null and nothing is
                // tracked.
                if (!Enum.TryParse<NotificationType>(action, out var notificationType))
                {
                    TrackNotificationFailure(action, "Unknown notification type");
                    return;
                }

                switch (notificationType)
                {
                case NotificationType.CheckIn:
                    HandleCheckInNotification(action, customObjectJson);
                    break;
                case NotificationType.CheckOut:
                    HandleCheckOutNotification(action, customObjectJson);
                    break;
                case NotificationType.BadDebtBlocked:
                    HandleTokenOnDenyListForBadDebtNotification(action, customObjectJson);
                    break;
                case NotificationType.LowBalance:
                    HandleLowBalanceNotification(action, customObjectJson);
                    break;
                }
            }
            else
            {
                TrackNotificationFailure(action, "Notification type missing");
            }
        }
        catch (Exception exception)
        {
            // Deserialisation errors, a null payload object and formatting errors all end here,
            // with the exception message added to the reason.
            TrackNotificationFailure(action, "Exception: " + exception.Message, exception);
        }
    }

    private void HandleCheckInNotification(string action, string tripJson)
    {
        // A payload of the JSON literal null deserialises to null, and the property access that
        // follows then throws, which the caller's catch reports.
        var trip = JsonConvert.DeserializeObject<NotificationTrip>(tripJson);
        var notificationTitle = string.Format(CultureInfo.CurrentCulture,
            Content.AppResources.Notifications_CheckInTitle, trip.CheckInLocation);
        string notificationText;
        if (string.IsNullOrWhiteSpace(trip.TokenName))
        {
            notificationText = string.Format(CultureInfo.CurrentCulture,
                Content.AppResources.Notifications_CheckInBodyWithoutCardName,
                _timeService.GetTimeLabel(trip.CheckInTimestamp), trip.OrganisationName);
        }
        else
        {
            notificationText = string.Format(CultureInfo.CurrentCulture,
                Content.AppResources.Notifications_CheckInBody,
                _timeService.GetTimeLabel(trip.CheckInTimestamp), trip.OrganisationName, trip.TokenName);
        }

        HandleNotification(action, notificationTitle, notificationText);
    }

    private void HandleCheckOutNotification(string action, string tripJson)
    {
        var trip = JsonConvert.DeserializeObject<NotificationTrip>(tripJson);
        var notificationTitle = string.Format(CultureInfo.CurrentCulture,
            Content.AppResources.Notifications_CheckOutTitle, trip.CheckOutLocation);
        string notificationText;

        // The fare arrives in cents and is converted to Money before formatting, so the text shows
        // a currency amount rather than the raw number.
        var fare = (string)Money.FromCents(trip.Fare)
            .Format(new MoneyFormatOptions(CentFormat.IncludeCentsOnNonZeroFractional));
        if (string.IsNullOrWhiteSpace(trip.TokenName))
        {
            notificationText = string.Format(CultureInfo.CurrentCulture,
                Content.AppResources.Notifications_CheckOutBodyWithoutCardName,
                fare, _timeService.GetTimeLabel(trip.CheckOutTimestamp),
                trip.OrganisationName);
        }
        else
        {
            notificationText = string.Format(CultureInfo.CurrentCulture,
                Content.AppResources.Notifications_CheckOutBody,
                fare, _timeService.GetTimeLabel(trip.CheckOutTimestamp),
                trip.OrganisationName, trip.TokenName);
        }

        HandleNotification(action, notificationTitle, notificationText);
    }

    private void HandleLowBalanceNotification(string action, string notificationPayload)
    {
        var lowBalanceNotification = JsonConvert.DeserializeObject<NotificationLowBalance>(notificationPayload);

        var notificationTitle =
            string.Format(CultureInfo.CurrentCulture, Content.AppResources.Notifications_LowBalanceTitle,
                lowBalanceNotification.TokenName);
        // The body is fixed text and only the title carries the token name; this handler has no
        // variant for a blank name.
        var notificationText = Content.AppResources.Notifications_LowBalanceBody;

        HandleNotification(action, notificationTitle, notificationText);
    }

    /// <summary>
    /// Single success exit for every handler: the texts are set, and success is tracked, only after
    /// formatting has completed without throwing.
    /// </summary>
    private void HandleNotification(string action, string notificationTitle, string notificationText)
    {
        NotificationTitle = notificationTitle;
        NotificationBody = notificationText;

        TrackNotificationSuccess(action);
    }

    private void HandleTokenOnDenyListForBadDebtNotification(string action, string badDebtJson)
    {
        var badDebt = JsonConvert.DeserializeObject<NotificationBadDebt>(badDebtJson);
        var title = string.IsNullOrWhiteSpace(badDebt.TokenName)
            ? Content.AppResources.Notifications_TokenOnDenyListForBadDebtTitleWithoutCardName
            : string.Format(CultureInfo.CurrentCulture,
                Content.AppResources.Notifications_TokenOnDenyListForBadDebtTitle,
                badDebt.TokenName);
        var openDebt = Money.FromCents(badDebt.OpenDebt)
            .Format(new MoneyFormatOptions(CentFormat.IncludeCentsOnNonZeroFractional));
        var body = string.Format(CultureInfo.CurrentCulture,
            Content.AppResources.Notifications_TokenOnDenyListForBadDebtBody, openDebt);

        HandleNotification(action, title, body);
    }

    private void TrackNotificationFailure(string action, string reason, Exception innerException = null)
    {
        // The exception is built even without an inner exception, so Crashes receives a typed
        // error that carries the action and the reason.
        var exception = new NotificationProcessingException(action, reason, innerException);

        Crashes.TrackError(exception);

        // Absent values are replaced with the string NULL, since the action itself is null or
        // empty when the notification type was missing.
        _analyticsService.Track(EventNotificationError,
            new Dictionary<string, string>
            {
                { EventNotificationErrorReason, exception.Reason ?? "NULL" },
                { EventNotificationAction, exception.Action ?? "NULL" },
                { EventNotificationErrorException, exception.InnerException?.ToString() ?? "NULL" }
            });
    }

    private void TrackNotificationSuccess(string action)
    {
        // The action here is always the non-empty string that parsed as a NotificationType.
        _analyticsService.Track(EventNotification,
            new Dictionary<string, string>
            {
                { EventNotificationAction, action }
            });
    }
}
