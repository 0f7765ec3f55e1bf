/*
 * Records the result of a connection status check by building an OutputConnectionStatusVO from the
 * given values and persisting it through DaoBase.Create.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.OutputConnection;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.OutputConnection
{
    public class OutputConnectionStatusDAOImpl : DaoBase<OutputConnectionStatusVO>, IOutputConnectionStatusDAO
    {
        /// <summary>
        /// Save New Connection Status
        /// This method was implemented to support connections status checking service
        /// </summary>
        public void InsertConnectionStatus(long connectionId, string cnpj, int status, string connectionName)
        {
            // The cnpj argument is stored in CertName. No validation is applied, so any status or
            // empty name is saved as given.
            var entity = new OutputConnectionStatusVO
            {
                ConnectionID = connectionId,
                ConnectionName = connectionName,
                CertName = cnpj,
                Status = status
            };

            Create(entity);
        }
    }
}
