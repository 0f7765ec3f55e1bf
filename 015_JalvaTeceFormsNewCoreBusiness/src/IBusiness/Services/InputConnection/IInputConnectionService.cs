/*
 * Service over InputConnectionVO entities. Its three event-creation methods share the same job,
 * event XML and document key parameters. It also adds a lookup of a database input connection by
 * job key.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.InputConnection
{
    /// <summary>
    /// Input Connection Service, as InputConnectionServiceImpl (015) implements it.
    /// </summary>
    public interface IInputConnectionService : IServiceBase<InputConnectionVO>
    {
        void CreateCancelEventOnInputConnection(TorrelioJobVO job, string xmlEvento, string documentKey);
        void CreateInsuccessEventOnInputConnection(TorrelioJobVO job, string xmlEvento, string documentKey);
        void CreateCancelInsuccessEventOnInputConnection(TorrelioJobVO job, string xmlEvento, string documentKey);
        /// <summary>
        /// Takes the same kind of string job key that IDynamicDatabaseInputService uses to insert
        /// and read rows.
        /// </summary>
        InputConnectionVO FindDataBaseInputConnectionByJobKey(string jobKey);
    }
}
