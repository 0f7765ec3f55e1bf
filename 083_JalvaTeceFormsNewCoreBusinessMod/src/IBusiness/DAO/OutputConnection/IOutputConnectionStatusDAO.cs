/*
 * Adds to IDaoBase<OutputConnectionStatusVO> one insert that takes its fields as plain values
 * (connection id, CNPJ, numeric status and connection name) instead of a built
 * OutputConnectionStatusVO.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.OutputConnection
{
    /// <summary>
    /// Data access of OutputConnectionStatusVO, as OutputConnectionStatusDAOImpl (022) implements it.
    /// </summary>
    public interface IOutputConnectionStatusDAO : IDaoBase<OutputConnectionStatusVO>
    {
        void InsertConnectionStatus(long connectionId, string cnpj, int status, string connectionName);
    }
}
