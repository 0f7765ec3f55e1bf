/*
 * Data-access object for FormularyVO rows that adds nothing to what DaoBase provides.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Formulary;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Formulary
{
    public class FormularyDAOImpl : DaoBase<FormularyVO>, IFormularyDAO
    {
    }
}
