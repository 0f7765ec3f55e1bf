using System.Linq;
using NHibernate.Linq;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Automate;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Automate;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Automate
{
    /// <summary>
    /// <para>Class: AutomateDAOImpl</para>
    /// <para>Description: This class implements the specs defined by IAutomateDAO.</para>
    /// <para>Inherit: DaoBase</para>
    /// <para>Implement: IAutomateDAO.</para>
    /// </summary>
    public class AutomateDAOImpl : DaoBase<AutomateVO>, IAutomateDAO
    {
        /// <summary>
        /// Finds the documents to automate.
        /// </summary>
        /// <param name="connectorInstanceId">The connector instance identifier.</param>
        /// <returns></returns>
        public List<AutomateVO> FindDocumentsToAutomate(long connectorInstanceId)
        {
            try
            {
                // Every entry here already has the same instance, so ordering by the instance
                // gives no meaningful order among them.
                var result = CurrentSession.Query<AutomateVO>()
                    .Where(a => a.Instance.Id == connectorInstanceId)
                    .OrderBy(a => a.Instance);

                // The whole queue for the instance is loaded in one list with no paging, so its
                // size grows with the number of pending entries.
                return result.ToList();
            }
            catch
            {
                throw;
            }
        }
    }
}
