/*
 * Writes messages to the Windows event log. Every overload funnels into WriteMessageOnEventViewer,
 * which picks the source and suppresses any exception from EventLog.WriteEntry, so a failed write
 * is silent.
 */
using JalvaTec.eForms.Utilities.Extensions;
using System;
using System.Diagnostics;

namespace JalvaTec.eForms.Utilities.EventViewer
{
    public class EventViewerService
    {
        /// <summary>
        /// Default source is "JalvaTec eForms" when none is given.
        /// </summary>
        public virtual void WriteWarningOnEventViewer(string message)
        {
            WriteMessageOnEventViewer(message, EventLogEntryType.Warning, string.Empty);
        }

        public virtual void WriteWarningOnEventViewer(string message, string source)
        {
            WriteMessageOnEventViewer(message, EventLogEntryType.Warning, source);
        }

        public virtual void WriteLogOnEventViewer(string message)
        {
            WriteMessageOnEventViewer(message, EventLogEntryType.Information, string.Empty);
        }

        public virtual void WriteLogOnEventViewer(string message, string source)
        {
            WriteMessageOnEventViewer(message, EventLogEntryType.Information, source);
        }

        public virtual void WriteMessageOnEventViewer(string message, EventLogEntryType type, string source)
        {
            try
            {
                // EmptyNullOrWhiteSpace strips only plain spaces. So null, "" or "   " select the
                // default source, but a tab-only source is passed through as it is.
                string sourceLog = source.EmptyNullOrWhiteSpace() ? "JalvaTec eForms" : source;
                EventLog.WriteEntry(sourceLog, message, type);
            }
            catch
            {
            }
        }
        public virtual void WriteExceptionOnEventViewer(Exception ex)
        {
            // The message is built before the guarded call, so a null ex throws
            // NullReferenceException to the caller instead of being swallowed.
            WriteMessageOnEventViewer("Sc=" + ex.Source + "\nMessage=" + ex.Message + "\nStackTrace=" + ex.StackTrace, EventLogEntryType.Error, string.Empty);
        }
    }
}
