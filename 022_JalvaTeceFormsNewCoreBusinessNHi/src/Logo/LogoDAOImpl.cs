/*
 * Data access for LogoVO records through DaoBase alone, declared internal so only this assembly
 * can use it.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Logo;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Logo;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Logo
{
    internal class LogoDAOImpl : DaoBase<LogoVO>, ILogoDAO
    {
    }
}
