using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Automate;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.Util;
using Spring.Data.NHibernate;
using NHibernate;
using System.Data;
using NHibernate.Exceptions;
using NHibernate.Linq;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.Linq.Expressions;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Process
{
    public class ProcessDAOImpl : DaoBase<ProcessVO>, IProcessDAO
    {
        #region Public Methods

        public ProcessVO GetSendProcessByProcessDataId(long processDataID)
        {
            ProcessVO process;

            try
            {
                var query = CurrentSession
                    .Query<ProcessVO>()
                    .Where(o => (o.ProcessDataIdNullable == processDataID)
                                && (
                                    (o.Kind == ProcessorEnum.CTe)
                                    || (o.Kind == ProcessorEnum.Nullify)
                                    || (o.Kind == ProcessorEnum.ReceiveNFeReception)
                                    )
                    );

                process = query.FirstOrDefault();
            }
            catch (Exception e)
            {
                throw e;
            }

            return process;
        }


        /// <summary>
        /// Retorna o processo referente ao Id informado
        /// </summary>
        /// <param name="processId">Id do processo a ser buscado no Banco de Dados</param>
        /// <returns>ProcessVO com o processo Id pesquisado</returns>
        private ProcessVO GetProcess(long processId)
        {
            ProcessVO process;

            try
            {
                var query = CurrentSession
                    .Query<ProcessVO>()
                    .Where(pro => pro.Id == processId);
                process = query.FirstOrDefault();
            }
            catch (Exception e)
            {
                throw e;
            }

            return process;
        }

        /// <summary>
        /// The document's process of this kind that wrote the given status; null when none.
        /// </summary>
        public ProcessVO GetProcess(long logDocID, ProcessorEnum processorType, LogDocumentStatusEnum status)
        {
            return CurrentSession
                .Query<LogDocumentStatusVO>()
                .Where(o => o.Document.Id == logDocID && o.Kind == status && o.Process.Kind == processorType)
                .Select(o => o.Process)
                .FirstOrDefault();
        }

        public ProcessVO GetProcess(long logDocID, LogDocumentStatusEnum status)
        {
            ProcessVO process;

            try
            {
                var query = CurrentSession
                    .Query<LogDocumentStatusVO>()
                    .Where(o => o.Document.Id == logDocID && o.Kind == status);
                // Null when the document has no status of this kind. The process of whichever
                // matching row comes first is returned, with no ordering.
                process = query.FirstOrDefault()?.Process;
            }
            catch (Exception e)
            {
                throw e;
            }

            return process;
        }

        /// <summary>
        /// Consulta se possui algum registro na tabela de automate para gerar novo documento fiscal. 
        /// Essa consulta basea-se na primeira consulta do serviço AutomateDangerousProtProcessTask.cs  
        /// </summary>
        /// <param name="logDocId"></param>
        /// <returns></returns>
        public bool HasRegisterToGenerateNewDoc(long logDocId)
        {
            // This is an inner join on the process data id, so a process counts only when an
            // automate row shares that id.
            ProcessVO process = CurrentSession.Query<ProcessVO>()
                                .Join(CurrentSession.Query<AutomateVO>(), p => p.ProcessDataIdNullable, aut => aut.ProcessDataId, (p, aut) => new { p, aut } )
                                .Where( h => h.p.LogDocument.Id == logDocId)
                                .Select(h => h.p).FirstOrDefault();
            return process != null;

        }

        /// <summary>
        /// Retorna o processo do documento informado que possua o status fornecido
        /// </summary>
        /// <param name="logDocID">Id do documento fiscal</param>
        /// <param name="status">Status do documento fiscal</param>
        /// <returns>ProcessVO referente ao status pesquisado</returns>
        public ProcessVO GetProcessHQL(long logDocID, LogDocumentStatusEnum status)
        {
            // UniqueResult returns null when nothing matches and throws when the document has more
            // than one status of this kind.
            var process = CurrentSession.CreateQuery(@"select p from ProcessVO p, LogDocumentStatusVO lds 
                                                       where lds.LogDocId = :LogDocId and lds.Kind = :Kind and lds.ProcessId = p.Id")
                                        .SetParameter("LogDocId", logDocID)
                                        .SetParameter("Kind", status)
                                        .UniqueResult<ProcessVO>();
            return process;
        }

        /// <summary>
        /// Retorna o processo de um certo tipo do log document informado.
        /// </summary>
        /// <param name="logDocID">Id do doc fiscal na tabela TBLogDocument</param>
        /// <param name="processorType">Tipo do processo</param>
        /// <returns>ProcessVO a ser buscado no banco de dados</returns>
        public ProcessVO GetProcess(long logDocID, ProcessorEnum processorType)
        {
            ProcessVO process;

            try
            {
                var query = CurrentSession
                    .Query<ProcessVO>()
                    .Where(o => o.LogDocument.Id == logDocID
                                && o.Kind == processorType)
                    .OrderByDescending(o => o.Id);

                process = query.FirstOrDefault();
            }
            catch (Exception e)
            {
                throw e;
            }

            return process;
        }

        /// <summary>
        /// Retorna o ProcessorDTO referente ao Id do logdocument e ao tipo do processo informado
        /// </summary>
        /// <param name="logDocID">Id do documento na tabela TBLogDocument</param>
        /// <param name="processorType">Tipo do processo a ser buscado</param>
        /// <returns>ProcessorDTO a ser buscado no banco de dados</returns>
        public IProcessorDTO GetCompleteProcess(long logDocID, ProcessorEnum processorType)
        {
            ProcessorDTO process;

            try
            {
                var query = CurrentSession.Query<ProcessorDTO>()
                     .Where(o => o.LogDocID == logDocID
                                && o.ProcessType == processorType)
                    .OrderByDescending(o => o.ProcessID);

                process = query.FirstOrDefault();
            }
            catch (Exception e)
            {
                throw e;
            }

            return process;
        }

        /// <summary>
        /// Retorna o processo de um certo tipo do log document informado.
        /// </summary>
        /// <param name="logDocID">Id do doc fiscal na tabela TBLogDocument</param>
        /// <param name="processorType">Tipo do processo</param>
        /// <returns>ProcessVO a ser buscado no banco de dados</returns>
        public ProcessVO GetProcessHQL(long logDocID, ProcessorEnum processorType)
        {
            var query = CurrentSession.CreateQuery(@"from ProcessVO p
                                                     where p.LogDocIdNullable = :LogDocIdNullable
                                                     and p.Kind = :Kind
                                                     order by p.Id desc")
                                      .SetParameter("LogDocIdNullable", logDocID)
                                      .SetParameter("Kind", processorType)
                                      .List<ProcessVO>();
            // All matches are loaded and the first (highest Id) is taken in memory.
            return query.FirstOrDefault();
        }

        /// <summary>
        /// Retorna o último processo do log document informado com o status fornecido. Busca na TBLogDocumentStatus o último registro que tenha esse status, pega o Id o processo e junta com TBProcess, retornando o ProcessVO aqui requisitado.
        /// </summary>
        /// <param name="logDocID">Id do log document no banco de dados</param>
        /// <param name="status">Status do documento fiscal</param>
        /// <returns>ProcessVO referente ao processo que contenha o logdocumentid mais recente</returns>
        public ProcessVO GetProcess(long logDocID, List<LogDocumentStatusEnum> status)
        {
            ProcessVO process;

            try
            {
                var query = CurrentSession
                    .Query<LogDocumentStatusVO>()
                    .Where(documentStatus => documentStatus.Document.Id == logDocID && status.Contains(documentStatus.Kind))
                    .OrderByDescending(documentStatus => documentStatus.StatusDate)
                    .Select(documentStatus => documentStatus.Process);

                process = query.FirstOrDefault();
            }
            catch (Exception e)
            {
                throw e;
            }

            return process;
        }

        /// <summary>
        /// Retorna o process cuja Kind é dada pelo parâmetro processorType e o processDataId é o do parâmetro processDataId
        /// </summary>
        /// <param name="processorType">Kind do processo a ser buscado</param>
        /// <param name="processDataId">Identificação do ProcessData a ser buscado</param>
        /// <returns>ProcessVO que contenha o kind e processDataId fornecidos</returns>
        public ProcessVO GetProcess(ProcessorEnum processorType, long processDataId)
        {
            ProcessVO process;

            try
            {
                var query = CurrentSession
                    .Query<ProcessVO>()
                    .Where(o => o.ProcessDataIdNullable == processDataId &&
                                o.Kind == processorType);

                process = query.FirstOrDefault();
            }
            catch (Exception e)
            {
                throw e;
            }

            return process;
        }

        /// <summary>
        /// Retorna lista de process do doc informado para fins de cancelamento
        /// </summary>
        /// <param name="logDocId">Documento para retorno da lista</param>
        /// <param name="processorTypes">Kinds do process</param>
        /// <returns>List Process que possua os kinds fornecidos pelo parâmetro processorTypes</returns>
        public List<ProcessVO> GetProcessList(long logDocId, params ProcessorEnum[] processorTypes)
        {
            List<ProcessVO> query;

            try
            {
                query = CurrentSession
                    .Query<ProcessVO>()
                    .Where(o => o.LogDocument.Id == logDocId
                                && processorTypes.Contains(o.Kind))
                    .OrderByDescending(o => o.Id)
                    .ToList();
            }
            catch (Exception e)
            {
                throw e;
            }

            return query;
        }

        public List<ProcessVO> GetProcessListHQL(long logDocId, params ProcessorEnum[] processorTypes)
        {
            try
            {
                var query = CurrentSession.CreateQuery(@"select p from ProcessVO p
                                                     where p.LogDocIdNullable = :LogDocId
                                                     and p.Kind in (:Kinds)").SetParameter("LogDocId", logDocId).SetParameterList("Kinds", processorTypes).List<ProcessVO>().ToList();
                return query;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Retorna os processos com tipo original que estão pendentes (id do processo == lastProcessId)
        /// OE, EPEC|CTE, NFe, NFSe, MDF-e de acordo com seus respectivos ids de job
        /// </summary>
        /// <param name="jobID"></param>
        /// <returns>retorna a lista de process do documento especificado pelo jobId, tipo original e com status pendente</returns>
        public List<ProcessVO> GetPendingOriginalProcessByJob(long jobID)
        {
            var query = CurrentSession
                .Query<ProcessVO>()
                .Where(o => o.Job.Id == jobID
                            && o.ProcessStatus == ProcessStatusEnum.NotProcessed
                            && o.Kind == ProcessorEnum.Original);

            return query.ToList();
        }

        /// <summary>
        /// Retorna a lista de processos pendentes com tipo fbOriginalEvt (Events Header) do job informado
        /// </summary>
        /// <param name="jobID">Id do Job a ser pesquisado</param>
        /// <returns>List de ProcessVO com os processos pendentes do job com Id igual ao especificado</returns>
        public List<ProcessVO> GetPendingEventsOriginalProcess(long jobID)
        {
            var query = CurrentSession
                .Query<ProcessVO>()
                .Where(o => o.Job.Id == jobID
                            && o.Kind == ProcessorEnum.fbOriginalEvt
                            && o.ProcessStatus == ProcessStatusEnum.NotProcessed);

            return query.ToList();
        }

        /// <summary>
        /// Retorna a lista de processos cujos ids foram fornecidos
        /// </summary>
        /// <param name="processIDList">id do processo (contendo "(" e ")" no início e no certo respectivamente) a ser buscado</param>
        /// <param name="isRecovery">Indicador de recuperação</param>
        /// <returns>List de ProcessVO dos processos que tenham o id igual a um dos ids informados</returns> 
        public List<ProcessVO> GetPendingReceptionProcess(string processIDList, bool isRecovery)
        {
            // This expects text like "(1,2,3)". The brackets are dropped and each item is parsed
            // with Convert.ToInt64, so an empty string or a non-numeric item throws
            // FormatException before any query runs.
            var idList = processIDList.Replace("(", "").Replace(")", "").Split(',').Select(x => Convert.ToInt64(x)).ToList();
            List<ProcessVO> query;

            try
            {
                var querySession = CurrentSession.Query<ProcessVO>()
                    .Where(o => idList.Contains(o.Id));

                query = querySession.ToList();
            }
            catch (Exception e)
            {
                throw e;
            }

            return query;
        }


        /// <summary>
        /// Retorna a lista de processos de thread CTE para ser processada pelo Recovery Service
        /// </summary>
        /// <param name="executorId"></param>
        /// <returns></returns>
        public List<ProcessVO> GetPendingProcessByExecutor(long executorId)
        {
            var listPendingStatus = new List<ProcessStatusEnum> { ProcessStatusEnum.NotProcessed, ProcessStatusEnum.WaitingADeSend, ProcessStatusEnum.WaitingADeConsult, ProcessStatusEnum.WaitingADeReturn };

            // The session is taken from the factory and may be created here. Flush-always and
            // cache-refresh make the read see pending changes and reload the entities, not serve
            // stale cached state.
            ISession session = SessionFactoryUtils.GetSession(HibernateTemplate.SessionFactory, true);
            session.FlushMode = FlushMode.Always;
            session.CacheMode = CacheMode.Refresh;
            List<ProcessVO> query;

            // On SQL Server the read runs in a read-uncommitted transaction, so it is not blocked
            // by rows other workers hold locked. Nothing is written inside it, and it is disposed
            // without commit. The branches differ only in isolation.
            if (session.Connection is SqlConnection)
            {
                using (var transaction = session.BeginTransaction(IsolationLevel.ReadUncommitted))
                {
                    var teste = session
                        .Query<ProcessVO>()
                        .Where(o => o.Job.Executor.Id == executorId
                                    && o.LogDocument != null
                                    && !GetNoRecoveryKinds().Contains(o.Kind)
                                    && listPendingStatus.Contains(o.ProcessStatus));

                    query = teste.ToList();
                }
            }
            else
            {
                var teste1 = session
                    .Query<ProcessVO>()
                    .Where(o => o.Job.Executor.Id == executorId
                                && o.LogDocument != null
                                && !GetNoRecoveryKinds().Contains(o.Kind)
                                && listPendingStatus.Contains(o.ProcessStatus));

                query = teste1.ToList();
            }

            return query;
        }

        /// <summary>
        /// Retorna a lista de processos de ajuste para ser processada pelo AdjustService
        /// </summary>
        /// <param name="executorId"></param>
        /// <returns></returns>
        public List<ProcessVO> GetAdjustPendingProcessByExecutor(long executorId)
        {
            var query = CurrentSession
                    .Query<ProcessVO>()
                    .Where(o => o.Job.Executor.Id == executorId
                                && (o.ProcessStatus == ProcessStatusEnum.NotProcessed
                                    || o.ProcessStatus == ProcessStatusEnum.InProcessing)
                                && o.Kind == ProcessorEnum.AdjustService);

            return query.ToList();
        }

        /// <summary>
        /// Retorna a lista dos processos de thread Events que estão pendentes em um job. É feita uma junção com eventos para retornar apenas processos existentes ainda, no qual estejam associados a algum documento fiscal.
        /// </summary>
        /// <param name="jobID">id do job para essa busca</param>
        /// <returns>retorna a lista de process do documento especificado pelo jobId, tipos original, correção de carta de correção, cancelamento do evento, cancelamento do evento por JUST, evento de EPEC e com status pendente</returns>
        public List<ProcessVO> GetPendingEventsProcessByJob(long jobID)
        {
            var query = CurrentSession
                .Query<ProcessVO>()
                .Join(CurrentSession.Query<EventVO>(), p => p.ProcessDataIdNullable, e => e.ProcessDataId,
                    (p, e) => new { p, e })
                .Where(o => o.p.Job.Id == jobID
                            && o.p.ProcessStatus == ProcessStatusEnum.NotProcessed
                            && GetEventsProcessTypes().Contains(o.p.Kind));

            // The inner join drops processes with no event on the same process data. Each pair is
            // merged through ReturnProcessWithEvent.
            return query.Select(o => o.p.ReturnProcessWithEvent(o.p, o.e)).ToList();
        }

        /// <summary>
        /// Retorna a lista dos processos de thread FormsReceive MDe que estão pendentes em um job.
        /// </summary>
        /// <param name="jobID">id do job para essa busca</param>
        /// <returns>retorna a lista de process do documento especificado pelo jobId, tipos formsReceive com status pendente</returns>
        public List<ProcessVO> GetPendingFormsReceiveProcessByJob(long jobID)
        {
            var query = CurrentSession
                .Query<ProcessVO>()
                .Where(o => o.Job.Id == jobID
                            && o.ProcessStatus == ProcessStatusEnum.NotProcessed
                            && o.Kind == ProcessorEnum.FormsReceive);

            return query.ToList();
        }

        /// <summary>
        /// Retorna a lista dos processos de thread EPECPrint que estão pendentes em um job.
        /// </summary>
        /// <param name="jobID">id do job para essa busca</param>
        /// <returns>retorna a lista de process do documento especificado pelo jobId, tipos EPECPrint com status pendente</returns>
        public List<ProcessVO> GetPendingEPECPrintProcessByJob(long jobID)
        {
            var query = CurrentSession
                .Query<ProcessVO>()
                .Where(o => o.Job.Id == jobID
                            && o.ProcessStatus == ProcessStatusEnum.NotProcessed
                            && o.Kind == ProcessorEnum.EPECPrint);

            return query.ToList();
        }

        /// <summary>
        /// Retorna a lista dos processos de thread ColdUpload ou XmlUpdate que estão pendentes em um job.
        /// </summary>
        /// <param name="jobID">id do job para essa busca</param>
        /// <returns>retorna a lista de process do documento especificado pelo jobId, tipos ColdUpload e XmlUpdate com status pendente</returns>
        public List<ProcessVO> GetPendingColdUpdateProcessByJob(long jobID)
        {
            var listProcess = new List<ProcessorEnum>() { ProcessorEnum.ColdUpload, ProcessorEnum.XmlSerieNumUpdate };
            var query = CurrentSession
                .Query<ProcessVO>()
                .Where(o => o.Job.Id == jobID
                            && o.ProcessStatus == ProcessStatusEnum.NotProcessed
                            && listProcess.Contains(o.Kind));

            return query.ToList();
        }

        /// <summary>
        /// Retorna a lista dos processos de thread ColdUploadRelated que estão pendentes em um job.
        /// </summary>
        /// <param name="jobID">id do job para essa busca</param>
        /// <returns>retorna a lista de process do documento especificado pelo jobId, tipos ColdUploadRelated com status pendente</returns>
        public List<ProcessVO> GetPendingColdUpdateRelatedProcessByJob(long jobID)
        {
            var query = CurrentSession
                .Query<ProcessVO>()
                .Where(o => o.Job.Id == jobID
                            && o.ProcessStatus == ProcessStatusEnum.NotProcessed
                            && o.Kind == ProcessorEnum.ColdUploadRelatedDocs);

            return query.ToList();
        }

        /// <summary>
        /// Retorna a lista dos processos de thread sem LogDocument que estão pendentes. Essa busca definirá que serão CTeExpress, PrintOEPage ou AdjustService e, o processo requisitado será para Executor informado nos parâmetros.
        /// </summary>
        /// <param name="executorId">id do Executor na busca desses processos</param>
        /// <returns>retorna a lista de process de acordo com os parâmetros informados</returns>
        public List<ProcessVO> GetPendingProcessWithoutLogDocumentByExecutor(long executorId)
        {
            var listProcess = new List<ProcessorEnum>() { ProcessorEnum.CTeExpress, ProcessorEnum.PrintOEPage, ProcessorEnum.AdjustService };

            List<ProcessVO> query;

            // This is the same read-uncommitted pattern: only SQL Server gets the dirty-read
            // isolation.
            if (CurrentSession.Connection is SqlConnection)
            {
                using (var transaction = CurrentSession.BeginTransaction(IsolationLevel.ReadUncommitted))
                {
                    var queryDb = CurrentSession
                    .Query<ProcessVO>()
                    .Where(o => o.Job.Executor.Id == executorId
                                && o.ProcessStatus == ProcessStatusEnum.NotProcessed
                                && listProcess.Contains(o.Kind));

                    query = queryDb.ToList();
                }
            }
            else
            {
                var queryDb = CurrentSession
                .Query<ProcessVO>()
                .Where(o => o.Job.Executor.Id == executorId
                            && o.ProcessStatus == ProcessStatusEnum.NotProcessed
                            && listProcess.Contains(o.Kind));

                query = queryDb.ToList();
            }

            return query;
        }

        /// <summary>
        /// Retorna a lista de processo pendentes para serem processados na fila de thread do parâmetro 
        /// </summary>
        /// <param name="lstJobs">Lista de Jobs que foram selecionadas para serem executadas na fila da thread</param>
        /// <param name="typeList">Lista de tipos de processos que podera ser processados</param>
        /// <returns>Retorna a lista de processo pendentes de acordo com a thread e os parâmetros informados</returns>
        public List<ProcessVO> GetPendingProcess(List<TorrelioJobVO> lstJobs, IList<ProcessorEnum> typeList)
        {
            List<ProcessVO> query;

            try
            {
                // At most 500 processes come back, oldest RegistryProcess first. Ties on
                // RegistryProcess are ordered by process Id only on SQL Server, and on Oracle
                // their order is unspecified.
                if (CurrentSession.Connection is SqlConnection)
                {
                    using (var transaction = CurrentSession.BeginTransaction(IsolationLevel.ReadUncommitted))
                    {
                        query = CurrentSession
                        .Query<ProcessVO>()
                        .Where(o => o.ProcessStatus == ProcessStatusEnum.NotProcessed
                                    && typeList.Contains(o.Kind)
                                    && o.Job != null
                                    && lstJobs.Contains(o.Job))
                        .OrderBy(o => o.RegistryProcess.Id)
                        .ThenBy(o => o.Id).Take(500).ToList();
                    }
                }
                else
                {
                    query = CurrentSession
                        .Query<ProcessVO>()
                        .Where(o => o.ProcessStatus == ProcessStatusEnum.NotProcessed
                                    && typeList.Contains(o.Kind)
                                    && o.Job != null
                                    && lstJobs.Contains(o.Job))
                        .OrderBy(o => o.RegistryProcess.Id)
                        .Take(500).ToList();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return query;
        }

        /// <summary>
        /// Busca em TBProcess o campo Kind - consulta limitada pelo id do parâmetro processID, fornecido na chamada
        /// </summary>
        /// <param name="processID">id do processo a ser buscado na TBProcess</param>
        /// <returns>retorna o Kind associado ao processo, se encontrado. Se não, retorna ProcessorEnum.None</returns> 
        public ProcessorEnum GetProcessType(long processID)
        {
            ProcessorEnum result;
            try
            {
                // The ordering and the separate Any/First calls cost two round trips. A missing id
                // yields ProcessorEnum.None rather than null.
                var query = CurrentSession
                    .Query<ProcessVO>()
                    .Where(o => o.Id == processID)
                    .OrderBy(o => o.Id)
                    .Select(o => o.Kind);

                if (query != null && query.Any())
                    result = query.First();
                else
                    result = ProcessorEnum.None;
            }
            catch (Exception e)
            {
                throw e;
            }

            return result;
        }

        /// <summary>
        /// Busca em TBProcess o processo requisitado. Busca pelo Id do documento (logdocid) e tipo do processo requisitado.
        /// </summary>
        /// <param name="logDocID">Id do documento fiscal (na tabela TBLogDocument)</param>
        /// <param name="processorEnum">Tipo do processo a ser requisitado</param>
        /// <returns>ProcessVO a ser buscado na TBProcess com as condições informadas </returns>
        public ProcessVO GetProcessByLogDocumentAndProcessorKind(long logDocID, ProcessorEnum processorEnum)
        {
            ProcessVO result;
            try
            {
                var query = CurrentSession
                    .Query<ProcessVO>()
                    .Where(o => o.LogDocument.Id == logDocID && o.Kind == processorEnum)
                    .OrderByDescending(o => o.Id);

                result = query.FirstOrDefault();
            }
            catch (Exception e)
            {
                throw e;
            }

            return result;
        }

        /// <summary>
        /// Busca em TBProcess o processo requisitado. Busca pelo Id do documento (logdocid) e tipo do processo requisitado.
        /// </summary>
        /// <param name="logDocID">Id do documento fiscal (na tabela TBLogDocument)</param>
        /// <param name="processorEnum">Tipo do processo a ser requisitado</param>
        /// <returns>ProcessVO a ser buscado na TBProcess com as condições informadas </returns>
        public ProcessVO GetProcessByLogDocumentAndProcessorKindHQL(long logDocID, ProcessorEnum processorEnum)
        {
            var query = CurrentSession.CreateQuery(@"select p from ProcessVO p
                                                     where p.LogDocIdNullable = :LogDocId
                                                     and p.Kind = :Kind")
                                      .SetParameter("LogDocId", logDocID)
                                      .SetParameter("Kind", processorEnum)
                                      .List<ProcessVO>();
            // No ordering is applied, so with several processes of the kind, which one is returned
            // is not fixed.
            return query.FirstOrDefault();
        }

        /// <summary>
        /// Busca a chave da NRegEPEC do último envio de EPEC do documento informado
        /// </summary>
        /// <param name="logDocID"></param>
        /// <returns></returns>
        public string GetNRegEPECHQL(long logDocID)
        {
            // The first EPECAuthorized status found is used, with no ordering. An empty string means the
            // document has no EPEC send.
            var process = CurrentSession.CreateQuery(@"select pd from ProcessDataVO pd, LogDocumentStatusVO lds, ProcessVO p
                                                       where lds.LogDocId = :LogDocId 
                                                             and lds.Kind = :Kind 
                                                             and lds.ProcessId = p.Id
                                                             and p.ProcessDataIdNullable = pd.Id")
                                        .SetParameter("LogDocId", logDocID)
                                        .SetParameter("Kind", LogDocumentStatusEnum.EPECAuthorized)
                                        .List<ProcessDataVO>();
            // RetXml of the matched process data is returned as stored.
            return process.Count > 0 ? process.FirstOrDefault().RetXml : string.Empty;
        }

        /// <summary>
        /// Verifica se há o processo informado pelo parâmetro, dado um documento e o status. Primeiro faz essa verificação, se houver, verifica se e encontra um processo do tipo informado. Caso contrário, retorna falso.
        /// </summary>
        /// <param name="logDocId">Id do documento fiscal (na tabela TBLogDocument)</param>
        /// <param name="processorType">Tipo do processo a ser verificado</param>
        /// <param name="status">Status que deve ser feito a busca</param>
        /// <returns>verdadeiro se algum documento pendente que corresponda aos parâmetros., falso se nenhum documento pendente não corresponda aos parâmetros</returns>
        public bool HasProcess(long logDocId, ProcessorEnum processorType, ProcessStatusEnum status)
        {
            bool result;

            try
            {
                var query = CurrentSession
                    .Query<ProcessVO>()
                    .Where(o => o.LogDocument.Id == logDocId && o.Kind == processorType && o.ProcessStatus == status)
                    .Select(o => o.Id);

                // Select(o => o.Id) keeps the existence check to ids. The null test never fails
                // for an IQueryable.
                result = query != null && query.Any();
            }
            catch (Exception e)
            {
                throw e;
            }

            return result;
        }

        /// <summary>
        /// Verifica se há um processo no logdocument requisitado que está pendente ou em processamento.
        /// </summary>
        /// <param name="logDocId">Id do documento fiscal (na tebela TBLogDocument)</param>
        /// <returns>verdadeiro se algum documento do id especificado esteja pendente ou em processamento, falso se não.</returns>
        public bool HasPendingProcessesForLogDocument(long logDocId)
        {
            bool result;

            try
            {
                var query = CurrentSession
                    .Query<ProcessVO>()
                    .Where(o => o.LogDocument.Id == logDocId && (o.ProcessStatus == ProcessStatusEnum.NotProcessed || o.ProcessStatus == ProcessStatusEnum.InProcessing))
                    .Select(o => o.Id);

                result = query != null && query.Any();
            }
            catch (Exception e)
            {
                throw e;
            }

            return result;
        }

        /// <summary>
        /// Retorna true caso já tenha existido uma nullify no LogDocument informado
        /// </summary>
        /// <param name="logDocId">Id do documento</param>
        /// <returns></returns>
        public bool HasNullifyProcess(long logDocId)
        {
            bool result;

            try
            {
                var query = CurrentSession
                    .Query<ProcessVO>()
                    .Where(o => o.LogDocument.Id == logDocId
                                && (o.Kind == ProcessorEnum.OeDesativa || o.Kind == ProcessorEnum.CteCancel))
                    .Select(o => o.Id);

                result = query != null && query.Any();
            }
            catch (Exception e)
            {
                throw e;
            }

            return result;

        }

        /// <summary>
        /// Reestabelece o status do processo que foi carregado pelo Executor informado quando o serviço de ServiceExecutorQueue iniciou
        /// </summary>
        /// <param name="executorId">Id do Executor</param>
        /// <param name="typeList">Tipo dos processos que serão necessários resetar o status</param>
        public void ResetProcess(long executorId, IList<ProcessorEnum> typeList, bool isEvt)
        {
            var isEvent = isEvt ? "EVENTEXECUTORID" : "THREADID";
            // The column that links jobs to the executor depends on isEvt. Only Running processes
            // of the given kinds go back to Pending, so work an executor left in flight is picked
            // up again on the next start.
            var query = $"UPDATE TBPROCESS WITH (ROWLOCK) SET PROCESSSTATUS = :ProcessStatusNew WHERE jobId in (SELECT ID FROM TBNDDJOB WHERE {isEvent} = :ThreadId) AND PROCESSSTATUS = :ProcessStatus AND  kind in (:typeList)";

            // ROWLOCK is a SQL Server table hint and is stripped for Oracle. The trailing space is
            // part of the pattern, so the SQL stays well formed.
            query = CurrentSession.Connection is SqlConnection ? query : query.Replace("WITH (ROWLOCK) ", string.Empty);

            CurrentSession
                .CreateSQLQuery(query)
                .SetParameter("ProcessStatusNew", (int)ProcessStatusEnum.NotProcessed)
                .SetParameter("ThreadId", executorId)
                .SetParameter("ProcessStatus", (int)ProcessStatusEnum.InProcessing)
                .SetParameterList("typeList", typeList)
                .ExecuteUpdate();
        }

        /// <summary>
        /// Atualiza o status do processo dado o id do processo e o novo status
        /// </summary>
        /// <param name="processId">Id do processo a ser atualizado</param>
        /// <param name="newStatus">Novo processo a ser status atualizado</param>
        public void SetProcessStatus(long processId, ProcessStatusEnum newStatus)
        {
            // The update runs straight in the database with no entity load. A ProcessVO already in
            // the session keeps its old status until it is reread. EndDate is stamped on every
            // status change, not only on completion.
            CurrentSession.CreateQuery("update ProcessVO set ProcessStatus = :ProcessStatus, EndDate = :EndDate where Id = :Id")
                .SetParameter("ProcessStatus", (int)newStatus)
                .SetParameter("EndDate", DateTime.Now)
                .SetParameter("Id", processId).ExecuteUpdate();
        }


        /// <summary>
        /// Salva dados do protocolo de pesquisa por chave em ProcessVO
        /// </summary>
        public void SetProcessDocSearchProtocol(long processId, string docSearchProtocol)
        {
            CurrentSession
                .CreateQuery("update ProcessVO set DocSearchProtocol = :DocSearchProtocol where Id = :Id")
                .SetParameter("DocSearchProtocol", docSearchProtocol)
                .SetParameter("Id", processId).ExecuteUpdate();
        }

        public List<ProcessVO> GetPendingProcessByKindHQL(long logDocId, params ProcessorEnum[] kinds)
        {
            try
            {
                var query = CurrentSession.CreateQuery(@"select p from ProcessVO p
                                                     where p.LogDocIdNullable = :LogDocId
                                                     and p.Kind in (:Kinds)
                                                     and p.ProcessStatus in (:Status)")
                                                     .SetParameter("LogDocId", logDocId)
                                                     .SetParameterList("Kinds", kinds)
                                                     .SetParameterList("Status", new[] { ProcessStatusEnum.NotProcessed, ProcessStatusEnum.InProcessing }).List<ProcessVO>().ToList();
                return query;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public List<long> GetPendingProcessForConnectionIdByKind(ProcessorEnum kind)
        {
            try
            {
                // This returns distinct connection ids of processes that are pending or running.
                var query = CurrentSession.CreateQuery(@"select distinct(p.Connection.Id) from ProcessVO p
                                                     where p.Kind = :Kind
                                                     and p.ProcessStatus in (:Status)")
                                                     .SetParameter("Kind", kind)
                                                     .SetParameterList("Status", new[] { ProcessStatusEnum.NotProcessed, ProcessStatusEnum.InProcessing }).List<long>().ToList();
                return query;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        #endregion

        #region [ Pending ]

        /// <summary>
        /// Retorna a lista de processos de thread EpecSyncPending que estão pendentes em um job.
        /// </summary>
        /// <param name="jobId">id do job para essa busca</param>
        /// <returns>retorna a lista de process do documento especificado pelo jobId, tipos CTe e EPEC com status de sincronização EPEC pendente</returns>
        public List<ProcessVO> GetEPECPendingSyncProcess(long jobId, int timeBetweenAttempts, int numberOfAttempts)
        {
            var processList = new List<ProcessVO>();

            #region C# Consulta

            try
            {
                // The limit is in minutes: the retry hours turned into minutes, plus 10 minutes of
                // slack per attempt. For example, 3 attempts every 2 hours gives 3*2*60 + 3*10 =
                // 390 minutes.
                int maxStatusTime = numberOfAttempts * timeBetweenAttempts * 60 + numberOfAttempts * 10;

                var processessList = CurrentSession
                    .Query<ProcessVO>()
                    .Join(CurrentSession.Query<LogDocumentStatusVO>(), pro => pro.LogDocument.Id,
                        lds => lds.Document.Id, (p, lds) => new { p, lds })
                    .Where(x => x.p.Job.Id == jobId
                                && (x.p.Kind == ProcessorEnum.CTe ||
                                    x.p.Kind == ProcessorEnum.Evento)
                                && x.p.ProcessStatus == ProcessStatusEnum.Waiting
                                && x.lds.Kind == LogDocumentStatusEnum.EPECPendingSync
                                && x.lds.StatusDate >= DateTime.Now.AddMinutes(-maxStatusTime))
                    .Select(x => x.p);

                var listOfProcess = processessList.ToList();

                //Popula cada processo da lista de maneira individual para preenchimento da variável de status
                foreach (var process in listOfProcess)
                {
                    var statusList = CurrentSession.Query<LogDocumentStatusVO>()
                        .Where(lds => lds.Process.Id == process.Id).ToList();

                    // "Latest" here means the last rejected row in the order the query returned
                    // them. No ORDER BY is applied.
                    var latestStatus = statusList.LastOrDefault(x => x.Kind == LogDocumentStatusEnum.Rejected);

                    // A process is taken only when its last rejection has CStat 641 and no more
                    // than numberOfAttempts rows of the process carry 641. That rejection must
                    // also be at least timeBetweenAttempts hours old. Note that the count uses
                    // every status row of the process, not only the rejections.
                    if (latestStatus != null && latestStatus.CStat == 641 &&
                        statusList.Count(x => x.CStat == 641) <= numberOfAttempts &&
                        latestStatus.StatusDate <= DateTime.Now.AddHours(-timeBetweenAttempts))
                    {
                        processList.Add(process);
                    }
                }
            }
            catch
            {
                return processList;
            }

            #endregion
        
            return processList;
        }

        #endregion

        #region [ Automatic Reprocess ]

        /// <summary>
        /// Retorna lista de processos que terão rejeições no documento corrigidas de forma automática pelo serviço AutomaticReprocessMainTask
        /// </summary>
        /// <param name="executorId">Id do executor do serviço</param>
        /// <returns>List ProcessVO com os processos a serem reprocessados automaticamente</returns>
        public List<ProcessVO> GetProcessRejectedForAutomaticReprocess(long executorId, int timeBetweenAttempts, int numberOfAttempts, string cStats)
        {
            var processList = new List<ProcessVO>();

            #region C# Consulta

            try
            {
                // The CASE gives each status row of the document a rank, and the subquery keeps
                // the Kind of the row with the lowest rank. The outer filter keeps a document only
                // when that chosen Kind equals 2. Any change to the ranks changes which documents
                // qualify.
                string complement = "case when LDS.KIND = 1 or LDS.KIND = 62 or LDS.KIND = 99 or LDS.KIND = 100 or LDS.KIND = 33 or LDS.KIND = 32 or LDS.KIND = 7 or LDS.KIND = 0 or LDS.KIND = 3 or LDS.KIND = 36 then 1\r\n" +
                    "                               when LDS.KIND = 39 and DOC.DOCUMENTSTATUS = 1 then 2\r\n" +
                    "                               when LDS.KIND <> 0 and LDS.KIND <> 1 and LDS.KIND <> 3 and LDS.KIND <> 7 and LDS.kind <> 38 and LDS.kind <> 40 and DOC.DOCUMENTSTATUS = 1 then 3\r\n" +
                    "                               when LDS.KIND = 96 or LDS.KIND = 31 or LDS.KIND = 37 or LDS.KIND = 89 or LDS.KIND = 88 then 4\r\n" +
                    "                               when LDS.KIND = 19 or LDS.KIND = 29 or LDS.KIND = 30 or LDS.KIND = 97 or LDS.KIND = 41 or LDS.KIND = 24 or LDS.KIND = 98 or LDS.kind = 68 then 101 \r\n" +
                    "                               when (LDS.KIND = 108 or LDS.KIND = 38) and DOC.DOCUMENTSTATUS = 0 then 5\r\n" +
                    "                               when LDS.KIND <> 0 and LDS.KIND <> 1 and LDS.KIND <> 3 and LDS.KIND <> 7 and LDS.KIND <> 39 and DOC.DOCUMENTSTATUS = 0 then 6\r\n" +
                    "                               when (LDS.KIND = 27 or LDS.KIND = 108) and DOC.DOCUMENTSTATUS = 1 then 7\r\n" +
                    "                               when LDS.KIND = 2 then 8\r\n" +
                    "                               else 100 end";

                // This is SQL Server syntax (TOP 1). The rank expression goes in ORDER BY, so ties
                // between rows with equal rank have no fixed order.
                var subQuery = $"SELECT TOP 1 KIND FROM TBLOGDOCUMENTSTATUS LDS WITH (NOLOCK) WHERE LDS.LOGDOCID = DOC.LOGDOCID ORDER BY ({complement})";

                // Oracle has no TOP, so First_Value over the same ordering picks the top-ranked
                // Kind instead. DISTINCT collapses the repeated window value to the single row the
                // comparison needs. The WITH (NOLOCK) left in this string is stripped further
                // down, because the subquery is concatenated into the main query before the
                // Replace runs.
                if (CurrentSession.Connection is OracleConnection)
                    subQuery = $"(SELECT DISTINCT First_Value(KIND) OVER (ORDER BY ({complement})) FROM TBLOGDOCUMENTSTATUS LDS WITH (NOLOCK) WHERE LDS.LOGDOCID = DOC.LOGDOCID)";

                string query = @"SELECT TEMP.PROCESSID, TEMP.LOGDOCID
                               FROM (
                                    SELECT PRO.PROCESSID, PRO.LOGDOCID FROM TBPROCESS PRO WITH (NOLOCK)
                                    JOIN TBLOGDOCUMENTSTATUS DS WITH (NOLOCK) ON DS.PROCESSID = PRO.PROCESSID
	                                JOIN TBPROCESSDATA TPD WITH (NOLOCK) ON PRO.PROCESSDATAID = TPD.PROCESSDATAID
                                    JOIN TBLOGDOCUMENT DOC WITH (NOLOCK) ON DOC.LOGDOCID = DS.LOGDOCID
                                    WHERE PRO.JOBID IN (SELECT ID FROM TBNDDJOB WHERE THREADID = :THREADID) AND (PRO.KIND = :CTEKIND) AND DS.KIND = :REJECTEDKIND AND DS.DATESTATUS >= :DATESEARCH AND (" + subQuery + @") = 2 ) TEMP";

                // Only SQL Server accepts table hints. The Replace removes every " WITH (NOLOCK)",
                // including those in the embedded subquery, and needs the leading space to match.
                if (!(CurrentSession.Connection is SqlConnection))
                {
                    query = query.Replace(" WITH (NOLOCK)", string.Empty);
                }

                var items = CurrentSession.CreateSQLQuery(query)
                    .SetParameter("THREADID", executorId)
                    .SetParameter("CTEKIND", (int)ProcessorEnum.CTe)
                    .SetParameter("REJECTEDKIND", (int)LogDocumentStatusEnum.Rejected)
                    .SetParameter("DATESEARCH", DateTime.Now.AddHours(-((numberOfAttempts + 1) * timeBetweenAttempts)));

                var result = items.List();

                var tempProcessList = new List<ProcessVO>();

                foreach (var item in result)
                {
                    // Each row of a multi-column SQL query comes back as object[], and PROCESSID
                    // is column 0. The join to the status table can return the same process more
                    // than once, so repeats are skipped.
                    var processId = Convert.ToInt64(((object[])item)[0]);
                    if (tempProcessList.All(x => x.Id != processId))
                    {
                        // This calls the private single-id overload. It returns null when the id
                        // no longer exists, and GroupBy on LogDocument below would then throw,
                        // which the catch turns into an early return.
                        var processDAOImpl = GetProcess(processId);

                        tempProcessList.Add(processDAOImpl);
                    }
                }

                var processGroup = tempProcessList.GroupBy(x => x.LogDocument.Id);

                foreach (var item in processGroup)
                {
                    // Only the highest process Id per document is examined. Older processes of the
                    // same document never qualify.
                    var process = item.OrderBy(x => x.Id).LastOrDefault();

                    var listLDS = CurrentSession.Query<LogDocumentStatusVO>().Where(lds => lds.Process.Id == process.Id && lds.Kind == LogDocumentStatusEnum.Rejected).ToList();

                    if (listLDS != null && listLDS.Count > 0)
                    {
                        // A document with any of these statuses is left out, whatever its
                        // rejection history.
                        bool existACBR = CurrentSession.Query<LogDocumentStatusVO>().Where(lds => lds.Document.Id == process.LogDocument.Id && (lds.Kind == LogDocumentStatusEnum.AutoReprocess || lds.Kind == LogDocumentStatusEnum.AutoCancReprocess || lds.Kind == LogDocumentStatusEnum.AutoReprocessOld)).Any();
                        bool existsNoACBR = CurrentSession.Query<LogDocumentStatusVO>().Where(lds => lds.Document.Id == process.LogDocument.Id && (lds.Kind == LogDocumentStatusEnum.Authorized || lds.Kind == LogDocumentStatusEnum.Cancelled || lds.Kind == LogDocumentStatusEnum.Forbidden)).Any();

                        if (!existACBR && !existsNoACBR)
                        {
                            var lastRejected = listLDS.OrderBy(x => x.Id).LastOrDefault();

                            var cStatList = cStats.Split(',');

                            // cStats is a comma-separated list compared as text, with no trimming.
                            // "641, 204" keeps " 204" with its space, so that code would never
                            // match.
                            if (cStatList.Contains(lastRejected.CStat.ToString()))
                            {
                                // Only rejections with the same CStat as the latest one count
                                // toward the limit, and the count includes the latest one. With
                                // numberOfAttempts = 3, a fourth identical rejection stops the
                                // retries.
                                var cstatCount = listLDS.Count(x => x.CStat == lastRejected.CStat);

                                if (lastRejected != null && cstatCount <= numberOfAttempts &&
                                    lastRejected.StatusDate <= DateTime.Now.AddHours(-timeBetweenAttempts))
                                {
                                    processList.Add(process);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                return processList;
            }

            #endregion
        
            return processList;
        }


        /// <summary>
        /// Retorna lista de processos de cancelamento que serão reenviados de forma automática pelo serviço AutomaticReprocessMainTask
        /// </summary>
        /// <param name="executorId">Id do executor do serviço</param>
        /// <returns>List ProcessVO com os processos a serem reprocessados automaticamente</returns>
        public List<ProcessVO> GetProcessCancelRejectedForAutomaticReprocess(long executorId, int timeBetweenAttempts, int numberOfAttempts, string cStats)
        {
            var processList = new List<ProcessVO>();

            #region C# Consulta

            try
            {
                //Query para buscar o ultimo processo que esteja rejeitado do tipo Desativação.
               var query = @"SELECT TEMP.PROCESSID
                                FROM (
    	                            SELECT PRO.LOGDOCID, MAX(PRO.PROCESSID) PROCESSID
	                                FROM TBPROCESS PRO WITH (NOLOCK) 
	                                INNER JOIN TBLOGDOCUMENTSTATUS DS WITH (NOLOCK) ON DS.PROCESSID = PRO.PROCESSID
	                                WHERE PRO.JOBID IN (SELECT ID FROM TBNDDJOB WHERE THREADID = :THREADID) AND PRO.KIND IN(:CTECANCELORINUTKIND,:CTECANCELEVENTKIND) AND DS.KIND = :REJECTEDKIND AND DS.DATESTATUS >= :DATESEARCH
	                                GROUP BY PRO.LOGDOCID
                                ) TEMP";

                // Table hints are SQL Server only. The leading space in the pattern is needed for
                // the match.
                if (!(CurrentSession.Connection is SqlConnection))
                {
                    query = query.Replace(" WITH (NOLOCK)", string.Empty);
                }

                var items = CurrentSession.CreateSQLQuery(query)
                    .SetParameter("THREADID", executorId)
                    .SetParameter("CTECANCELORINUTKIND", (int)ProcessorEnum.CteDesativa)
                    .SetParameter("CTECANCELEVENTKIND", (int)ProcessorEnum.EventoCancel)
                    .SetParameter("REJECTEDKIND", (int)LogDocumentStatusEnum.Rejected)
                    .SetParameter("DATESEARCH", DateTime.Now.AddHours(-((numberOfAttempts + 1) * timeBetweenAttempts)));

                var result = items.List();

                var tempProcessList = new List<ProcessVO>();

                foreach (var item in result)
                {
                    // A single-column SQL query returns scalar rows, not object[], so the value is
                    // converted directly.
                    var processId = Convert.ToInt64(item);
                    if (tempProcessList.All(x => x.Id != processId))
                    {
                        var processDAOImpl = GetProcess(processId);

                        tempProcessList.Add(processDAOImpl);
                    }
                }

                var processGroup = tempProcessList.GroupBy(x => x.LogDocument.Id);

                foreach (var item in processGroup)
                {
                    var process = item.OrderBy(x => x.Id).LastOrDefault();

                    // A document is excluded when any of its status rows has CStat 102 or 256, or
                    // has one of these status kinds.
                    bool existsNoACBR =
                        CurrentSession.Query<LogDocumentStatusVO>()
                            .Where(lds => lds.Document.Id == process.LogDocument.Id && 
                                         (lds.CStatNullable == 102 || 
                                          lds.CStatNullable == 256 || 
                                          lds.Kind == LogDocumentStatusEnum.AutoReprocess || 
                                          lds.Kind == LogDocumentStatusEnum.AutoCancReprocess || 
                                          lds.Kind == LogDocumentStatusEnum.AutoReprocessOld))
                            .Select(lds => lds.Document.Id)
                            .Any();

                    // A document is also excluded when it already has a sequence-1 cancel event of
                    // these types with CStat 135 or 136.
                    bool nsEquals1 =
                        CurrentSession.Query<EventVO>()
                            .Where(
                                evt =>
                                    evt.LogDocument.Id == process.LogDocument.Id && 
                                    evt.NSeq == 1 && 
                                    (evt.TpEvento == EventEnum.NFeCanc ||
                                     evt.TpEvento == EventEnum.CTeCanc ||
                                     evt.TpEvento == EventEnum.NFCeCanc) && 
                                    (evt.CStat == 135 || evt.CStat == 136)
                            ).Select(lds => lds.LogDocument.Id)
                            .Any();

                    if (!existsNoACBR && !nsEquals1)
                    {
                        var listLDS = CurrentSession.Query<LogDocumentStatusVO>().Where(lds => lds.Process.Id == process.Id && lds.Kind == LogDocumentStatusEnum.Rejected).ToList();

                        if (listLDS != null && listLDS.Count > 0)
                        {
                            var lastRejected = listLDS.OrderBy(x => x.Id).LastOrDefault();

                            // This is the same text comparison as in the rejection reprocess, so
                            // entries with spaces never match.
                            var cStatList = cStats.Split(',');

                            if (cStatList.Contains(lastRejected.CStat.ToString()))
                            {
                                var cstatCount = listLDS.Count(x => x.CStat == lastRejected.CStat);

                                // The count includes the latest rejection, and that rejection must
                                // be at least timeBetweenAttempts hours old.
                                if (lastRejected != null && cstatCount <= numberOfAttempts &&
                                    lastRejected.StatusDate <= DateTime.Now.AddHours(-timeBetweenAttempts))
                                {
                                    processList.Add(process);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                return processList;
            }

            #endregion

            return processList;
        }

        /// <summary>
        /// Atualiza o status dos processos aguardando integração dos documentos informados
        /// </summary>
        /// <param name="logDocIdList">Uma lista de LogDocIds</param>
        /// <param name="newProcessStatus">Novo status dos processos</param>
        public void UpdateAwaitingIntegration(List<long> logDocIdList, ProcessStatusEnum newProcessStatus)
        {
            // The loop runs the query and updates each process through UpdateById, writing only
            // ProcessStatus. An empty logDocIdList matches nothing.
            var processList = CurrentSession.Query<ProcessVO>().Where(p => p.ProcessStatus == ProcessStatusEnum.AwaitingAuthorizationOrForbidden && logDocIdList.Contains(p.LogDocument.Id));
            foreach (var item in processList)
            {                
                item.ProcessStatus = newProcessStatus;
                base.UpdateById(item, item.GetPropertyInfo(() => item.ProcessStatus));
            }
        }

        public ProcessVO GetLastReceptEventIntegationProcess(long logDocId, EventEnum eventType, int nSeq)
        {
            ProcessVO process;

            try
            {
                var query = CurrentSession
                    .Query<ProcessVO>()
                    .Join(CurrentSession.Query<EventVO>(), p => p.ProcessDataIdNullable, e => e.ProcessDataId,
                        (p, e) => new { p, e })
                    .Where(h => h.p.Kind == ProcessorEnum.EventReception && h.p.LogDocument.Id == logDocId && h.e.TpEvento == eventType && h.e.NSeq == nSeq && (h.e.CStat == 135 || h.e.CStat == 136))
                    .Select(h => h.p);

                process = query.FirstOrDefault();
            }
            catch (Exception e)
            {
                throw e;
            }

            return process;
        }

        /// <summary>
        /// Retorna lista de processos marcados para reprocessamento automático nos jobs de CTe do executor informado
        /// </summary>
        /// <param name="executorId">Id do executor do serviço</param>
        /// <returns>List ProcessVO com os processos a serem reprocessados automaticamente</returns>
        public List<ProcessVO> GetProcessRejectedForAutomaticReprocess(long executorId)
        {
            // Status rows of the two automatic-reprocess kinds are taken only when their date is
            // not in the future. DATESEARCH is the current time, so the row's date works as a
            // scheduled retry moment.
            string query = @"SELECT DS.PROCESSID 
                                  FROM TBLOGDOCUMENTSTATUS DS WITH (NOLOCK)
                                       INNER JOIN TBPROCESS PRO WITH (NOLOCK) ON DS.PROCESSID = PRO.PROCESSID
                                       INNER JOIN TBNDDJOB JOB WITH (NOLOCK) ON JOB.ID = PRO.JOBID
                                  WHERE PRO.JOBID IN (SELECT ID FROM TBNDDJOB WHERE THREADID = :THREADID) AND JOB.KIND = :CTEJOBKIND AND DS.KIND IN (:AUTOREPROCESSKIND, :AUTOCANCREPROCESSKIND) AND DS.DATESTATUS <= :DATESEARCH";

            // Table hints are removed for databases other than SQL Server.
            if (!(CurrentSession.Connection is SqlConnection))
            {
                query = query.Replace(" WITH (NOLOCK)", string.Empty);
            }

            var items = CurrentSession.CreateSQLQuery(query)
                .SetParameter("THREADID", executorId)
                .SetParameter("CTEJOBKIND", (int)TorrelioJobTypeEnum.CTe)
                .SetParameter("AUTOREPROCESSKIND", (int)LogDocumentStatusEnum.AutoReprocess)
                .SetParameter("AUTOCANCREPROCESSKIND", (int)LogDocumentStatusEnum.AutoCancReprocess)
                .SetParameter("DATESEARCH", DateTime.Now);

            var result = items.List();

            var processList = new List<ProcessVO>();

            foreach (var item in result)
            {
                var processId = Convert.ToInt64(item);
                // A process with several matching status rows is loaded only once. GetProcess
                // returns null for an id that no longer exists, and that null would be added to
                // the list.
                if (processList.All(x => x.Id != processId))
                {
                    var process = GetProcess(processId);

                    processList.Add(process);
                }
            }

            return processList;
        }

        #endregion

        #region[ Private Methods ]

        /// <summary>
        /// Retorna a lista dos tipos de processo tratados pela thread de eventos.
        /// </summary>
        /// <returns>retorna a lista de tipos de processo de eventos, cancelamentos e EPEC</returns>
        private IEnumerable<ProcessorEnum> GetEventsProcessTypes()
        {
            // These kinds are the ones the events thread handles. They are sent as an IN list in
            // GetPendingEventsProcessByJob.
            var result = new List<ProcessorEnum>()
            {
                ProcessorEnum.OriginalEvt,
                ProcessorEnum.EventoCancel,
                ProcessorEnum.EventoCancelInut,
                ProcessorEnum.Evento,
                ProcessorEnum.CancelamentoCancel,
                ProcessorEnum.CancelamentoRestituicao,
                ProcessorEnum.CancelamentoRestituicaoCancel
            };

            return result;
        }

        /// <summary>
        /// Retorna todos os processos referentes a lista no retorno desde que não seja tipos de fluxo de recuperação
        /// </summary>
        /// <returns>Retorna todos os processos referentes a lista no retorno desde que não seja tipos de fluxo de recuperação</returns>
        private IEnumerable<ProcessorEnum> GetNoRecoveryKinds()
        {
            // These kinds are excluded from recovery. Some appear twice (for example EventoCancel
            // and OriginalEvt), which does not change the IN result but adds parameters.
            var result = new List<ProcessorEnum>()
            {
                ProcessorEnum.Original,
                ProcessorEnum.MDeConfirmacao,
                ProcessorEnum.NFeReception,
                ProcessorEnum.FormsReceive,
                ProcessorEnum.EPECPrint,
                ProcessorEnum.ColdUpload,
                ProcessorEnum.XmlSerieNumUpdate,
                ProcessorEnum.FolderWatch,
                ProcessorEnum.BarCodeScanner,
                ProcessorEnum.fbBarCodeScanner,
                ProcessorEnum.BarCodeScannerFBack,
                ProcessorEnum.ColdUploadRelatedDocs,
                ProcessorEnum.ExportationforComexstat,
                ProcessorEnum.CTeExpress,
                ProcessorEnum.UploadOEAvulsaEmissao,
                ProcessorEnum.PrintOEPage,
                ProcessorEnum.ColdUploadFBack,
                ProcessorEnum.fbOriginalEvt,
                ProcessorEnum.M9MSInBox,
                ProcessorEnum.OEAvulsaEmissaoReceptFBack,
                ProcessorEnum.SendOE,
                ProcessorEnum.SendSAV,
                ProcessorEnum.SendMD,
                ProcessorEnum.SendNFe,
                ProcessorEnum.SendOELote,
                ProcessorEnum.SendSend,
                ProcessorEnum.SendMSG,
                ProcessorEnum.SendPGR,
                ProcessorEnum.SendNormal,
                ProcessorEnum.SendSAVLote,
                ProcessorEnum.SendMDLote,
                ProcessorEnum.SendOEAvulsa,
                ProcessorEnum.SendSAVAvulsa,
                ProcessorEnum.SendMDAvulsa,
                ProcessorEnum.fbReceptFileExtensionCheck,
                ProcessorEnum.SendExternalEvent,
                ProcessorEnum.SendExternalEventByOrg,
                ProcessorEnum.ExportationforComexstatPrint,
                ProcessorEnum.OutputSearch,
                ProcessorEnum.fbOeDesativa,
                ProcessorEnum.fbNullify,
                ProcessorEnum.MDe,
                ProcessorEnum.MDeReception,
                ProcessorEnum.MDeReceptionFback,
                ProcessorEnum.SynchronousReceptionPending,
                ProcessorEnum.SendEvent,
                ProcessorEnum.SendEventByOrg,
                ProcessorEnum.ColdUploadAux,
                ProcessorEnum.fbSynchronousReceptionPending,
                ProcessorEnum.SendProt,
                ProcessorEnum.QrCodeReceivedReview,
                ProcessorEnum.SendUpPublication,
                ProcessorEnum.SendWsPublication,
                ProcessorEnum.NfseReception,
                ProcessorEnum.fbNfseReception,
                ProcessorEnum.NfseReceptionCancel,
                ProcessorEnum.fbNfseReceptionCancel,
                ProcessorEnum.NfseReceptionFback,
                ProcessorEnum.AdjustQrCodeNfc,
                ProcessorEnum.DocSearchByKey,
                ProcessorEnum.fbDocSearchByKey,
                ProcessorEnum.HtmlTo,
                ProcessorEnum.fbHtmlTo,
                ProcessorEnum.AwaitingFreightSubstitutionDocReceived,
                ProcessorEnum.fbAwaitingFreightSubstitutionDocReceived,
                ProcessorEnum.SendToPrintFull,
                ProcessorEnum.SendToPrint,
                ProcessorEnum.SendToSignXMLRemission,
                ProcessorEnum.PrintRemission,
                ProcessorEnum.fbSendToPrint,
                ProcessorEnum.PrintRemissionFBack,
                ProcessorEnum.SendToSignXML,
                ProcessorEnum.fbSendToSignXML,
                ProcessorEnum.SignXMLFBack,
                ProcessorEnum.MDeManifest,
                ProcessorEnum.fbMDeManifest,
                ProcessorEnum.MDeManifestFBack,
                ProcessorEnum.NfseCancel,
                ProcessorEnum.fbNfseCancel,
                ProcessorEnum.NfseCancelFBack,
                ProcessorEnum.DocSearchByKeyFBack,
                ProcessorEnum.HtmlToFBack,
                ProcessorEnum.QrCodeReceivedReviewFBack,
                ProcessorEnum.SendUpPublicationFBack,
                ProcessorEnum.SendWsPublicationFBack,
                ProcessorEnum.fbSendUpPublication,
                ProcessorEnum.fbSendWsPublication,
                ProcessorEnum.ExternalEventReception,
                ProcessorEnum.fbExternalEventReception,
                ProcessorEnum.ExternalEventReceptionFBack,
                ProcessorEnum.SendExternalEventFBack,
                ProcessorEnum.fbSendExternalEvent,
                ProcessorEnum.EventReceptionFBack,
                ProcessorEnum.SendEventFBack,
                ProcessorEnum.fbSendEvent,
                ProcessorEnum.fbSendEventByOrg,
                ProcessorEnum.SendEventByOrgFBack,
                ProcessorEnum.SendProtFBack,
                ProcessorEnum.fbSendProt,
                ProcessorEnum.ColdUploadAuxFBack,
                ProcessorEnum.fbColdUploadAux,
                ProcessorEnum.fbEventReception,
                ProcessorEnum.fbReceiveNFeReception,
                ProcessorEnum.OutputSearchFBack,
                ProcessorEnum.EventReception,
                ProcessorEnum.fbOutputSearch,
                ProcessorEnum.fbEventoCancel,
                ProcessorEnum.fbEventoCancelInut,
                ProcessorEnum.CancelamentoCancel,
                ProcessorEnum.fbCancelamentoCancel,
                ProcessorEnum.fbEPECPrint,
                ProcessorEnum.EventoCancel,
                ProcessorEnum.OriginalEvt,
                ProcessorEnum.EventoCancelInut,
                ProcessorEnum.CancelamentoRestituicao,
                ProcessorEnum.CancelamentoRestituicaoCancel
            };
            return result;
        }

        #endregion
    }
}
