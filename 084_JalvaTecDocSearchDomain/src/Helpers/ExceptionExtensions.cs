using System;

namespace JalvaTec.DocSearch.Domain.Helpers
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Message, source and stack trace of the exception and of each inner exception, for the log.
        /// </summary>
        public static string FormatException(this Exception ex)
        {
            if (ex == null)
                return string.Empty;
            string text = string.Format("MENSAGEM: {0}{1}SOURCE: {2}{1}STACKTRACE: {3}", ex.Message, Environment.NewLine, ex.Source, ex.StackTrace);
            return ex.InnerException == null ? text : text + Environment.NewLine + "INNER: " + ex.InnerException.FormatException();
        }
    }
}
