using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Mail;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Email
{
    /// <summary>
    /// Email Account Service, as EmailAccountServiceImpl (015) implements it.
    /// </summary>
    public interface IEmailAccountService : IServiceBase<EmailAccountVO>
    {
        EmailAccountVO GetEmailAccountByJob(TorrelioJobVO job);
    }
}
