/*
 * Decides whether a failed command counts only as an alert. It returns true when the exception
 * message contains any of three Oracle error codes, matched anywhere in the text and ignoring
 * case; any other failure, from any provider, returns false.
 */
using System;

namespace JalvaTec.eForms.UpdateDatabase.Business.Utils
{
    public static class CommandExceptionClassifier
    {
        private const string OracleTableAlreadyExists = "ORA-00955";
        private const string OracleColumnAlreadyExists = "ORA-01430";
        private const string OracleColumnAlreadyNull = "ORA-01451";

        public static bool IsAlert(Exception ex)
        {
            return ex.Message.IndexOf(OracleTableAlreadyExists, StringComparison.OrdinalIgnoreCase) >= 0
                || ex.Message.IndexOf(OracleColumnAlreadyExists, StringComparison.OrdinalIgnoreCase) >= 0
                || ex.Message.IndexOf(OracleColumnAlreadyNull, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
