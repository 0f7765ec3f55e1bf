/*
 * Adds to IDaoBase<FormConnectionVO> a list of the active forms connections and two single-result
 * lookups by address with the same signature, FindFormByAddress and FindFormByAddressHQL.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.DAO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.OutputConnection
{
    /// <summary>
    /// Data access of FormConnectionVO, as FormsConnectionDAOImpl (022) implements it.
    /// </summary>
    public interface IFormsConnectionDAO : IDaoBase<FormConnectionVO>
    {
        List<FormConnectionVO> FindAllActiveFormsConnections();
        FormConnectionVO FindFormByAddress(string address);
        FormConnectionVO FindFormByAddressHQL(string address);
    }
}
