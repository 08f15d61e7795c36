// Stand-in for the phone's main thread: a message loop as the app's SynchronizationContext.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace AlmeRen.Device
{
    /// <summary>
    /// Runs posted work on the calling thread. The app is idle when nothing is queued and no
    /// async void method that started here is still running.
    /// </summary>
    public sealed class Looper : SynchronizationContext
    {
        private static readonly TimeSpan IdleTimeout = TimeSpan.FromSeconds(60);
        private readonly BlockingCollection<(SendOrPostCallback Callback, object State)> _queue = new();
        private int _operations;

        /// <summary>Exceptions that reached the main thread: on a phone, the app would have crashed.</summary>
        public List<Exception> Crashes { get; } = new();

        public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));

        public override void OperationStarted() => Interlocked.Increment(ref _operations);

        public override void OperationCompleted() => Interlocked.Decrement(ref _operations);

        /// <summary>Runs the action on this thread as the main thread, then the loop until the app is idle.</summary>
        public void Run(Action action)
        {
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                Execute(_ => action(), null);
                var deadline = DateTime.UtcNow + IdleTimeout;
                while (_queue.Count > 0 || Volatile.Read(ref _operations) > 0)
                {
                    if (_queue.TryTake(out var work, 20))
                        Execute(work.Callback, work.State);
                    else if (DateTime.UtcNow > deadline)
                        throw new TimeoutException("The app did not become idle.");
                }
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }

        private void Execute(SendOrPostCallback callback, object state)
        {
            try
            {
                callback(state);
            }
            catch (Exception exception)
            {
                Crashes.Add(exception);
            }
        }
    }
}
