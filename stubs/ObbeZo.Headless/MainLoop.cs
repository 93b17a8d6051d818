// Stand-in for the phone's main thread (Android's main Looper and MAUI's dispatcher on it): one thread runs
// every piece of UI work in turn; the command loop pumps it and tells when the app has gone idle.
using System.Collections.Concurrent;
using System.Diagnostics;
using Microsoft.Maui.Dispatching;

namespace ObbeZo.Headless;

public sealed class MainLoop : SynchronizationContext, IDispatcher, IDispatcherProvider, IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
{
    private readonly BlockingCollection<Action> _work = new();
    private readonly Thread _thread = Thread.CurrentThread;
    private int _requestsInFlight;

    public MainLoop()
    {
        SetSynchronizationContext(this);
        // HTTP calls run off the main thread; the app is not idle while one is on its way.
        DiagnosticListener.AllListeners.Subscribe(this);
    }

    public bool IsDispatchRequired => Thread.CurrentThread != _thread;

    public bool Dispatch(Action action)
    {
        _work.Add(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => Dispatch(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => new LoopTimer(this);

    public IDispatcher GetForCurrentThread() => IsDispatchRequired ? null : this;

    public override void Post(SendOrPostCallback d, object state) => Dispatch(() => d(state));

    public override void Send(SendOrPostCallback d, object state)
    {
        if (!IsDispatchRequired)
        {
            d(state);
            return;
        }
        using var done = new ManualResetEventSlim();
        Dispatch(() => { try { d(state); } finally { done.Set(); } });
        done.Wait();
    }

    public override SynchronizationContext CreateCopy() => this;

    /// <summary>True while an HTTP call of the app is on its way.</summary>
    public bool Waiting => Volatile.Read(ref _requestsInFlight) > 0;

    /// <summary>Runs the next piece of work, waiting for it up to <paramref name="milliseconds"/>; false when none came.</summary>
    public bool RunOne(int milliseconds)
    {
        if (!_work.TryTake(out var action, milliseconds))
            return false;
        Run(action);
        return true;
    }

    private static void Run(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            // On the phone an unhandled exception on the main thread ends the app; here it is shown and the run goes on.
            Console.WriteLine($"!! unhandled {e.GetType().Name}: {e.Message}");
            Console.Error.WriteLine(e);
        }
    }

    void IObserver<DiagnosticListener>.OnNext(DiagnosticListener listener)
    {
        if (listener.Name == "HttpHandlerDiagnosticListener")
            listener.Subscribe(this, name => name.StartsWith("System.Net.Http.HttpRequestOut", StringComparison.Ordinal));
    }

    void IObserver<KeyValuePair<string, object>>.OnNext(KeyValuePair<string, object> value)
    {
        if (value.Key.EndsWith(".Start", StringComparison.Ordinal))
            Interlocked.Increment(ref _requestsInFlight);
        else if (value.Key.EndsWith(".Stop", StringComparison.Ordinal))
            Interlocked.Decrement(ref _requestsInFlight);
    }

    void IObserver<DiagnosticListener>.OnCompleted() { }
    void IObserver<DiagnosticListener>.OnError(Exception error) { }
    void IObserver<KeyValuePair<string, object>>.OnCompleted() { }
    void IObserver<KeyValuePair<string, object>>.OnError(Exception error) { }

    private sealed class LoopTimer(MainLoop loop) : IDispatcherTimer
    {
        private Timer _timer;

        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => _timer != null;
        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            _timer = new Timer(_ => loop.Dispatch(Fire), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }

        private void Fire()
        {
            if (!IsRunning)
                return;
            if (!IsRepeating)
                Stop();
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
