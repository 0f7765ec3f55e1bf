using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.FormularySettings
{
    /// <summary>
    /// Data access of CTeFormularySettingsVO, as FormularySettingsDAOImpl (022) implements it.
    /// </summary>
    public interface IFormularySettingsDAO : IDaoBase<CTeFormularySettingsVO>
    {

    }
}
