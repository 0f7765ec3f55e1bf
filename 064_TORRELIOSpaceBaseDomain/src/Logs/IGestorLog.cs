/*
 * Provides ILogBase loggers keyed by a generic type, a Type or a name.
 */
using System;

namespace TORRELIO.Space.Base.Domain.Logs
{
    public interface IGestorLog
    {
        ILogBase GetLogger<T>();
        ILogBase GetLogger(Type type);
        ILogBase GetLogger(string name);
    }
}
