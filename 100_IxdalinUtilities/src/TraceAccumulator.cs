using System;
using System.Collections.Generic;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Used to accumulate trace counters if unique traces happen repeatedly.
    /// </summary>
    public class TraceAccumulator
    {
        /// <summary>
        /// Entries are removed only by Clear, so this grows with every distinct id.
        /// </summary>
        private readonly Dictionary<string, TraceEntry> lastTraceData = new Dictionary<string, TraceEntry>();
        private readonly object syncData = new object();

        /// <summary>
        /// Accumulates repeated traces with the same id, counting the traces that are suppressed.
        /// </summary>
        /// <param name="uniqueTraceId">A unique id for a specified trace. Errors will only be accumulated if the identifier string is unique.</param>
        /// <param name="allowedRepeatRate">Delay between repeated traces, duplicated traces without increasing the trace counter.</param>
        /// <param name="missedTraces">Number of events that could not be traced in time.</param>
        /// <returns>False if no event with the same uniqueTraceId occurred within the allowed repeat rate. Otherwise, returns true.</returns>
        public bool AccumulateTrace(string uniqueTraceId, TimeSpan allowedRepeatRate, out int missedTraces)
        {
            missedTraces = 0;
            lock (syncData)
            {
                // A null id throws ArgumentNullException from the dictionary.
                if (lastTraceData.ContainsKey(uniqueTraceId))
                {
                    TraceEntry entry = lastTraceData[uniqueTraceId];
                    // The window runs from the last emitted trace, not the last suppressed one,
                    // and a clock set backwards also ends suppression. With a rate of 10 s, calls
                    // at 0, 3, 6 and 11 s return false, true, true and false, and the last one
                    // reports missedTraces 2.
                    if (DateTime.UtcNow < entry.LastTrace || DateTime.UtcNow - entry.LastTrace > allowedRepeatRate)
                    {
                        missedTraces = entry.MissedTraces;
                        entry.Reset();
                        return false;
                    }

                    entry.MissedTraces++;
                    return true;
                }

                // The first occurrence is recorded and traced, with missedTraces 0.
                lastTraceData.Add(uniqueTraceId, new TraceEntry());
                return false;
            }
        }

        /// <summary>
        /// Clears the data of a specified unique trace entry.
        /// </summary>
        /// <param name="uniqueTraceId">Id of the trace entry to clear.</param>
        public void Clear(string uniqueTraceId)
        {
            lock (syncData)
            {
                if (lastTraceData.ContainsKey(uniqueTraceId))
                {
                    lastTraceData.Remove(uniqueTraceId);
                }
            }
        }

        /// <summary>
        /// Clears all internal caches.
        /// </summary>
        public void Clear()
        {
            lock (syncData)
            {
                lastTraceData.Clear();
            }
        }

        private sealed class TraceEntry
        {
            public DateTime LastTrace
            {
                get; private set;
            }

            public int MissedTraces
            {
                get; set;
            }

            public TraceEntry()
            {
                Reset();
            }

            public void Reset()
            {
                LastTrace = DateTime.UtcNow;
                MissedTraces = 0;
            }
        }
    }
}
