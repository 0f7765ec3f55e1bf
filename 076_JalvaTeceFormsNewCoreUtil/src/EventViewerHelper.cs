using System;
using JalvaTec.Util;

namespace JalvaTec.eForms.New.Core.Util
{
    /// <summary>
    /// Writes to the Windows event log through uUtil; an empty source logs under "JalvaTec eForms"
    /// and every failure to write is swallowed.
    /// </summary>
    public static class EventViewerHelper
    {
        public static void WriteLogOnEventViewer(string message)
        {
            uUtil.WriteLogOnEventViewer(message);
        }

        public static void WriteLogOnEventViewer(string message, string source)
        {
            uUtil.WriteLogOnEventViewer(message, source);
        }

        public static void WriteWarningOnEventViewer(string message, string source)
        {
            uUtil.WriteWarningOnEventViewer(message, source);
        }

        public static void WriteExceptionOnEventViewer(Exception ex, string source)
        {
            uUtil.WriteExceptionOnEventViewer(ex, source);
        }
    }
}
