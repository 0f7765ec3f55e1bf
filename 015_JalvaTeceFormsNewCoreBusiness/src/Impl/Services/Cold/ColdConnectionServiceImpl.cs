/*
 * Serves cold-storage document lookups for ColdConnectionVO by passing them to the injected
 * IColdConnectionDAO, which is also handed to ServiceBase; nothing is validated here.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Cold;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Cold;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Cold
{
    public class ColdConnectionServiceImpl : ServiceBase<ColdConnectionVO>, IColdConnectionService
    {

        /// <summary>
        /// This is the same instance given to the base constructor, held under its own interface
        /// type so the cold lookup can be called.
        /// </summary>
        private IColdConnectionDAO dao;

        public ColdConnectionServiceImpl(IColdConnectionDAO coldConnectionDAO)
            : base(coldConnectionDAO)
        {
            this.dao = coldConnectionDAO;
        }

        public ProcessVO GetDocumentInCold(string tableName, string documentKey)
        {
            return dao.GetDocumentInCold(tableName, documentKey);
        }
    }
}
