using JalvaTec.eForms.New.Core.Business.Model.VO.Logo;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Logo
{
    /// <summary>
    /// Data access of LogoVO, as LogoDAOImpl (022) implements it.
    /// </summary>
    public interface ILogoDAO : IDaoBase<LogoVO>
    {

    }
}
