/*
 * Data-access object for EmailAccountVO rows that adds nothing to what DaoBase provides.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Mail;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Email;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Email
{
    public class EmailAccountDAOImpl : DaoBase<EmailAccountVO>, IEmailAccountDAO
    {
    }
}
