// Stand-in for Mono.Android (not available here): Android.OS, with the main looper that runs the
// app's UI thread, as on a phone.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public class Bundle
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public ICollection<string> KeySet() => values.Keys;

        public string GetString(string key) => values.TryGetValue(key, out var value) ? value : null;

        public void PutString(string key, string value) => values[key] = value;
    }

    public enum BuildVersionCodes
    {
        O = 26,
        Q = 29
    }

    public static class Build
    {
        public static string Manufacturer { get; set; } = "ELDANOR";

        public static string Model { get; set; } = "Device stand-in";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.Q;

            public static string Release { get; set; } = "10";
        }
    }

    /// <summary>
    /// The UI thread's message loop: one thread that runs posted work in order.
    /// </summary>
    public class Looper : SynchronizationContext
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private int busy;

        /// <summary>
        /// Runs on the looper's thread each time its queue runs empty, as Android's idle handlers do.
        /// </summary>
        public event Action Idle;

        public static Looper MainLooper { get; private set; }

        public Thread Thread { get; private set; }

        /// <summary>
        /// Starts the main looper on a thread of its own (or returns the running one).
        /// </summary>
        public static Looper PrepareMainLooper()
        {
            if (MainLooper != null)
                return MainLooper;
            var looper = new Looper();
            var started = new ManualResetEventSlim();
            looper.Thread = new Thread(() =>
            {
                SetSynchronizationContext(looper);
                started.Set();
                foreach (var action in looper.queue.GetConsumingEnumerable())
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine(e);
                    }
                    finally
                    {
                        if (looper.queue.Count == 0)
                        {
                            try
                            {
                                looper.Idle?.Invoke();
                            }
                            catch (Exception e)
                            {
                                Console.Error.WriteLine(e);
                            }
                        }
                        Interlocked.Decrement(ref looper.busy);
                    }
                }
            }) { IsBackground = true, Name = "main" };
            looper.Thread.Start();
            started.Wait();
            return MainLooper = looper;
        }

        public bool IsCurrentThread => Thread.CurrentThread == Thread;

        public void Post(Action action)
        {
            Interlocked.Increment(ref busy);
            queue.Add(action);
        }

        public override void Post(SendOrPostCallback d, object state) => Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrentThread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Post(() => { try { d(state); } finally { done.Set(); } });
                done.Wait();
            }
        }

        /// <summary>
        /// True while nothing is queued or running.
        /// </summary>
        public bool IsIdle => Volatile.Read(ref busy) == 0;
    }

    public class Handler
    {
        private readonly Looper looper;

        public Handler(Looper looper)
        {
            this.looper = looper;
        }

        public bool Post(Action action)
        {
            looper.Post(action);
            return true;
        }
    }
}
