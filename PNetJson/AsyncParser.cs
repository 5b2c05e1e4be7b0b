using System;
using System.ComponentModel;
using System.Threading;

namespace PNetJson
{
    /// <summary>
    /// Parses JSON text on a background thread and raises its events on the thread that called Parse.
    /// </summary>
    public class AsyncParser : Component
    {
        public event EventHandler ParseStarted;
        public event EventHandler ParseCompleted;

        /// <summary>
        /// How long, in ms, a delayed parse waits for a newer text.
        /// </summary>
        public int WaitTick { get; set; }

        /// <summary>
        /// The last result; NULL when the text was not valid JSON.
        /// </summary>
        public JSONValue Value { get; private set; }

        private int ticket;

        public AsyncParser()
        {
            WaitTick = 500;
            Value = new JSONValue(JSONValueType.NULL);
        }

        /// <summary>
        /// Parses text in the background; a later call replaces a text not parsed yet.
        /// </summary>
        public void Parse(string text, bool now)
        {
            SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();
            int mine = Interlocked.Increment(ref ticket);
            int wait = now ? 0 : WaitTick;
            ThreadPool.QueueUserWorkItem(state =>
            {
                Thread.Sleep(wait);
                if (mine != ticket)
                    return;
                context.Post(s => { if (ParseStarted != null) ParseStarted(this, EventArgs.Empty); }, null);
                JSONValue value;
                try
                {
                    value = JSONValue.Parse(text);
                }
                catch (FormatException)
                {
                    value = new JSONValue(JSONValueType.NULL);
                }
                context.Post(s =>
                {
                    if (mine != ticket)
                        return;
                    Value = value;
                    if (ParseCompleted != null) ParseCompleted(this, EventArgs.Empty);
                }, null);
            });
        }
    }
}
