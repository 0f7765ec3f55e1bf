/*
 * Service over LogDocumentMessageVO entities. It adds a lookup of a message description by log
 * document id, cStat and kind, two ways to create messages, and reads and removal by log document
 * id.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.LogDocument
{
    /// <summary>
    /// Log Document Message Service, as LogDocumentMessageServiceImpl (015) implements it.
    /// </summary>
    public interface ILogDocumentMessageService : IServiceBase<LogDocumentMessageVO>
    {
        string FindMsgDescriptionByCode(long logDocID, int cStat, MessageKindEnum messageKind);
        void InsertLogMessage(ProcessVO process, LogDocumentVO logDoc, MessageKindEnum kind, StatusMessages messageStatus, int msgCode, string msgDescription = null, MessageType messageType = MessageType.Geral);
        /// <summary>
        /// InsertLogMessage takes the ProcessVO and LogDocumentVO objects, while Create takes their
        /// ids. In Create, processId is nullable and the ProcessVO is optional. Both default the
        /// description to null and the type to MessageType.Geral, and Create returns the new entry.
        /// </summary>
        LogDocumentMessageVO Create(long? processId, long logDocId, MessageKindEnum kind, StatusMessages messageStatus, int msgCode, string msgDescription = null, MessageType messageType = MessageType.Geral, ProcessVO process = null);
        IEnumerable<LogDocumentMessageVO> Get1000LogDocumentMessage();
        IEnumerable<LogDocumentMessageVO> GetMessagesByLogdocid(long logDocId);
        void RemoveByLogDocIdHQL(long logDocId);
    }
}
