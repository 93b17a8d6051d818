/*
 * Immutable application event message that pairs an event type with an optional untyped payload
 * fixed at construction.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model.ApplicationEvents;

public class ObbeZoApplicationEvent
{
    public ObbeZoApplicationEvent(ObbeZoApplicationEventType eventType, object? customObject = null)
    {
        EventType = eventType;
        CustomObject = customObject;
    }

    public ObbeZoApplicationEventType EventType { get; }

    public object? CustomObject { get; }
}
