/*
 * Payload of an open-debt notification, naming the token and its Xbot.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model.Notifications;

public class NotificationBadDebt
{
    public int OpenDebt { get; set; }
    public Guid Xbot { get; set; }
    public string TokenName { get; set; }
}
