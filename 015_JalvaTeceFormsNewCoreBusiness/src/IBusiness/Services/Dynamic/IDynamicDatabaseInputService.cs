/*
 * Service over DynamicDatabaseInputVO rows. It adds insertion of document data under a job key and
 * job id, and reads of rows not yet processed.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Dynamic;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Dynamic
{
    /// <summary>
    /// Dynamic Database Input Service, as DynamicDatabaseInputServiceImpl (015) implements it.
    /// </summary>
    public interface IDynamicDatabaseInputService : IServiceBase<DynamicDatabaseInputVO>
    {
        /// <summary>
        /// Overloaded to accept either a list of job keys or a single key. Both forms return an
        /// IList of rows.
        /// </summary>
        IList<DynamicDatabaseInputVO> GetRowsNotProcessedByJobKey(List<string> jobKey);
        IList<DynamicDatabaseInputVO> GetRowsNotProcessedByJobKey(string jobKey);
        void InsertDatabaseInput(string documentData, string jobKey, long jobId);
    }
}
