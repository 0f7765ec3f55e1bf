/*
 * Informix provider whose constructor registers a creator under DAOConst.PowerBIDAO. GetDAO with
 * that key then returns a new IfxPowerBIDAOImpl each time, wired to the caller's connection and
 * optional transaction.
 */
using JalvaTec.eForms.PowerBIReport.Core.DAL.Informix;

namespace JalvaTec.eForms.PowerBIReport.Core.DAO.Providers
{
    public class PowerBIInformixProvider : InformixProvider
    {
        public PowerBIInformixProvider()
        {
            RegisterDAO(new InformixPowerBIDAO());
        }

        internal class InformixPowerBIDAO : IDataBaseDAOCreate
        {
            public IDataBaseDAO GetIDatabaseDAO()
            {
                return new JalvaTec.eForms.PowerBIReport.DAO.Informix.IfxPowerBIDAOImpl();
            }

            public string GetKey()
            {
                return JalvaTec.eForms.PowerBIReport.DAO.DAOConst.PowerBIDAO;
            }
        }
    }
}
