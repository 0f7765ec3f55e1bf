/*
 * Informix statistics data access, adding nothing to the behaviour inherited from
 * AbstractStatisticsDAOImpl.
 */
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.Services.DAO.Informix;
using JalvaTec.eForms.Services.Util;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxStatisticsDAOImpl : AbstractStatisticsDAOImpl
    {      
    }
}
