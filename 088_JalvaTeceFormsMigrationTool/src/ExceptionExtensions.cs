using System;
using JalvaTec.Util;

namespace JalvaTec.eForms.MigrationTool
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Writes the exception (source, message, stack trace) to the event log, as uUtil does.
        /// </summary>
        public static void WriteExceptionOnEventViewer(this Exception ex)
        {
            uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec Migration Tool");
        }
    }
}
