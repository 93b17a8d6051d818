/*
 * Notification preference shapes. Account-wide preferences list, for each notification type,
 * whether it is on and per-token switches keyed by Xbot. A per-token update sends only type and
 * flag pairs. The WithTokenDetails answer adds summaries of the tokens that the switches refer to.
 * DeviceInstallation carries a push registration.
 */
namespace Galrivan.ObbeZo.App.Implementation.Api;

public class NotificationTokenSetting
{
    public Guid Xbot { get; set; }

    public bool Enabled { get; set; }
}

public class NotificationTypePreference
{
    public NotificationType NotificationType { get; set; }

    public bool Enabled { get; set; }

    /// <summary>
    /// Each entry switches this notification type for one token, identified by its Xbot.
    /// </summary>
    public ICollection<NotificationTokenSetting> Tokens { get; set; }
}

public class NotificationPreferences
{
    public ICollection<NotificationTypePreference> Preferences { get; set; }
}

public class NotificationPreferencesWithTokenDetails : NotificationPreferences
{
    public ICollection<TokenSummary> TokenDetails { get; set; }
}

public class TokenNotificationTypePreference
{
    public NotificationType NotificationType { get; set; }

    public bool Enabled { get; set; }
}

public class TokenNotificationPreferences
{
    public ICollection<TokenNotificationTypePreference> Preferences { get; set; }
}

public class DeviceInstallation
{
    public string InstallationId { get; set; }

    public string PushChannel { get; set; }
}

public class TestCheckInNotificationRequest
{
}

public class TestCheckOutNotificationRequest
{
}

public class TestBadDebtNotificationRequest
{
}
