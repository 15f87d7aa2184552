// Stand-in for the phone's UI thread: the one thread that runs Xamarin.Forms and the app, with
// BeginInvokeOnMainThread, StartTimer and the synchronization context of async code.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace AppCommHost
{
    /// <summary>
    /// Runs posted work on the thread that pumps it. The app is idle when nothing is posted, no
    /// async void method of the app is running (unless it waits for a dialog) and no HTTP request
    /// is open.
    /// </summary>
    internal class UiThread : SynchronizationContext
    {
        private static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(60);
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly List<Timer> timers = new List<Timer>();
        private Thread thread;
        private int operations;
        private DateTime lastActivity = DateTime.UtcNow;

        public UiThread()
        {
            // Counting starts before the app opens its first request.
            _ = HttpRequests.Open;
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        /// <summary>
        /// What the app threw on the UI thread and did not catch, if anything.
        /// </summary>
        public Exception UnhandledException { get; set; }

        public void Post(Action action)
        {
            lastActivity = DateTime.UtcNow;
            queue.Add(action);
        }

        public override void Post(SendOrPostCallback callback, object state) => Post(() => callback(state));

        public override void Send(SendOrPostCallback callback, object state)
        {
            if (IsCurrent)
            {
                callback(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    callback(state);
                    done.Set();
                });
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy() => this;

        public override void OperationStarted() => Interlocked.Increment(ref operations);

        public override void OperationCompleted() => Interlocked.Decrement(ref operations);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(x => Post(() =>
            {
                if (!callback())
                    timer.Dispose();
            }), null, interval, interval);
            lock (timers)
                timers.Add(timer);
        }

        /// <summary>
        /// Runs the action on the calling thread as the UI thread: async code it starts comes back
        /// to this thread's queue.
        /// </summary>
        public void Run(Action action)
        {
            thread = Thread.CurrentThread;
            var callersContext = Current;
            SetSynchronizationContext(this);
            try
            {
                action();
            }
            finally
            {
                SetSynchronizationContext(callersContext);
            }
        }

        /// <summary>
        /// Runs the posted work on the calling thread, which becomes the UI thread, until the app
        /// is idle or the timeout has passed.
        /// </summary>
        public void RunUntilIdle(Func<bool> dialogPending, TimeSpan timeout) => Run(() =>
        {
            var end = DateTime.UtcNow + timeout;
            while (DateTime.UtcNow < end)
            {
                if (queue.TryTake(out var action, 10))
                {
                    try
                    {
                        action();
                    }
                    catch (Exception exception)
                    {
                        UnhandledException = exception;
                        Console.WriteLine("(the app threw " + exception.GetType().Name + ": " + exception.Message + ")");
                    }
                    lastActivity = DateTime.UtcNow;
                }
                else if (HttpRequests.Open == 0 && DateTime.UtcNow - HttpRequests.LastChange > Quiet && (Volatile.Read(ref operations) == 0 || dialogPending()) && DateTime.UtcNow - lastActivity > Quiet)
                {
                    break;
                }
            }
        });
    }

    /// <summary>
    /// The HTTP requests of this process that are open, from the events of HttpClient.
    /// </summary>
    internal class HttpRequests : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        private static int open;

        static HttpRequests()
        {
            DiagnosticListener.AllListeners.Subscribe(new HttpRequests());
        }

        public static int Open => Volatile.Read(ref open);

        public static DateTime LastChange { get; private set; } = DateTime.UtcNow;

        void IObserver<DiagnosticListener>.OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this);
        }

        void IObserver<KeyValuePair<string, object>>.OnNext(KeyValuePair<string, object> value)
        {
            if (value.Key == "System.Net.Http.HttpRequestOut.Start")
                Interlocked.Increment(ref open);
            else if (value.Key == "System.Net.Http.HttpRequestOut.Stop" && Interlocked.Decrement(ref open) < 0)
                Interlocked.Exchange(ref open, 0);
            LastChange = DateTime.UtcNow;
        }

        void IObserver<DiagnosticListener>.OnCompleted()
        {
        }

        void IObserver<DiagnosticListener>.OnError(Exception error)
        {
        }

        void IObserver<KeyValuePair<string, object>>.OnCompleted()
        {
        }

        void IObserver<KeyValuePair<string, object>>.OnError(Exception error)
        {
        }
    }
}
