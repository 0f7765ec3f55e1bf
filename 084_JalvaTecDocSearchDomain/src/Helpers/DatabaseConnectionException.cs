using System;

namespace JalvaTec.DocSearch.Domain.Helpers
{
    /// <summary>
    /// The database could not be reached; DatabaseRecoveryBehavior waits for the connection and
    /// repeats the call.
    /// </summary>
    public class DatabaseConnectionException : Exception
    {
        public DatabaseConnectionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
