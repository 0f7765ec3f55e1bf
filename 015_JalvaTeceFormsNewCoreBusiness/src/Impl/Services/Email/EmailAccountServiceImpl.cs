using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Mail;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Email;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Email;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Email
{
    public class EmailAccountServiceImpl : ServiceBase<EmailAccountVO>, IEmailAccountService
    {
        private readonly IEmailAccountDAO dao;

        public EmailAccountServiceImpl(IEmailAccountDAO emailAccountDao) : base(emailAccountDao)
        {
            dao = emailAccountDao;
        }

        /// <summary>
        /// Only a TorrelioCteJobVO carries its own account; any other job type, or a CTe job whose
        /// account is null, falls back to the default account.
        /// </summary>
        public EmailAccountVO GetEmailAccountByJob(TorrelioJobVO job)
        {
            EmailAccountVO emailAccount = null;

            // Mudança do JobVO para TorrelioCteJobVO, já que nas mudanças recentes, foi colocado EmailAccount como atributo de JobVO.
            // Como o core foi compartilhado no eForms e CTe, a alteração na EmailAccount no eForms fez a adição de diversos NullPointer
            // no CTe.
            // Entendo ser melhor ter algumas mudanças no eForms, para manter o funcionamento correto no CTe.
            // O eForms não utiliza EmailAccount diretamente em JobVO, pois todos os Jobs criados, geram EmailAccountVO, para cada envio do job. Processando apenas em torrelioCteJobVO.
            if (job is TorrelioCteJobVO)
            {
                TorrelioCteJobVO cteJob = (TorrelioCteJobVO) job;
                emailAccount = cteJob.EmailAccount;
            }
            // The fallback reads the default account id from the cached B2B general settings, so
            // it needs that cache loaded; the result is whatever GetById returns for that id.
            return emailAccount ?? dao.GetById(GeneralSettingsCache.B2BConfig.XmlObject.EmailAccountId);
        }
    }
}
