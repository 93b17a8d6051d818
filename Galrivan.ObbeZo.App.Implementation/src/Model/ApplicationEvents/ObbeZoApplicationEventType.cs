namespace Galrivan.ObbeZo.App.Implementation.Model.ApplicationEvents;

/// <summary>
/// Kinds of work queued through IObbeZoEventQueueService.
/// </summary>
public enum ObbeZoApplicationEventType
{
    StartDebtRecovery,
    SelectPaymentCard
}
