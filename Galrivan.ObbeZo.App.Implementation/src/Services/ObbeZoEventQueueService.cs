/*
 * Queues application events for later handling, keeping at most one pending event per event type.
 * Subscribers are notified each time an event is actually added. Consumers then drain the queue
 * with HasEvents and Dequeue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galrivan.ObbeZo.App.Implementation.Model.ApplicationEvents;

namespace Galrivan.ObbeZo.App.Implementation.Services;

public class ObbeZoEventQueueService : IObbeZoEventQueueService {
    private Queue<ObbeZoApplicationEvent> EventQueue { get; set; } = new Queue<ObbeZoApplicationEvent>();

    private event EventHandler OnEventEnqueued;

    public bool HasEvents() {
        return EventQueue.Any();
    }

    /// <summary>
    /// Queue.Dequeue throws InvalidOperationException when empty, so callers check HasEvents first.
    /// </summary>
    public ObbeZoApplicationEvent Dequeue() {
        return EventQueue.Dequeue();
    }

    /// <summary>
    /// The duplicate check only sees pending events. Once an event of a type is dequeued, a new one
    /// of that type can be queued again. A rejected duplicate raises no notification.
    /// </summary>
    public void EnqueueOnce(ObbeZoApplicationEvent obbeZoApplicationEvent) {
        if (EventQueue.Any(e => e.EventType == obbeZoApplicationEvent.EventType)) {
            return;
        }

        EventQueue.Enqueue(obbeZoApplicationEvent);
        OnEventEnqueued?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Handlers are added and none are removed here. Each handler stays subscribed for the life of
    /// this service.
    /// </summary>
    public void Subscribe(EventHandler eventHandler) {
        OnEventEnqueued += eventHandler;
    }
}
