using System;

namespace JalvaTec.eForms.New.Core.Exceptions
{
    /// <summary>
    /// The database could not be reached (the exception converters of the NHibernate strategies
    /// raise it; DatabaseRecoveryAdvice waits for the connection and retries on it).
    /// </summary>
    public class DatabaseConnectionCoreException : DatabaseException
    {
        public DatabaseConnectionCoreException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
