namespace Galrivan.ObbeZo.App.Implementation.Exceptions.Notifications;

/// <summary>
/// A push notification that could not be handled; names the action and why.
/// </summary>
public class NotificationProcessingException(string action, string reason, Exception innerException)
    : Exception($"Notification '{action}' failed: {reason}", innerException)
{
    public string Action { get; } = action;

    public string Reason { get; } = reason;
}
