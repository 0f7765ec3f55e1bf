/*
 * Writes messages to the Windows Event Log under a fixed log name and the source given at
 * construction, creating the log or source first if either is missing. Each format overload runs
 * String.Format and then follows the plain-message path.
 */
using System;
using System.Diagnostics;

namespace JalvaTec.License.Util
{
    public class LicenseLogEvent
    {
        private string _sourceName;
        private string _logName = "TORRELIOLicense";


        public LicenseLogEvent(string sourceName)
        {
            _sourceName = sourceName;
        }

        public void LogInfo(string message)
        {
            GenerateLogEventViewer(message, EventLogEntryType.Information);
        }

        public void LogWarn(string message)
        {
            GenerateLogEventViewer(message, EventLogEntryType.Warning);
        }

        public void LogError(string message)
        {
            GenerateLogEventViewer(message, EventLogEntryType.Error);
        }

        private void GenerateLogEventViewer(string message, EventLogEntryType eventType)
        {
            CheckExistLogAndSourceName();

            EventLog eventLog = new EventLog(_logName);
            eventLog.Source = _sourceName;
            eventLog.WriteEntry(message, eventType);
        }

        private void CheckExistLogAndSourceName()
        {
            // A missing log is created by registering the source with it. If the log exists but
            // the source does not, only the source is registered. Registering a source normally
            // needs administrator rights, so this can throw for ordinary users.
            if (!EventLog.Exists(_logName))
            {
                EventLog.CreateEventSource(_sourceName, _logName);
            }
            else if (!EventLog.SourceExists(_sourceName))
                EventLog.CreateEventSource(_sourceName, _logName);
        }

        public void LogInfo(string message, params object[] formats)
        {
            GenerateLogEventViewer(EventLogEntryType.Information, message, formats);
        }

        public void LogWarn(string message, params object[] formats)
        {
            GenerateLogEventViewer(EventLogEntryType.Warning, message, formats);
        }

        public void LogError(string message, params object[] formats)
        {
            GenerateLogEventViewer(EventLogEntryType.Error, message, formats);
        }

        /// <summary>
        /// A format item beyond the supplied arguments makes String.Format throw FormatException
        /// before anything is logged.
        /// </summary>
        private void GenerateLogEventViewer(EventLogEntryType eventType, string message, params object[] formats)
        {
            var messageFormatted = String.Format(message, formats);
            GenerateLogEventViewer(messageFormatted, eventType);
        }
    }
}
