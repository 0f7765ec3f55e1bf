/*
 * Declares the DynamicDatabaseInputVO access beyond IDaoBase. It reads the rows still unprocessed
 * for one job key or for several. It also inserts a new input row from the document data, the job
 * key and the job id.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Dynamic;
using JalvaTec.eForms.New.Core.DAO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Dynamic
{
    /// <summary>
    /// Data access of DynamicDatabaseInputVO, as DynamicDatabaseInputDAOImpl (022) implements it.
    /// </summary>
    public interface IDynamicDatabaseInputDAO : IDaoBase<DynamicDatabaseInputVO>
    {
        /// <summary>
        /// Takes several job keys in one call; the string overload below takes one.
        /// </summary>
        IList<DynamicDatabaseInputVO> GetRowsNotProcessedByJobKey(List<string> jobKey);
        IList<DynamicDatabaseInputVO> GetRowsNotProcessedByJobKey(string jobKey);
        void InsertDatabaseInput(string documentData, string jobKey, long jobId);
    }
}
