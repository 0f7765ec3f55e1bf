/*
 * Service over LogDocumentActionVO entities with one addition: AddAction, a void method taking the
 * LogDocumentVO, a LogDocumentAction value and the user logon string.
 */
using System;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.LogDocument
{
    /// <summary>
    /// Log Document Action Service, as LogDocumentActionServiceImpl (015) implements it.
    /// </summary>
    public interface ILogDocumentActionService : IServiceBase<LogDocumentActionVO>
    {
        void AddAction(LogDocumentVO logDoc, LogDocumentAction actionEnum, string userLogon);
    }
}
