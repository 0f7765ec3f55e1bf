/*
 * Declares the queries behind the console tools. They return raw DataTables or DataSets for
 * display, key lists for cancellation and nullification, pending-document results, and a job's
 * environment type.
 */
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAO;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.eForms.Services.Business.Tool;

namespace JalvaTec.eForms.Services.DAO
{
    /// <summary>
    /// Queries behind the console's tools: cancellation files, database input rows, configuration checks, pending documents.
    /// </summary>
    public interface IToolDAO : IDatabaseDAO
    {
        DataTable FindDocumentsToGenerateCancellation(DatabaseManagementFilterVO filter);
        /// <summary>
        /// Unlike 179, returns plain strings instead of a DataTable for the same kind of filter.
        /// </summary>
        List<string> FindDocumentsToGenerateCancInut(DatabaseManagementFilterVO filter);
        DataTable RetrieveRowsFromDBInput(DataBaseInputConnectionVO connection, int fileType, string jobKey);
        /// <summary>
        /// This method and the four after it are configuration checks. Each lists the jobs or
        /// connections that lack a link: an executor, a permission or a job.
        /// </summary>
        DataSet GetJobsWithoutExecutor();
        DataSet GetJobsWithoutMonitorPermission();
        DataSet GetColdConnectionsWithoutColdWebPermission();
        DataSet GetFormsConnectionsWithoutJob();
        DataSet GetColdConnectionsWithoutJob();
        List<JalvaTec.eForms.VO.SearchPendingDocumentsResultVO> GetPendingDocuments();
        /// <summary>
        /// Returns a job's environment type (tpAmb) as text.
        /// </summary>
        string GetTpAmb(SimpleJobVO job);
    }
}
