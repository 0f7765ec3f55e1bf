using System;
using System.Collections.Generic;

namespace JalvaTec.Validation.Core
{
    /// <summary>
    /// The outcome of one validation run: the errors found, and the exception that stopped the
    /// run, if any. Errors may be added from several threads at once.
    /// </summary>
    public class ValidationResultSet
    {
        private readonly List<AbstractErrorResult> _errors = new List<AbstractErrorResult>();
        private readonly object _lock = new object();

        public ValidationResultSet()
        {
            IsValid = true;
        }

        public bool IsValid { get; set; }

        public Exception Exception { get; set; }

        public void AddError(AbstractErrorResult error)
        {
            lock (_lock)
            {
                _errors.Add(error);
                IsValid = false;
            }
        }

        public IEnumerable<AbstractErrorResult> GetErrors()
        {
            lock (_lock)
            {
                return _errors.ToArray();
            }
        }
    }
}
