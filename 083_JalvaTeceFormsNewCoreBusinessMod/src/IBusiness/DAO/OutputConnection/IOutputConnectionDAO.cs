/*
 * Adds to IDaoBase<OutputConnectionVO> a read of the electronic output connections and reads of
 * the CTe connections as CteConnectionVO: all of them, one by id, or one by version string, ufCode
 * and tpAmb.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.DAO;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.OutputConnection
{
    /// <summary>
    /// Data access of OutputConnectionVO, as OutputConnectionDAOImpl (022) implements it.
    /// </summary>
    public interface IOutputConnectionDAO : IDaoBase<OutputConnectionVO>
    {
        List<OutputConnectionVO> GetEletronicOutputConnections();
        List<CteConnectionVO> GetAllCTeConnection();
        CteConnectionVO GetCTeConnectionById(long id);
        CteConnectionVO FindByCabUFAmbient(string version, int ufCode, int tpAmb);
    }
}
