/*
 * Queue of application events with HasEvents, Dequeue and EnqueueOnce, plus Subscribe to register
 * an EventHandler.
 */
using Galrivan.ObbeZo.App.Implementation.Model.ApplicationEvents;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IObbeZoEventQueueService
{
    bool HasEvents();

    ObbeZoApplicationEvent Dequeue();

    void EnqueueOnce(ObbeZoApplicationEvent obbeZoApplicationEvent);

    void Subscribe(EventHandler eventHandler);
}
