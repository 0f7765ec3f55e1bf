/*
 * Defines the database exception family shared across two namespaces. DataBaseException is the
 * root of CommitException, TransactiontException, ExecuteCommandException and
 * DataBaseConnectionCoreException, and OpenConnectionException derives from
 * DataBaseConnectionCoreException. So a catch of DataBaseException also takes connection and open
 * failures, and a catch of DataBaseConnectionCoreException takes open failures too. Only
 * ExecuteCommandException carries extra state: the command that failed.
 */
using System;
using System.Data;

namespace JalvaTec.eForms.Core
{
    /// <summary>
    /// Root of every exception in this file in either namespace. It derives from
    /// ApplicationException, like CoreException, rather than directly from Exception.
    /// </summary>
    public class DataBaseException : ApplicationException
    {
        public DataBaseException()
        {
        }

        public DataBaseException(string message) : base(message)
        {
        }

        public DataBaseException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Thrown when a connection cannot be opened; the driver's error is kept as the inner
    /// exception. Callers that treat the database server as unavailable catch it as
    /// DataBaseConnectionCoreException.
    /// </summary>
    public class OpenConnectionException : JalvaTec.Core.DataBaseConnectionCoreException
    {
        public OpenConnectionException()
        {
        }

        public OpenConnectionException(string message) : base(message)
        {
        }

        public OpenConnectionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class CommitException : DataBaseException
    {
        public CommitException()
        {
        }

        public CommitException(string message) : base(message)
        {
        }

        public CommitException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class TransactiontException : DataBaseException
    {
        public TransactiontException()
        {
        }

        public TransactiontException(string message) : base(message)
        {
        }

        public TransactiontException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class ExecuteCommandException : DataBaseException
    {
        /// <summary>
        /// Only the three-argument constructor sets this field. The parameterless and message-only
        /// constructors leave it null, so readers must check it before use.
        /// </summary>
        public IDbCommand Command;

        public ExecuteCommandException()
        {
        }

        public ExecuteCommandException(string message) : base(message)
        {
        }

        public ExecuteCommandException(string message, Exception innerException, IDbCommand command) : base(message, innerException)
        {
            Command = command;
        }
    }
}

namespace JalvaTec.Core
{
    /// <summary>
    /// The database server cannot be reached.
    /// </summary>
    public class DataBaseConnectionCoreException : JalvaTec.eForms.Core.DataBaseException
    {
        public DataBaseConnectionCoreException()
        {
        }

        public DataBaseConnectionCoreException(string message) : base(message)
        {
        }

        public DataBaseConnectionCoreException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
