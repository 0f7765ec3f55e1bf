using System;

namespace JalvaTec.eForms.New.Core.Exceptions
{
    /// <summary>
    /// A database failure while a processor works (the processors keep it in ProcessorData.DBException and
    /// the queues hand the process on again); DatabaseConnectionCoreException is the one the strategies raise.
    /// </summary>
    public class DatabaseException : Exception
    {
        public DatabaseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
