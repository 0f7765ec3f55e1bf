using JalvaTec.eForms.New.Core.Business.Model.VO.Mail;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Email
{
    /// <summary>
    /// Data access of EmailAccountVO, as EmailAccountDAOImpl (022) implements it.
    /// </summary>
    public interface IEmailAccountDAO : IDaoBase<EmailAccountVO>
    {

    }
}
