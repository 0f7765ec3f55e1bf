using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.DAO;

namespace JalvaTec.eForms.Services.Business.EntryExecutor
{
	/// <summary>
	/// Implementação dos serviços de regras de negócio de entrada de dados, 
	/// ou seja, como manipular entrada de dados no banco.
	/// Basicamente são funções de negócio, que agrupam as
	/// transações em banco de dados. Assim a transação pode acontecer na
	/// camada de negócio.
	/// </summary>
	public class EntryExecutorServiceImpl : IEntryExecutorService, IBusinessService
    {
		/// <summary>
		/// Buscar todos os Executores
		/// </summary>
		/// <returns></returns>
		public List<EntryExecutorVO> GetEntryExecutors()
        {
			// Reads pass the DAO only the connection, with no transaction. The using block
			// disposes the connection once the DAO result is returned.
			IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection(null))
            {
                IJobDAO jobDAO = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDAO.FindAllEntryExecutors();
            }
        }        

        /// <summary>
        /// Buscar os executores pelo Id da instância de captura.
        /// </summary>
        /// <param name="instanceId">Id da instância de captura</param>
        /// <returns></returns>
        public List<EntryExecutorVO> FindExecutorsByInstanceId(long instanceId)
        {
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection(null))
            {
                //Procura as instancias de captura em execução na base
                IJobDAO jobDAO = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDAO.FindExecutorsByInstanceId(instanceId);
            }
        }

        /// <summary>
        /// Busca todos os executores da base de dados
        /// </summary>
        /// <returns>Lista de executores</returns>
        public DataSet FindAllEntryExecutors()
        {
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection(null))
            {
                IJobDAO jobDAO = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDAO.GetEntryExecutors(InitField.iNumberOpt);
            }
        }        

        /// <summary>
		/// Busca o Executor pelo seu Id
		/// </summary>
		/// <param name="id">Id do Executor</param>
		/// <returns></returns>
        public EntryExecutorVO FindExecutorById(int id)
        {
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection(null))
            {
                IJobDAO jobDAO = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDAO.FindEntryExecutorById(id);
            }            
        }

        /// <summary>
        /// Busca todos os jobs de determinado executor.
        /// </summary>
        /// <param name="executorId">Id do executor</param>
        /// <returns></returns>
        public DataSet FindTORRELIOJobsFromExecutor(int executorId)
        {
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection(null))
            {
                IJobDAO jobDAO = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDAO.GetTorrelioEntryJob(InitField.iNumberOpt,executorId);
            }
        }

        /// <summary>
        /// Buscando lista de TorrelioEntryJob pelo Id de EntryExecutor
        /// </summary>
        /// <param name="executorId">Id de EntryExecutor</param>
        /// <returns>Retorna uma lista de TorrelioEntryJob</returns>
        public List<TorrelioJobVO> GetTorrelioEntryJobList(int executorId)
        {
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection(null))
            {
                IJobDAO jobDAO = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDAO.GetTorrelioEntryJobByEntryExecutorId(executorId);
            }
        }

        /// <summary>
        /// Buscando lista de TorrelioJoD de EntryJob pelo Id de EntryExecutor
        /// </summary>
        /// <param name="executorId">Id de EntryExecutor</param>
        /// <returns>Retorna uma lista de Id de TorrelioJob, que é a mesma de TorrelioEntryJob</returns>
        public List<long> GetTorrelioEntryJobIdList(int executorId)
        {
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection(null))
            {
                IJobDAO jobDAO = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDAO.GetTorrelioEntryJobIdByEntryExecutorId(executorId);
            }
        }

		/// <summary>
		/// Método para inserir um novo Executor
		/// </summary>
		/// <param name="executor">Objeto de Executor </param>
		public void InsertEntryExecutor(EntryExecutorVO executor)
        {
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection(null))
            {
                // The connection is opened and the transaction started before the DAO is fetched,
                // so the DAO is bound to both. The insert is persisted only when CommitTransaction
                // is reached.
                provider.OpenConnection(conn);
                IDbTransaction tran = provider.BeginTransaction(conn);

                IJobDAO jobDAO = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, tran);
                jobDAO.AddEntryExecutor(executor);

                provider.CommitTransaction(tran);
            }
        }

		/// <summary>
		/// Método para atualizar o Executor
		/// </summary>
		/// <param name="executor">Objeto de Executor</param>
		public void UpdateEntryExecutor(EntryExecutorVO executor)
		{
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection(null))
			{
				provider.OpenConnection(conn);
				IDbTransaction tran = provider.BeginTransaction(conn);

				IJobDAO jobDAO = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, tran);
				jobDAO.SetEntryExecutor(executor);

				provider.CommitTransaction(tran);
            }

            // Only executors tied to a capture instance (id above 0) live in the capture cache.
            // The cache is updated after the commit, so an exception during the write leaves the
            // cache untouched.
            if (executor.EntryInstanceId > 0)
            {
                //Atualiza o Executor na cache de captura
                executor.EntryInstance = null;
                var newexecutor = (EntryExecutorVO)executor.Clone();
                // The clone gets an empty job list, so each job's back-reference leads to an
                // executor holding no jobs rather than into the same list again.
                newexecutor.TorrelioJobs = new List<TorrelioJobVO>();
                executor.TorrelioJobs.ForEach(x => 
                {
                    // The kind is compared with the enum's hash code, which for an int-based enum
                    // equals its numeric value. Any job that is not MDF-e is cast to
                    // TorrelioEntryJobVO, and the cast throws InvalidCastException if it is not
                    // one. A null TorrelioJobs list throws NullReferenceException here.
                    if(x.kind == TorrelioJobType.MDFe.GetHashCode())
                    {
                        ((TorrelioEntryMDFeJobVO)x).EntryExecutor = newexecutor;
                    }
                    else
                    {
                        ((TorrelioEntryJobVO)x).EntryExecutor = newexecutor;
                    }
                    // The jobs are the caller's own objects, so this reference is cleared for the
                    // caller as well as for the cache.
                    x.ThreadTORRELIOJob = null;
                });

                // The original executor goes to the cache, with its jobs now pointing to the
                // job-less clone.
                EntryCacheUpdater.UpdateExecutor(executor); 
            }
		}

        /// <summary>
        /// Método de remoção do Executor de acordo com o ID
        /// </summary>
        /// <param name="executorId">ID do Executor</param>
        /// <param name="instanceId">Id da instância de captura</param>
        public void RemoveEntryExecutor(int executorId, long instanceId)
        {
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection(null))
            {
                provider.OpenConnection(conn);
                IDbTransaction tran = provider.BeginTransaction(conn);

                IJobDAO jobDAO = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, tran);
                jobDAO.RemoveEntryExecutor(executorId);

                provider.CommitTransaction(tran);
            }
            
            /* 
                Para executores fora do Cold não tem instancia de captura
                O id da instancia passado é 0, nesses casos o Executor e instancia 
                não estão salvos na cache
            */
            if (instanceId > 0 && executorId > 0)                
                EntryCacheUpdater.RemoveExecutor(executorId, instanceId);
        }

        /// <summary>
        /// Busca todos os executores de uma instancia de captura
        /// </summary>
        /// <param name="instanceId">Id da instancia de captura</param>
        /// <returns></returns>
        public List<EntryExecutorVO> FindEntryExecutorsByColdInstanceId(long instanceId)
        {
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection(null))
            {
                IJobDAO jobDAO = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
                return jobDAO.FindEntryExecutorsByColdInstanceId(instanceId);
            }
        }

        /// <summary>
        /// Validation only: it throws BusinessException at the first broken rule and returns
        /// nothing otherwise. InsertEntryExecutor and UpdateEntryExecutor do not call it, so
        /// callers must run it first.
        /// </summary>
        public void CheckEntryExecutor(EntryExecutorVO executor)
		{
			if(String.IsNullOrEmpty(executor.name))
			{
				throw new BusinessException("O nome do executor deve estar preenchido");
			}
			
            // The range is inclusive, so 1 and 15 pass while 0 and 16 are rejected.
            if(executor.jobPriority <= 0 || executor.jobPriority > 15)
			{
				throw new BusinessException("A prioridade deve ser um valor entre 1 e 15");
			}

            // The range 0 to 99 is inclusive. ExecutorConfigXml is used without a null check, so a
            // null config surfaces as NullReferenceException rather than BusinessException.
            if (executor.ExecutorConfigXml.DFeConsultInterval < 0 || executor.ExecutorConfigXml.DFeConsultInterval > 99)
                throw new BusinessException("O intervalo entre as chamadas do WS de DFe deve ser de 0 a 99 segundos");
        }
    }
}
