/*
 * Ties formulary value objects to ServiceBase's generic operations. The injected formulary DAO
 * goes to the base constructor and is also kept in a private field.
 */
#region

using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Formulary;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Formulary;
using JalvaTec.eForms.New.Core.Services;

#endregion

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Formulary
{
    public class FormularyServiceImpl : ServiceBase<FormularyVO>, IFormularyService
    {
        private IFormularyDAO dao;

        public FormularyServiceImpl(IFormularyDAO formularyDAO ) : base(formularyDAO)
        {
            dao = formularyDAO;
        }
    }
}
