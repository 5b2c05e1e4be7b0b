/*
 * Every Run call hands its action to one STA background thread through a blocking queue and waits
 * for it. Any exception is rethrown on the test's thread with its original stack. Pump,
 * AnswerNextDialog, Get and Call are used inside those actions. The static constructor points
 * XDG_CONFIG_HOME at Root before the thread starts, so the settings the editor writes land in the
 * temp folder.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace JsonConfigEditor.Tests
{
    /// <summary>
    /// Runs test code on one long-lived UI thread, with the settings folder and a workspace in a temp folder.
    /// </summary>
    static class Ui
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        /// <summary>
        /// Each test run gets a new folder name.
        /// </summary>
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "jce-tests-" + Guid.NewGuid().ToString("N"));

        static Ui()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "appdata"));
            Thread thread = new Thread(() =>
            {
                // With this context, work posted back to the UI context returns to this thread and
                // runs when Pump or DoEvents processes messages.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action action in queue.GetConsumingEnumerable())
                    action();
            });
            // As a background thread it does not keep the process alive while it waits on the
            // queue. Windows Forms needs the STA apartment.
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action action)
        {
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            queue.Add(() =>
            {
                // The catch takes every exception, so done is always set and Run never hangs on a
                // failing action.
                try { action(); }
                catch (Exception e) { error = e; }
                done.Set();
            });
            done.Wait();
            // ExceptionDispatchInfo keeps the original stack trace when the exception is rethrown
            // on the test's thread.
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Processes window messages until the condition holds, ten seconds at most.
        /// </summary>
        public static void Pump(Func<bool> until)
        {
            Stopwatch watch = Stopwatch.StartNew();
            bool done;
            // The condition is checked before each pump, so a condition that already holds returns
            // at once. done keeps the last result, so a condition that turns true on the final
            // check still passes.
            while (!(done = until()) && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done, "timed out");
        }

        /// <summary>
        /// Answers the next modal dialog (a message box or a form) by closing it, or with the given result.
        /// </summary>
        public static void AnswerNextDialog(Func<Form, bool> answer)
        {
            // A Forms timer ticks through the message loop, so it also fires inside a modal
            // dialog's own loop. It stops only when answer returns true, and keeps trying every
            // 100 ms until then.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.Modal && answer(f))
                    {
                        timer.Stop();
                        return;
                    }
            };
            timer.Start();
        }

        public static T Get<T>(object o, string field)
        {
            // Only fields, public or not, are found this way; properties are not.
            return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public static object Call(object o, string method, params object[] args)
        {
            // The method is looked up by name alone, so the arguments must suit its only overload.
            return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }
    }
}
