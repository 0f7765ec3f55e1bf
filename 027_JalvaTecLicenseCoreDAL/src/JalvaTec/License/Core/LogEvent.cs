/*
 * Writes messages to the Windows event log under a fixed source, at information, warning or error
 * level.
 */
using System.Diagnostics;

namespace JalvaTec.License.Core
{
    internal class LogEvent
    {
        #region Methods

        public static void EventWriteInformation(string message)
        {
            WriteOnEvent(message, EventLogEntryType.Information);
        }

        public static void EventWriteWarning(string message)
        {
            WriteOnEvent(message, EventLogEntryType.Warning);
        }

        public static void EventWriteError(string message)
        {
            WriteOnEvent(message, EventLogEntryType.Error);
        }

        #endregion

        /// <summary>
        /// format is passed to string.Format, so {0}, {1} and so on in message take those values in
        /// order.
        /// </summary>
        public static void EventWriteErrorFormat(string message, params string[] format)
        {
            message = string.Format(message, format);
            WriteOnEvent(message, EventLogEntryType.Error);
        }

        #region PrivateMethods

        /// <summary>
        /// Any exception while writing the entry is caught and dropped, so logging never makes the
        /// calling operation fail.
        /// </summary>
        private static void WriteOnEvent(string message, EventLogEntryType eventType)
        {
            try
            {
                var eventLog = new EventLog
                {
                    Source = "JalvaTec License Core",
                };
                eventLog.WriteEntry(message, eventType);
            }
            catch(System.Exception) {

            }
        }
        #endregion
    }
}
