// Stand-in for Xamarin.Forms: the phone's one main (UI) thread loop.
//
// Hooks for the host (the text screen, a test):
//   MainLoop.Attach()              the calling thread becomes the main thread; it gets a SynchronizationContext that posts
//                                  to this loop, so `await` in code running there resumes on the loop, as on a phone.
//   MainLoop.Post(action)          queue work from any thread (Device.BeginInvokeOnMainThread / InvokeOnMainThreadAsync do this).
//   MainLoop.RunPending()          on the main thread: run queued work and due timers until the queue is empty; returns how many
//                                  items ran. An exception thrown by an item comes out of this call (the rest stays queued).
//   MainLoop.WaitForWork(timeout)  block until work is queued or a timer is due (true) or the timeout passed (false).
//   MainLoop.RunUntil(cond, timeout)  pump (waiting for work) until cond() is true or the timeout passed; returns cond().
//   MainLoop.Settle(quiet, max)    pump until no work (timer ticks aside) has run for `quiet`, at most `max`.
//   MainLoop.Wait(task[, timeout]) pump until the task is done, then return its result (or throw its exception).
//   MainLoop.IsMainThread / IsAttached.
//   MainLoop.Reset()               the app's process ends (a test puts its phone away): queued work and timers are dropped.
// Timers of Device.StartTimer run through this loop in real time. RunPending/RunUntil/Settle/Wait attach the calling
// thread when no thread is attached yet.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms.Internals
{
    public static class MainLoop
    {
        private sealed class Timer
        {
            public long Due;
            public TimeSpan Interval;
            public Func<bool> Callback;
        }

        private static readonly object s_gate = new object();
        private static readonly Queue<Action> s_queue = new Queue<Action>();
        private static readonly List<Timer> s_timers = new List<Timer>();
        private static readonly Stopwatch s_clock = Stopwatch.StartNew();
        private static Thread s_thread;

        /// <summary>Raised (on the posting thread) whenever work is queued.</summary>
        public static event EventHandler WorkPosted;

        public static bool IsAttached => s_thread != null;

        public static bool IsMainThread => s_thread != null && s_thread == Thread.CurrentThread;

        /// <summary>Makes the calling thread the main thread (replacing an earlier one) and installs the loop's SynchronizationContext on it.</summary>
        public static void Attach()
        {
            s_thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new MainLoopSynchronizationContext());
        }

        /// <summary>The app's process ends: its queued work and timers are dropped (a phone's next app process starts without them).</summary>
        public static void Reset()
        {
            lock (s_gate)
            {
                s_queue.Clear();
                s_timers.Clear();
            }
        }

        public static void Post(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            lock (s_gate)
            {
                s_queue.Enqueue(action);
                Monitor.PulseAll(s_gate);
            }
            WorkPosted?.Invoke(null, EventArgs.Empty);
        }

        internal static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            if (callback == null)
            {
                throw new ArgumentNullException(nameof(callback));
            }
            lock (s_gate)
            {
                s_timers.Add(new Timer { Due = Now + (long)interval.TotalMilliseconds, Interval = interval, Callback = callback });
                Monitor.PulseAll(s_gate);
            }
        }

        /// <summary>The time until the next timer is due (null: no timer).</summary>
        public static TimeSpan? NextTimerDue
        {
            get
            {
                lock (s_gate)
                {
                    long next = NextDueLocked();
                    return next == long.MaxValue ? (TimeSpan?)null : TimeSpan.FromMilliseconds(Math.Max(0, next - Now));
                }
            }
        }

        public static int RunPending() => RunPending(out _);

        private static int RunPending(out int workItems)
        {
            EnsureMainThread();
            int count = 0;
            workItems = 0;
            while (true)
            {
                Action action = null;
                Timer due = null;
                lock (s_gate)
                {
                    if (s_queue.Count > 0)
                    {
                        action = s_queue.Dequeue();
                    }
                    else
                    {
                        long now = Now;
                        due = s_timers.Find(t => t.Due <= now);
                        if (due != null)
                        {
                            s_timers.Remove(due);
                        }
                    }
                }
                if (action != null)
                {
                    count++;
                    workItems++;
                    action();
                }
                else if (due != null)
                {
                    count++;
                    if (due.Callback())
                    {
                        lock (s_gate)
                        {
                            due.Due = Now + (long)due.Interval.TotalMilliseconds;
                            s_timers.Add(due);
                        }
                    }
                }
                else
                {
                    return count;
                }
            }
        }

        public static bool WaitForWork(TimeSpan timeout)
        {
            long end = Now + (long)timeout.TotalMilliseconds;
            lock (s_gate)
            {
                while (true)
                {
                    long now = Now;
                    if (s_queue.Count > 0 || NextDueLocked() <= now)
                    {
                        return true;
                    }
                    if (now >= end)
                    {
                        return false;
                    }
                    long wait = Math.Min(end, NextDueLocked()) - now;
                    Monitor.Wait(s_gate, (int)Math.Max(1, Math.Min(wait, int.MaxValue)));
                }
            }
        }

        public static bool RunUntil(Func<bool> condition, TimeSpan timeout)
        {
            long end = Now + (long)timeout.TotalMilliseconds;
            while (true)
            {
                RunPending();
                if (condition())
                {
                    return true;
                }
                long left = end - Now;
                if (left <= 0)
                {
                    return condition();
                }
                WaitForWork(TimeSpan.FromMilliseconds(Math.Min(left, 50)));
            }
        }

        public static void Settle(TimeSpan quiet, TimeSpan max)
        {
            long end = Now + (long)max.TotalMilliseconds;
            long lastWork = Now;
            while (true)
            {
                RunPending(out int workItems);
                long now = Now;
                if (workItems > 0)
                {
                    lastWork = now;
                }
                if (now - lastWork >= quiet.TotalMilliseconds || now >= end)
                {
                    return;
                }
                WaitForWork(TimeSpan.FromMilliseconds(Math.Max(1, Math.Min(end - now, lastWork + (long)quiet.TotalMilliseconds - now))));
            }
        }

        public static void Wait(Task task, TimeSpan? timeout = null)
        {
            if (!RunUntil(() => task.IsCompleted, timeout ?? TimeSpan.FromMinutes(5)))
            {
                throw new TimeoutException("The task did not complete on the main loop in time.");
            }
            task.GetAwaiter().GetResult();
        }

        public static T Wait<T>(Task<T> task, TimeSpan? timeout = null)
        {
            Wait((Task)task, timeout);
            return task.Result;
        }

        private static void EnsureMainThread()
        {
            if (s_thread == null)
            {
                Attach();
            }
            else if (s_thread != Thread.CurrentThread)
            {
                throw new InvalidOperationException("The main loop can only be pumped on the main thread (see MainLoop.Attach).");
            }
        }

        private static long NextDueLocked()
        {
            long next = long.MaxValue;
            foreach (Timer t in s_timers)
            {
                next = Math.Min(next, t.Due);
            }
            return next;
        }

        private static long Now => s_clock.ElapsedMilliseconds;

        private sealed class MainLoopSynchronizationContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                MainLoop.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMainThread)
                {
                    d(state);
                    return;
                }
                ExceptionDispatchInfo error = null;
                using (var done = new ManualResetEventSlim())
                {
                    MainLoop.Post(() =>
                    {
                        try
                        {
                            d(state);
                        }
                        catch (Exception e)
                        {
                            error = ExceptionDispatchInfo.Capture(e);
                        }
                        finally
                        {
                            done.Set();
                        }
                    });
                    done.Wait();
                }
                error?.Throw();
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
