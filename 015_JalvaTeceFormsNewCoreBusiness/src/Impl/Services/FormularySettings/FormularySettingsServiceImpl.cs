/*
 * Declares a service for CTeFormularySettingsVO that adds no methods of its own, so its behavior
 * comes from ServiceBase, built over the injected IFormularySettingsDAO.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.FormularySettings;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.FormularySettings;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.FormularySettings
{
    public class FormularySettingsServiceImpl : ServiceBase<CTeFormularySettingsVO>, IFormularySettingsService
    {
        private IFormularySettingsDAO dao;

        /// <summary>
        /// One DAO instance both feeds the base constructor and is stored in the field.
        /// </summary>
        public FormularySettingsServiceImpl(IFormularySettingsDAO formularySettingsDao) : base(formularySettingsDao)
        {
            dao = formularySettingsDao;
        }
    }
}
