using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Formulary
{
    /// <summary>
    /// Data access of FormularyVO, as FormularyDAOImpl (022) implements it.
    /// </summary>
    public interface IFormularyDAO : IDaoBase<FormularyVO>
    {

    }
}
