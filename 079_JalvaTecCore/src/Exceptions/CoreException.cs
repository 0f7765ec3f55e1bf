using System;

namespace JalvaTec.Core
{
    /// <summary>
    /// A rule of the core services refused the operation; the message is meant for the user (the settings
    /// console shows it as it stands).
    /// </summary>
    public class CoreException : ApplicationException
    {
        public CoreException()
        {
        }

        public CoreException(string message) : base(message)
        {
        }

        public CoreException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
