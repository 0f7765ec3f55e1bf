/*
 * Opens a connection from the shared database provider, gets the DFe failure DAO bound to it, and
 * returns the documents that the DAO reports as still to process for the given configuration.
 */
#region Using Directives

using System.Collections.Generic;
using JalvaTec.Core;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.Services.DAO;

#endregion

namespace JalvaTec.eForms.Services.Business.DFeService
{
    public class DFeFailureServiceImpl : JalvaTec.Core.Service.IBusinessService, IDFeFailureService
    {
        public List<DFeFailureConsultVO> GetDocumentToProcess(DFeConfigVO dfeConfig)
        {
            var provider = DatabaseContext.Instance.Provider;
           
            // The using block disposes the connection once the DAO call returns, so the query must
            // finish inside it.
            using (var connection = provider.CreateConnection(null))
            {
                var dfeFailureDAO = (IDFeFailureDAO)provider.GetDAO(DAOConst.DFeFailureDAO, connection);
                return dfeFailureDAO.GetDocumentToProcess(dfeConfig);
            }
        }
    }
}
