using TORRELIO.Space.Base.Domain.Logs;

namespace TORRELIO.Space.Base.Logs
{
    /// <summary>
    /// The log the Space services take by injection; the same levels as ILogBase.
    /// </summary>
    public interface ISpaceLog : ILogBase
    {
    }
}
