/*
 * Records a user action on a logged document. AddAction builds a new action entry from the
 * document, the action kind and the user logon, stamps it with the current time, and passes it to
 * the Create method of the DAO given to the constructor.
 */
namespace JalvaTec.eForms.New.Core.Business.Impl.Services.LogDocument
{
    using System;
    using JalvaTec.eForms.New.Core.Business.Model.Enum;
    using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.LogDocument;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.LogDocument;
    using JalvaTec.eForms.New.Core.Services;

    /// <summary>
    /// Classe para tratar do service de LogDocumentActionVO
    /// </summary>
    public class LogDocumentActionServiceImpl : ServiceBase<LogDocumentActionVO>, ILogDocumentActionService
    {
        private ILogDocumentActionDAO dao;

        public LogDocumentActionServiceImpl(ILogDocumentActionDAO logDocumentActionDAO)
            : base(logDocumentActionDAO)
        {
            this.dao = logDocumentActionDAO;
        }
    
        public void AddAction(LogDocumentVO logDoc, LogDocumentAction actionEnum, string userLogon)
        {
            LogDocumentActionVO newAction = new LogDocumentActionVO();
            newAction.LogDocument = logDoc;
            newAction.Kind = actionEnum;
            newAction.Username = userLogon;
            // ActionDate is set from DateTime.Now, which is local time rather than UTC, at the
            // moment the entry is built.
            newAction.ActionDate = DateTime.Now;

            this.dao.Create(newAction);
        }
    }
}
