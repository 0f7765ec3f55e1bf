/*
 * Writes and reads status messages attached to a logged document. InsertLogMessage and Create both
 * pass the description through GetMsgDescription first. In the central environment, that step
 * fills an empty description from the message catalog for the message kind. Both methods then cut
 * the description to at most 500 characters before saving. InsertLogMessage also updates the
 * document's last interaction time after the insert, while Create returns the stored entry
 * instead. The remaining methods forward lookups and a bulk delete to the DAO.
 */
namespace JalvaTec.eForms.New.Core.Business.Impl.Services.LogDocument
{
    using System;
    using System.Collections.Generic;
    using JalvaTec.eForms.New.Core.Business.Model.Enum;
    using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.LogDocument;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.LogDocument;
    using JalvaTec.eForms.New.Core.Services;
    using JalvaTec.Services.Util;

    /// <summary>
    /// Classe para tratar do service de LogDocumentMessageVO.
    /// </summary>
    public class LogDocumentMessageServiceImpl : ServiceBase<LogDocumentMessageVO>, ILogDocumentMessageService
    {
        private ILogDocumentMessageDAO dao;

        /// <summary>
        /// Método de inicialização da LogDocumentMessageService.
        /// </summary>
        public LogDocumentMessageServiceImpl(ILogDocumentMessageDAO logDocumentMessageDao)
            : base(logDocumentMessageDao)
        {
            this.dao = logDocumentMessageDao;
        }

        /// <summary>
        /// Busca descrição de mensagem apartir do codigo.
        /// </summary>
        /// <param name="logDocID">Id do log.</param>
        /// <param name="cStat">Codigo da mensagem.</param>
        /// <param name="messageKind">Tipo de entidade.</param>
        /// <returns>Descrição de mensagem localizada.</returns>
        public string FindMsgDescriptionByCode(long logDocID, int cStat, MessageKindEnum messageKind)
        {
           return this.dao.FindMsgDescriptionByCode(logDocID, cStat, messageKind);
        }

        public void InsertLogMessage(ProcessVO process, LogDocumentVO logDoc, MessageKindEnum kind, StatusMessages messageStatus, int msgCode, string msgDescription = null, MessageType messageType = MessageType.Geral)
        {
            // The text is resolved before the entity is built, so the 500-character cut below also
            // applies to text that comes from the catalog.
            msgDescription = GetMsgDescription(kind, msgCode, msgDescription);

            // Process is stored only when it is given and has a non-zero Id, so a null process or
            // one with Id 0 leaves it null. A null description stays null, and a 700-character
            // description is cut to its first 500 characters.
            LogDocumentMessageVO newLog = new LogDocumentMessageVO
            {
                Document = logDoc,
                MessageDate = System.DateTime.Now,
                Process = (process != null && process.Id != 0) ? process : null,
                Status = messageStatus,
                Kind = kind,
                MessageCode = msgCode,
                MessageDesc = msgDescription?.Substring(0, Math.Min(500, msgDescription.Length)),
                MessageType = messageType
            };

            // The message is created first, and then the same MessageDate is written as the
            // document's last interaction, so both timestamps match. This step reads logDoc.Id, so
            // logDoc must not be null.
            this.dao.Create(newLog);

            this.dao.UpdateLastInteraction(logDoc.Id, newLog.MessageDate);
        }

        /// <summary>
        /// Returns the given description unchanged unless the central-environment flag is set and
        /// the description is null or empty.
        /// </summary>
        private static string GetMsgDescription(MessageKindEnum kind, int msgCode, string msgDescription)
        {
            // Caso ele esteje no ambiente central o ManagerLog irá buscar a mensagem e irá retornar na handleResponse das respectivas conexões
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && string.IsNullOrEmpty(msgDescription))
            {
                // Only the five listed kinds are looked up, and any other kind leaves the
                // description as it was. For CTe, the catalog used is CTe200.
                switch (kind)
                {
                    case MessageKindEnum.ADe:
                        msgDescription = MessageFactory.ADe.GetMessage(msgCode);
                        break;
                    case MessageKindEnum.CTe:
                        msgDescription = MessageFactory.CTe200.GetMessage(msgCode);
                        break;
                    case MessageKindEnum.Geral:
                        msgDescription = MessageFactory.Geral.GetMessage(msgCode);
                        break;
                    case MessageKindEnum.MDFe:
                        msgDescription = MessageFactory.MDFe.GetMessage(msgCode);
                        break;
                    case MessageKindEnum.NFe:
                        msgDescription = MessageFactory.NFe.GetMessage(msgCode);
                        break;
                }

            }

            return msgDescription;
        }

        /// <summary>
        /// Método para inserir um LogMessage.
        /// </summary>
        /// <param name="processId">id do processo.</param>
        /// <param name="logDocId">id do log.</param>
        /// <param name="kind">Tipo de enum.</param>
        /// <param name="messageStatus">Status da mensagem.</param>
        /// <param name="msgCode">Codigo da mensagem.</param>
        /// <param name="msgDescription">Descrição da mensagem.</param>
        /// <param name="messageType">Tipo da mensagem.</param>
        /// <returns>Retorna o LogMessage.</returns>
        public LogDocumentMessageVO Create(long? processId, long logDocId, MessageKindEnum kind, StatusMessages messageStatus, int msgCode, string msgDescription = null, MessageType messageType = MessageType.Geral, ProcessVO process = null)
        {
            msgDescription = GetMsgDescription(kind, msgCode, msgDescription);

            // Document and Process are built as stubs that carry only their Ids, so the entry can
            // be saved from ids alone. Process stays null when processId has no value.
            LogDocumentMessageVO newLog = new LogDocumentMessageVO
            {
                LogDocId = logDocId,
                Document = new LogDocumentVO { Id = logDocId },
                MessageDate = System.DateTime.Now,
                ProcessIdNullable = processId,
                Process = processId.HasValue ? new ProcessVO { Id = processId.Value } : null,
                Status = messageStatus,
                Kind = kind,
                MessageCode = msgCode,
                MessageDesc = msgDescription?.Substring(0, Math.Min(500, msgDescription.Length)),
                MessageType = messageType
            };

            // When a full process object is passed, it replaces the process stub, and its
            // LogDocument, if set, replaces the document stub. LogDocId and ProcessIdNullable keep
            // the values from the id parameters, so they can differ from the attached objects.
            if (process != null)
            {
                newLog.Process = process;

                if (process.LogDocument != null)
                    newLog.Document = process.LogDocument;
            }

            // Unlike InsertLogMessage, this path does not update the document's last interaction
            // time.
            return this.dao.Create(newLog);
        }

        public IEnumerable<LogDocumentMessageVO> Get1000LogDocumentMessage()
        {
            return this.dao.Get1000LogDocumentMessage();
        }

        public IEnumerable<LogDocumentMessageVO> GetMessagesByLogdocid(long logDocId)
        {
            return this.dao.GetMessagesByLogdocid(logDocId);
        }

        /// <summary>
        /// RemoveByLogDocIdHQL - Remove todas as mensagens do log ID.
        /// </summary>
        /// <param name="logDocId">ID do log.</param>
        public void RemoveByLogDocIdHQL(long logDocId)
        {
            this.dao.RemoveByLogDocIdHQL(logDocId);
        }
    }
}
