/*
 * Payload of a low-balance notification with balance, token name and Xbot.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model.Notifications;

public class NotificationLowBalance
{
    public decimal Balance { get; set; }
    public Guid Xbot { get; set; }
    public string TokenName { get; set; }
}
