using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.DAO;
using System;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Parameters
{
    /// <summary>
    /// Data access of ParametersVO, as ParametersDAOImpl (022) implements it.
    /// </summary>
    public interface IParametersDAO : IDaoBase<ParametersVO>
    {
        T GetConfig<T>();
    }
}
