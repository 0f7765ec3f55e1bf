using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Services;
using JalvaTec.eForms.New.Core.Business.Model.VO.Dynamic;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Dynamic;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Dynamic;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Dynamic
{
	/// <summary>
	/// Service for DynamicDatabaseInputVO that reads unprocessed rows by job key and inserts new
	/// text input.
	/// </summary>
	public class DynamicDatabaseInputServiceImpl : ServiceBase<DynamicDatabaseInputVO>, IDynamicDatabaseInputService
	{
		private IDynamicDatabaseInputDAO dao;

		public DynamicDatabaseInputServiceImpl(IDynamicDatabaseInputDAO dynamicDatabaseDao) : base(dynamicDatabaseDao)
		{
			this.dao = dynamicDatabaseDao;
		}

        /// <summary>
        /// Recupera todos os registros que ainda não foram processados.
        /// </summary>
        /// <returns>Lista de DynamicDatabaseInputVO</returns>
        public IList<DynamicDatabaseInputVO> GetRowsNotProcessedByJobKey(List<string> jobKey)
        {
            // Accepts several job keys in one call; the single-key overload below does the same
            // for one key.
            return dao.GetRowsNotProcessedByJobKey(jobKey);
        }


        /// <summary>
        /// Recupera todos os registros que ainda não foram processados.
        /// </summary>
        /// <returns>Lista de DynamicDatabaseInputVO</returns>
        public IList<DynamicDatabaseInputVO> GetRowsNotProcessedByJobKey(string jobKey)
        {
            return dao.GetRowsNotProcessedByJobKey(jobKey);
        }

        /// <summary>
        ///  Inseri um arquivo texto na tabela DYNAMIC_DATABASE_INPUTS.
        /// </summary>
        public void InsertDatabaseInput(string documentData, string jobKey, long jobId)
        {
            // Stores the document text under both the job key and the job id given here.
            dao.InsertDatabaseInput(documentData, jobKey, jobId);
        }
    }
}
