using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Log;
using JalvaTec.eForms.VO.Log;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace JalvaTec.Services.Business.Log {
    /// <summary>
    /// Every real status has an explicit value from 0 to 7 plus a Description with its display
    /// text. Reordering members therefore does not change stored numbers.
    /// </summary>
    public enum LotStatus 
    {

        [Description("Criado")]
        Created = 0,

        [Description("Enviado")]
        Sent = 1,

        [Description("Recebido")]
        Received = 2,

        [Description("Erro")]
        Error = 3,

        [Description("Envio adiado")]
        ReceptionDeferred = 4,

        [Description("Retorno adiado")]
        RetReceptionDeferred = 5,

        [Description("Abortado")]
        Aborted = 6,

        [Description("Em processamento")]
        InProcessing = 7,

        /// <summary>
        /// All is 99, outside the 0 to 7 range the other members use, and has no Description. It
        /// can still be passed wherever a LotStatus is accepted, such as GetLots.
        /// </summary>
        All = 99
    }

    /// <summary>
    /// Lots, event lots, printed documents and document actions. Lot and process ids are long, but
    /// GetEventsLots takes a List of int job ids and ResetEventsLots an int executor id.
    /// </summary>
    public interface ILogService : IBusinessService {
        /// <summary>
        /// Retorna o lote requerido passando o ID.
        /// </summary>
        /// <param name="Lot">VO com o ID.</param>
        /// <returns>DataTable com os dados do lote.</returns>
        System.Data.DataTable GetLot(LotVO Lot);

        /// <summary>
        /// Retorna os lotes de acordo com o status fornecido.
        /// </summary>
        /// <param name="status">Status dos lotes a serem retornados.</param>
        /// <param name="connectionId">ID da conexão do lote.</param>
        /// <returns>Lista com todos os lotes.</returns>
        System.Data.DataSet GetLots(LotStatus status, long connectionId);

        /// <summary>
        /// Adiciona um lote.
        /// </summary>
        /// <param name="Lot">Lote a ser adicionado.</param>
        void AddLot(LotVO Lot);

        /// <summary>
        /// Atualiza o status e ID do processo de um lote existente.
        /// </summary>
        /// <param name="Lot">Lote a ser setado.</param>
        void SetLot(LotVO Lot);

        /// <summary>
        /// Define o status de um lote.
        /// </summary>
        /// <param name="lotId">ID do lote a ser modificado.</param>
        /// <param name="newStatus">Novo status do lote.</param>
        void SetLotStatus(long lotId, LotStatus newStatus);
        
        /// <summary>
        /// Recupera o lote cujo processID é passado como parâmetro.
        /// </summary>
        /// <param name="status">Status do lote.</param>
        /// <param name="processID">ID do processo.</param>
        /// <returns>O ID do lote</returns>
        long GetLotByProcessID(LotStatus status, long processID);
        
        /// <summary>
        /// Busca os lotes de eventos dos trabalhos informados.
        /// </summary>
        /// <param name="jobIdList">Lista de identificadores dos trabalhos.</param>
        /// <returns>Lote de eventos correspondente.</returns>
        System.Data.DataTable GetEventsLots(List<int> jobIdList);

        /// <summary>
        /// Grava um lote de eventos.
        /// </summary>
        /// <param name="lot">Lote de eventos in modo VO.</param>
        void SetEventsLot(EventLotVO lot);

        /// <summary>
        /// Define o status de um lote de eventos.
        /// </summary>
        /// <param name="lotId">ID do lote a ser modificado.</param>
        /// <param name="newStatus">Novo status do lote.</param>
        void SetEventsLotStatus(long lotId, LotStatus newStatus);

        /// <summary>
        /// Works by executor id rather than by lot id.
        /// </summary>
        void ResetEventsLots(int executorId);

        void InsertPrintedDocument(LogDocPrintedVO objDocPrinted);
        /// <summary>
        /// Returns void, so any result can only come back through the passed list or its PrintJobVO
        /// items.
        /// </summary>
        void FindPrintedDocument(List<PrintJobVO> jobs);

        /// <summary>
        /// Insere uma ação relacionada a um documento.
        /// </summary>
        /// <param name="logDocId">Identificação do log do documento.</param>
        /// <param name="kind">Tipo de ação executada.</param>
        /// <param name="login">Usuário que executou a ação.</param>
        /// <param name="domain">Dominio que executou a ação.</param>
        void AddAction(long logDocId, ActionEnum kind, string login, string domain);

        /// <summary>
        /// Insere uma ação relacionada a um documento
        /// </summary>
        /// <param name="processId">Identificação do processo do documento.</param>
        /// <param name="action">Tipo de ação executada.</param>
        /// <param name="login">Usuário que executou a ação.</param>
        /// <param name="domain">Dominio que executou a ação.</param>
        void AddActionByProcessId(long processId, ActionEnum action, string login, string domain);

        /// <summary>
        /// Retorna todas as ações realizadas em um documento.
        /// </summary>
        /// <param name="logDocId">Identificação do log do documento.</param>
        /// <returns>DataSet com as ações realizadas.</returns>
        System.Data.DataSet GetActions(long logDocId);

        /// <summary>
        /// Retorna todas as ações realizadas em documentos dentro de um período
        /// </summary>
        /// <param name="jobIds">Lista com as identificações dos documento</param>
        /// <param name="startDate">Data inicial</param>
        /// <param name="endDate">Data final</param>
        /// <param name="kind">Tipo de ação executada</param>
        System.Data.DataSet GetActions(long[] jobIds, DateTime startDate, DateTime endDate, ActionEnum kind);
    }
}
