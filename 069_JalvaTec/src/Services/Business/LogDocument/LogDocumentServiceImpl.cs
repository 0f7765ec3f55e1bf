/*
 * Wraps the log-document DAO as a service layer. Most public methods create a connection from
 * DatabaseContext.Instance.Provider, open it, bind an ILogDocumentDAO to it (with a transaction
 * for writes and many reads), delegate one or a few DAO calls, commit, and let the using block
 * dispose the connection. Many reads choose isolation by connection type: Oracle gets the provider
 * default and other databases get ReadUncommitted, while a group of key lookups opens a
 * transaction only on Informix. The monitor queries fold per-status rows into one
 * LogDocumentMonitorVO per document through ProcessSelectedElement, enrich them in
 * CompleteLoadLogDocumentStatus, and narrow them with in-memory status filters. The
 * related-document search groups documents that share a parent and marks pending entries with
 * ProcessCheckPendency.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.Util;
using JalvaTec.eForms.Services.Business.EntryDestManifestation;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.DAO;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.VO.Job;
using ClosedXML.Excel;
using JalvaTec.eFormsMessages;

namespace JalvaTec.Services.Business.LogDocument
{
	/// <summary>
	/// Declares no fields and no constructor. All state lives in locals and in the connection each
	/// call opens, so no call ever sees another call's connection or transaction; the database is
	/// the only thing calls have in common.
	/// </summary>
	public class LogDocumentServiceImpl : ILogDocumentService, JalvaTec.Core.Service.IBusinessService
	{
		/// <summary>
		/// Upserts a log document and, unless insertSendPendencyStatus is false, records a status
		/// of the given kind and moves the document's last-interaction date. Everything happens in
		/// one transaction, so the record and its first status are committed together.
		/// </summary>
		public void InsertLogDocument(LogDocumentVO document, bool insertSendPendencyStatus = true, LogDocumentStatusEnum kind = LogDocumentStatusEnum.SendPendency)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				// One transaction covers the upsert, the status insert and the last-interaction
				// update. An exception in any of them leaves the method before the commit below.
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				// ChangeLogDocument uses the same DAO call; the only difference is that it never
				// writes a status.
				logDocumentDAO.InsertorUpdateLogDocument(document);

				if (insertSendPendencyStatus)
				{
					// The status row is built from fields of the document, so document.ProcessID
					// and document.DocumentId must already be set when this is called.
					var status = new LogDocumentStatusVO();
					// kind defaults to SendPendency, but a caller may pass any
					// LogDocumentStatusEnum. It has no effect when insertSendPendencyStatus is
					// false.
					status.Kind = kind;
					status.ProcessId = document.ProcessID;
					status.DocumentId = document.DocumentId;
					// The status is stamped with the document's own DocumentDate, not the clock.
					// The same value is written as the last interaction, so the two rows carry the
					// same moment.
					status.StatusDate = document.DocumentDate;
					logDocumentDAO.InsertLogMessageStatus(status);

					// Runs after the status insert, reusing the DocumentId and StatusDate the new
					// status row was given.
					logDocumentDAO.UpdateLastInteraction(status.DocumentId, status.StatusDate);
				}

				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}

		/// <summary>
		/// Returns the process ids linked to the given document ids, optionally narrowed by
		/// processor kinds. The result comes straight from the DAO while the read transaction is
		/// open.
		/// </summary>
		public long[] FindAllProcessByDocumentId(long[] documentIds, params ProcessorEnum[] processType)
		{
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                // Oracle connections get the provider's default isolation. Every other connection
                // type reads at ReadUncommitted, which lets the query see rows other transactions
                // have not yet committed. The same choice repeats in many read methods below.
                IDbTransaction trans = (conn is System.Data.OracleClient.OracleConnection) ? JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn) : JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
                return logDocumentDAO.FindAllProcessByDocumentId(documentIds, processType);
            }
        }

        /// <summary>
        /// No transaction is opened here: the DAO receives only the connection, so the lookup runs
        /// under that connection's default behaviour.
        /// </summary>
        public long FindLogDocIDByProcessId(long processId)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindLogDocIDByProcessId(processId);
			}
		}

        /// <summary>
        /// Looks up an extra document by the cut document-number fields and the job id. result
        /// starts empty but is replaced by whatever the DAO returns.
        /// </summary>
        public string FindExtraDocByDocumentNumberCutAndJobID(JalvaTec.eForms.Services.Util.DocNumberFields docNumberCut, long jobId)
        {
            string result = string.Empty;

            IProvider providerConnector = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = providerConnector.CreateConnection())
            {
                providerConnector.OpenConnection(conn);
                // Unlike most methods here, this branch tests the provider type rather than the
                // connection type. Oracle gets ReadCommitted named explicitly instead of the
                // provider default.
                var transaction = (providerConnector is JalvaTec.Services.Provider.ConnectorOracleProvider)
                                            ? providerConnector.BeginTransaction(conn, IsolationLevel.ReadCommitted)
                                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
                result = logDocumentDAO.FindExtraDocByDocumentNumberCutAndJobID(docNumberCut, jobId);

                // The transaction is committed only on Informix connections. Other connection
                // types return the result without an explicit commit.
                if (conn is IBM.Data.Informix.IfxConnection) providerConnector.CommitTransaction(transaction);
                return result;
            }
        }

        /// <summary>
        /// Returns every log-document id stored under the access key, on the bare connection
        /// without a transaction.
        /// </summary>
        public List<long> FindAllLogDocIdByDocumentKey(string accessKey)
        {
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
                return logDocumentDAO.FindAllLogDocIdByDocumentKey(accessKey);
            }
        }

        /// <summary>
        /// Entry-job counterpart of FindAllLogDocIdByDocumentKey. Like it, this runs without a
        /// transaction.
        /// </summary>
        public List<long> FindAllLogDocIdByDocumentKeyInEntryJobs(string documentKey)
        {
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
                return logDocumentDAO.FindAllLogDocIdByDocumentKeyInEntryJobs(documentKey);
            }
        }

    /// <summary>
    /// Stores the document through the same upsert as InsertLogDocument. It adds no status row and
    /// leaves the last-interaction date untouched.
    /// </summary>
    public void ChangeLogDocument(LogDocumentVO document)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.InsertorUpdateLogDocument(document);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}

		/// <summary>
		/// Wraps the single id in a new one-element list, so the batching overload below consumes
		/// that list rather than anything the caller owns.
		/// </summary>
		public void SetAllowDelete(long logDocId, bool allowDelete)
		{
			List<long> logDocList = new List<long>();
			logDocList.Add(logDocId);
			SetAllowDelete(logDocList, allowDelete);
		}

		/// <summary>
		/// Sets or clears the allow-delete flag in batches, all inside one transaction. An
		/// exception in any batch leaves before the single commit, so no batch gets committed.
		/// </summary>
		public void SetAllowDelete(List<long> logDocIds, bool allowDelete)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				// The loop consumes the caller's list: each pass removes the ids it handles, so
				// logDocIds is empty on return. A caller that still needs the ids must pass a
				// copy.
				while (logDocIds.Count > 0)
				{
					List<long> listOk = new List<long>();
					// Each batch holds at most 300 ids. For example, 650 ids run as 300, 300 and
					// 50. An empty list skips the loop and only commits.
					int take = ((logDocIds.Count > 300) ? 300 : logDocIds.Count);
					listOk = logDocIds.GetRange(0, take);
					// Removing the batch from the front is what ends the loop. GetRange already
					// returned a separate list, so the batch handed to the DAO is not affected by
					// this removal.
					logDocIds.RemoveRange(0, take);
					logDocumentDAO.SetAllowDelete(listOk, allowDelete);
				}
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}

		/// <summary>
		/// Sets the pending status of one document and commits it in its own transaction.
		/// </summary>
		public void SetDocumentStatus(long logDocId, LogDocumentPendingStatusEnum newStatus)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.SetDocumentStatus(logDocId, newStatus);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}

		/// <summary>
		/// Reads one log document by id inside a read transaction, which is committed before the
		/// method returns.
		/// </summary>
		public LogDocumentVO FindLogDocumentById(long documentId)
		{
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			// The new VO is only a placeholder. It is overwritten by the DAO result, so what the
			// caller gets for an unknown id is whatever the DAO returns, not this empty object.
			LogDocumentVO logDocumentVO = new LogDocumentVO();
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				logDocumentVO = logDocumentDAO.FindLogDocumentById(documentId);
				providerConnector.CommitTransaction(transaction);
			}
			return logDocumentVO;
		}

        /// <summary>
        /// Fetches a document's stored XML by job id and document key, using the same
        /// Oracle-or-other isolation split and explicit commit as FindLogDocumentById.
        /// </summary>
        public string FindDocumentXml(long jobId, string documentKey)
        {
            IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;

            string xmlDocument = string.Empty;

            using (IDbConnection conn = providerConnector.CreateConnection())
            {
                providerConnector.OpenConnection(conn);
                var transaction = (conn is System.Data.OracleClient.OracleConnection)
                    ? providerConnector.BeginTransaction(conn)
                    : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);

                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
                xmlDocument = logDocumentDAO.FindDocumentXml(jobId, documentKey);

                providerConnector.CommitTransaction(transaction);
            }
            return xmlDocument;
        }

		/// <summary>
		/// The local starts at null and takes the DAO's match for job id and document key
		/// unchanged, so a null from the DAO reaches the caller as null.
		/// </summary>
		public LogDocumentVO FindLogDocumentByDocumentNumber(long jobId, string documentKey)
		{
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			LogDocumentVO logDocumentVO = null;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
				                            ? providerConnector.BeginTransaction(conn)
				                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				logDocumentVO = logDocumentDAO.FindLogDocumentByDocumentNumber(jobId, documentKey);
				providerConnector.CommitTransaction(transaction);
			}
			return logDocumentVO;
		}

		/// <summary>
		/// Asks the DAO whether the document key has records under another job. It runs on the bare
		/// connection, without a transaction.
		/// </summary>
		public bool ContainsDocumentsProcessOtherJob(string documentKey)
		{
            IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			bool containAccepted = false;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn);
				containAccepted = logDocumentDAO.ContainsDocumentsProcessOtherJob(documentKey);
			}
			return containAccepted;
		}

		/// <summary>
		/// Forwards to the DAO's FindAllLogDocumentByDocumentNumber. useHidden defaults to true and
		/// is passed through unchanged.
		/// </summary>
		public List<LogDocumentVO> FindAllLogDocumentBySemanticKey(long jobId, string documentKey, bool useHidden = true)
		{
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			List<LogDocumentVO> logDocuments = null;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted); ;
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				logDocuments = logDocumentDAO.FindAllLogDocumentByDocumentNumber(jobId, documentKey, useHidden);
				providerConnector.CommitTransaction(transaction);
			}
			return logDocuments;
		}
		/// <summary>
		/// Two overloads share this name. This one takes the job id first plus the cut number
		/// fields; the next one takes the document key first and the job id second.
		/// </summary>
		public long FindLogDocumentIDByDocumentNumber(long jobId, JalvaTec.eForms.Services.Util.DocNumberFields docNumberCutParams)
		{
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			// -1 is only the starting value. It is replaced by the DAO result before anything is
			// returned.
			long docId = -1;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
								? providerConnector.BeginTransaction(conn)
								: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
                docId = logDocumentDAO.FindLogDocumentIDByDocumentNumber(jobId, docNumberCutParams);
                providerConnector.CommitTransaction(transaction);
			}
			return docId;
		}
		/// <summary>
		/// Key-based overload. Its parameter order (documentKey, jobId) is the reverse of the key
		/// lookups further down, which take (jobId, docKey).
		/// </summary>
		public long FindLogDocumentIDByDocumentNumber(string documentKey, long jobId)
		{
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			long docId = -1;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
								? providerConnector.BeginTransaction(conn)
								: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
                docId = logDocumentDAO.FindLogDocumentIDByDocumentNumber(documentKey, jobId);
                providerConnector.CommitTransaction(transaction);
			}
			return docId;
		}

		/// <summary>
		/// Lists every log-document id tied to one process, on the bare connection.
		/// </summary>
		public List<long> FindAllLogDocIDsByProcessId(long processId)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindAllLogDocIDsByProcessId(processId);
			}
		}

		/// <summary>
		/// Returns the DAO's full list of log documents with no filter, read without a transaction.
		/// </summary>
		public List<LogDocumentVO> FindAllLogDocument()
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindAllLogDocument();
			}
		}

		/// <summary>
		/// Finds one document by job and key. On Informix the read is wrapped in a committed
		/// ReadUncommitted transaction; every other database reads on the bare connection.
		/// </summary>
		public LogDocumentVO FindLogDocumentByKey(long jobId, string docKey)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				// The branch depends on the connection type, not on the provider. The four key
				// lookups that follow use the same split.
				if (conn is IBM.Data.Informix.IfxConnection)
				{
					IDbTransaction transaction = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
					ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
					LogDocumentVO vo = logDocumentDAO.FindLogDocumentByKey(jobId, docKey);
					JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(transaction);
					return vo;
				}
				else
				{
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindLogDocumentByKey(jobId, docKey);
				}
			}
		}

		/// <summary>
		/// Returns all documents that share the key, across jobs, with the same Informix-only
		/// transaction as FindLogDocumentByKey.
		/// </summary>
		public List<LogDocumentVO> FindLogDocumentsByKey(string docKey)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				if (conn is IBM.Data.Informix.IfxConnection)
				{
					IDbTransaction transaction = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
					ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
					List<LogDocumentVO> vo = logDocumentDAO.FindLogDocumentsByKey(docKey);
					JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(transaction);
					return vo;
				}
				else
				{
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindLogDocumentsByKey(docKey);
				}
			}
		}

		/// <summary>
		/// Entry-job variant of the single-key lookup, again opening a ReadUncommitted transaction
		/// only on Informix.
		/// </summary>
		public LogDocumentVO FindLogDocumentByKeyInEntryJobs(string docKey)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				if (conn is IBM.Data.Informix.IfxConnection)
				{
					IDbTransaction transaction = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
					ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
					LogDocumentVO vo = logDocumentDAO.FindLogDocumentByKeyInEntryJobs(docKey);
					JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(transaction);
					return vo;
				}
				else
				{
					ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
					return logDocumentDAO.FindLogDocumentByKeyInEntryJobs(docKey);
				}
			}
		}

		/// <summary>
		/// Entry-job list lookup. The Informix branch copies the DAO result into a new list, while
		/// other databases return the DAO's own list object.
		/// </summary>
		public List<LogDocumentVO> FindLogDocumentsByKeyInEntryJobs(string docKey)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				if (conn is IBM.Data.Informix.IfxConnection)
				{
					IDbTransaction transaction = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
					ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
					List<LogDocumentVO> vo = new List<LogDocumentVO>();
					// AddRange throws ArgumentNullException if the DAO returns null. On Informix a
					// null result therefore surfaces as an exception rather than as a null list.
					vo.AddRange(logDocumentDAO.FindLogDocumentsByKeyInEntryJobs(docKey));
					JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(transaction);
					return vo;
				}
				else
				{
					ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
					return logDocumentDAO.FindLogDocumentsByKeyInEntryJobs(docKey);
				}
			}
		}

		/// <summary>
		/// Overload restricted to the given job ids, with the same Informix-only transaction as the
		/// other key lookups.
		/// </summary>
		public List<LogDocumentVO> FindLogDocumentsByKey(List<long> jobIds, string docKey)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				if (conn is IBM.Data.Informix.IfxConnection)
				{
					IDbTransaction transaction = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
					ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
					List<LogDocumentVO> vo = logDocumentDAO.FindLogDocumentsByKey(jobIds, docKey);
					JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(transaction);
					return vo;
				}
				else
				{
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindLogDocumentsByKey(jobIds, docKey);
				}
			}
		}

		/// <summary>
		/// Always passes true for including hidden documents. Callers who need hidden documents
		/// excluded use the three-argument overload below.
		/// </summary>
		public long FindLogDocumentIDByKey(long jobId, string docKey)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				if (conn is IBM.Data.Informix.IfxConnection)
				{
					long docId = -1;

					IDbTransaction transaction = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
					ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
					docId = logDocumentDAO.FindLogDocumentIDByKey(jobId, docKey, true);
					JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(transaction);
					return docId;
				}
				else
				{
					ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindLogDocumentIDByKey(jobId, docKey, true);
			}
		}
		}

        /// <summary>
        /// Same as the overload above, except the caller chooses whether hidden documents are
        /// included.
        /// </summary>
        public long FindLogDocumentIDByKey(long jobId, string docKey, bool includeHiddenDocuments)
        {
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                if (conn is IBM.Data.Informix.IfxConnection)
                {
                    long docId = -1;

                    IDbTransaction transaction = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
                    ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
                    docId = logDocumentDAO.FindLogDocumentIDByKey(jobId, docKey, includeHiddenDocuments);
                    JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(transaction);
                    return docId;
                }
                else
                {
                    ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
                    return logDocumentDAO.FindLogDocumentIDByKey(jobId, docKey, includeHiddenDocuments);
                }
            }
        }

		/// <summary>
		/// Returns the instance id the DAO finds for the document key, on the bare connection.
		/// </summary>
		public long GetInstanceId(string documentKey)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.GetInstanceId(documentKey);
			}
		}

		/// <summary>
		/// Returns the DAO's long result for the job and document number, read on the bare
		/// connection without a transaction.
		/// </summary>
		public long FindLogDocumentByNumber(long jobId, string docNumber)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindLogDocumentByNumber(jobId, docNumber);
			}
		}

		/// <summary>
		/// Opens the connection with conn.Open() directly, not through the provider's
		/// OpenConnection used elsewhere. It then returns the DAO's DataSet for the CNPJ, series
		/// and number.
		/// </summary>
		public DataSet FindLogDocuments(string cnpj, int serie, int documentNumber)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				conn.Open();
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindLogDocuments(cnpj, serie, documentNumber);
			}
		}

		/// <summary>
		/// Same as FindLogDocuments with an extra integer kind passed to the DAO. This one is also
		/// opened with conn.Open().
		/// </summary>
		public DataSet FindLogDocumentsByKind(string cnpj, int serie, int documentNumber, int kind)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				conn.Open();
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindLogDocumentsByKind(cnpj, serie, documentNumber, kind);
			}
		}

		/// <summary>
		/// Loads all messages of one document. The initial empty list is replaced by the DAO
		/// result, so a null from the DAO is returned as null.
		/// </summary>
		public List<LogDocumentMessageVO> FindAllMessagesByDocumentId(long documentId)
		{
			List<LogDocumentMessageVO> messages = new List<LogDocumentMessageVO>();
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				messages = logDocumentDAO.FindAllMessagesByDocumentId(documentId);
				providerConnector.CommitTransaction(transaction);
			}
			return messages;
		}

        /// <summary>
        /// Return the cStat from the last event of the document
        /// </summary>
        public string CheckStatusOfLastCSTATEventByDocumentID(long documentId)
        {
            string lastCStatStatus = null;

            IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = providerConnector.CreateConnection())
            {
                providerConnector.OpenConnection(conn);
                var transaction = (conn is System.Data.OracleClient.OracleConnection)
                                            ? providerConnector.BeginTransaction(conn)
                                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
                // The local starts at null and takes the DAO value unchanged, so a null from the
                // DAO reaches the caller as null.
                lastCStatStatus = logDocumentDAO.CheckStatusOfLastCSTATEventByDocumentID(documentId);
                providerConnector.CommitTransaction(transaction);
            }
            return lastCStatStatus;
        }

        /// <summary>
        /// Loads every event status of a document inside the usual Oracle-or-other read
        /// transaction.
        /// </summary>
        public List<EventsVO> FindAllLogEventStatus(long documentID)
        {
            List<EventsVO> messages = new List<EventsVO>();
            IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = providerConnector.CreateConnection())
            {
                providerConnector.OpenConnection(conn);
                var transaction = (conn is System.Data.OracleClient.OracleConnection)
                                            ? providerConnector.BeginTransaction(conn)
                                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
                    ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
                    messages = logDocumentDAO.FindAllLogEventStatus(documentID);
                providerConnector.CommitTransaction(transaction);
            }
            // Unlike FindAllMessagesByDocumentId, a null DAO result is replaced with an empty
            // list, so callers can iterate without a null check.
            return messages ?? new List<EventsVO>();
            
        }

        /// <summary>
        /// Returns the DAO's last event sequence number for the document, read and committed inside
        /// the usual isolation split.
        /// </summary>
        public int GetLastNSeqEvent(long documentID)
        {
            int result;
            IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;

            using (IDbConnection conn = providerConnector.CreateConnection())
            {
                providerConnector.OpenConnection(conn);
                var transaction = (conn is System.Data.OracleClient.OracleConnection)
                                            ? providerConnector.BeginTransaction(conn)
                                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
                result = logDocumentDAO.GetLastNSeqEvent(documentID);
                providerConnector.CommitTransaction(transaction);
            }
            return result;
        }

        /// <summary>
        /// Return the TorrelioJobType that is binded to the LogDoc.
        /// </summary>
        public TorrelioJobType? FindJobTypeByDocumentId(long documentId)
        {
            TorrelioJobType jobType;

            IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = providerConnector.CreateConnection())
            {
                providerConnector.OpenConnection(conn);
                var transaction = (conn is System.Data.OracleClient.OracleConnection)
                                            ? providerConnector.BeginTransaction(conn)
                                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
                // .Value throws InvalidOperationException when the DAO returns null. The nullable
                // return type therefore never carries null from this method; a missing job type
                // surfaces as an exception.
                jobType = logDocumentDAO.FindJobTypeByDocumentId(documentId).Value;
                providerConnector.CommitTransaction(transaction);
            }
            return jobType;
        }

        /// <summary>
        /// Returns the document's status rows whose kind is in the params list. Calling it with no
        /// statuses passes an empty array to the DAO.
        /// </summary>
        public List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, params LogDocumentStatusEnum[] status)
		{
			List<LogDocumentStatusVO> messages;
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				messages = logDocumentDAO.FindAllLogDocumentStatusByKind(logDocId, status);
				providerConnector.CommitTransaction(transaction);
			}
			return messages;
		}

		/// <summary>
		/// Returns status rows limited both by processor kinds and by status kinds. Which row
		/// counts as the last one is decided inside the DAO.
		/// </summary>
		public List<LogDocumentStatusVO> FindLastLogDocumentStatusByKindAndProcessKind(long logDocId, ProcessorEnum[] processKinds, params LogDocumentStatusEnum[] statusList)
		{
			List<LogDocumentStatusVO> messages;
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				messages = logDocumentDAO.FindLastLogDocumentStatusByKindAndProcessKind(logDocId, processKinds, statusList);
				providerConnector.CommitTransaction(transaction);
			}
			return messages;
		}

		/// <summary>
		/// Single-status overload scoped to one process. The params overload below takes several
		/// kinds for the same document and process.
		/// </summary>
		public List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, long processId, LogDocumentStatusEnum status)
		{
			List<LogDocumentStatusVO> messages;
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
				                            ? providerConnector.BeginTransaction(conn)
				                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				messages = logDocumentDAO.FindAllLogDocumentStatusByKind(logDocId, processId, status);
				providerConnector.CommitTransaction(transaction);
			}
			return messages;
		}

		/// <summary>
		/// params form of the overload above: one document, one process, any number of status
		/// kinds, in one read transaction.
		/// </summary>
		public List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, long processId, params LogDocumentStatusEnum[] statusList)
		{
			List<LogDocumentStatusVO> messages;
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
				                            ? providerConnector.BeginTransaction(conn)
				                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				messages = logDocumentDAO.FindAllLogDocumentStatusByKind(logDocId, processId, statusList);
				providerConnector.CommitTransaction(transaction);
			}
			return messages;
		}

		/// <summary>
		/// Looks up the description text for a message code and factory type on one document.
		/// description starts empty but is replaced by the DAO value.
		/// </summary>
		public string FindMsgDescriptionByCode(long logDocId, int code, MessageFactoryType messageType)
		{
			string description = string.Empty;
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				description = logDocumentDAO.FindMsgDescriptionByCode(logDocId, code, messageType);
				providerConnector.CommitTransaction(transaction);
			}
			return description;
		}

		/// <summary>
		/// Returns only the status kinds of the document, without dates or process ids.
		/// </summary>
		public List<LogDocumentStatusEnum> FindAllLogDocumentStatusEnum(long logDocId)
		{
			List<LogDocumentStatusEnum> messages;
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
				                            ? providerConnector.BeginTransaction(conn)
				                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				messages = logDocumentDAO.FindAllLogDocumentStatusEnum(logDocId);
				providerConnector.CommitTransaction(transaction);
			}
			return messages;
		}

		/// <summary>
		/// Inserts one status row and moves the document's last-interaction date to that status's
		/// StatusDate, both in one transaction.
		/// </summary>
		public void InsertLogMessageStatus(LogDocumentStatusVO logStatus)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.InsertLogMessageStatus(logStatus);
				logDocumentDAO.UpdateLastInteraction(logStatus.DocumentId, logStatus.StatusDate);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}

		/// <summary>
		/// Removes a single status row by its own id, in its own transaction.
		/// </summary>
		public void RemoveLogMessageStatus(long logDocStatusId)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.RemoveLogMessageStatus(logDocStatusId);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}

		/// <summary>
		/// Removes the document's status rows of the given kind. How many rows match is decided by
		/// the DAO.
		/// </summary>
		public void RemoveLogMessageStatus(long logDocId, LogDocumentStatusEnum kind)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.RemoveLogMessageStatus(logDocId, kind);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}

		/// <summary>
		/// Writes a status row, a message row and the last-interaction update in one transaction.
		/// The last-interaction date comes from the status, not from the message's MessageDate.
		/// </summary>
		public void InsertLogMessageAndStatus(LogDocumentStatusVO logStatus, LogDocumentMessageVO logMessage)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.InsertLogMessageStatus(logStatus);
				logDocumentDAO.InsertLogMessage(logMessage);
				logDocumentDAO.UpdateLastInteraction(logStatus.DocumentId, logStatus.StatusDate);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}

		/// <summary>
		/// Builds the monitor list for a connection way and master item. The DAO returns one row
		/// per status; this method folds them into one LogDocumentMonitorVO per DocumentId and then
		/// ranks the result with CompareWayDocumentMonitorVO.
		/// </summary>
		public List<LogDocumentMonitorVO> FindAllLogDocumentStatus(WayConnectionVO wayConnection, long masterItemId)
		{
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				List<LogDocumentSelectedVO> selectedDocs = logDocumentDAO.FindAllLogDocumentStatus(wayConnection, masterItemId);
				// The read transaction is committed before any folding. The work below runs purely
				// in memory while the connection is still open.
				providerConnector.CommitTransaction(transaction);

				// Keyed by DocumentId, so each document gets exactly one VO no matter how many
				// status rows it has.
				IDictionary<long, LogDocumentMonitorVO> dictDocs = new Dictionary<long, LogDocumentMonitorVO>();

				foreach (LogDocumentSelectedVO selected in selectedDocs)
				{
					LogDocumentMonitorVO ldmvo;
					// Later rows for a document already seen only add status flags. Header fields
					// keep the values from that document's first row.
					if (dictDocs.TryGetValue(selected.DocumentId, out ldmvo))
					{
						ProcessSelectedElement(selected, ldmvo);
					}
					else
					{
						ldmvo = new LogDocumentMonitorVO();
						ldmvo.DocumentId = selected.DocumentId;
						ldmvo.JobId = selected.JobId;
						ldmvo.DocNumber = selected.DocNumber;
						ldmvo.DocKey = selected.DocKey;
						// ShowDate is taken from the first row seen for the document, so it
						// depends on the order in which the DAO returns rows.
						ldmvo.ShowDate = selected.StatusDate;
						// The series is the three characters starting at index 22 of the key,
						// after RemoveDocumentKeyPrefix. If the key is shorter than 25 characters
						// at that point, Substring throws ArgumentOutOfRangeException.
						ldmvo.DocSeries = selected.DocKey.RemoveDocumentKeyPrefix().Substring(22, 3);
						// Storing the VO before ProcessSelectedElement runs is harmless, because
						// the dictionary holds the same object that gets mutated.
						dictDocs[ldmvo.DocumentId] = ldmvo;
						ldmvo.SequenceNumber = selected.SequenceNumber;
						ldmvo.DocumentStatus = selected.DocumentStatus;
						ProcessSelectedElement(selected, ldmvo);
					}
					// The pendency flags are reassigned after each row only while none of
					// Authorized, Cancelled, Forbidden or Nullify is set. Once one of them is set,
					// later rows leave SendPendency and ReturnPendency as earlier rows left them.
					if (!ldmvo.Authorized && !ldmvo.Cancelled && !ldmvo.Forbidden && !ldmvo.Nullify)
					{
						// DocumentStatus 0 gives SendPendency true and ReturnPendency false, and 1
						// gives the reverse. Any other value clears both flags.
						ldmvo.SendPendency = ldmvo.DocumentStatus == 0;
						ldmvo.ReturnPendency = ldmvo.DocumentStatus == 1;
					}
				}
				// The dictionary values are copied into a new list so they can be sorted.
				// Dictionary promises no order, so the sort below alone defines the output order.
				var result = new List<LogDocumentMonitorVO>(dictDocs.Values);
				// List.Sort is not stable. Documents of equal rank, such as two authorized
				// unprinted ones, may come out in any relative order.
				result.Sort(CompareWayDocumentMonitorVO);
				return result;
			}
		}

		/// <summary>
		/// Returns the latest status kind of the document. The transaction is committed before the
		/// value leaves the using block.
		/// </summary>
		public LogDocumentStatusEnum FindLatestLogDocumentStatus(long documentId)
		{
			var providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (var conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				var logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				var latestDocumentStatus = logDocumentDAO.FindLatestLogDocumentStatusKind(documentId);
				providerConnector.CommitTransaction(transaction);
				return latestDocumentStatus;
			}
		}

		/// <summary>
		/// Builds the monitor VO for one document by folding its status rows. It then throws
		/// UnauthorizedAccessException when the document's job is not in allowedJobIds.
		/// </summary>
		public LogDocumentMonitorVO FindLogDocumentStatus(long documentId, IList<long> allowedJobIds)
		{
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				// Rows are requested for a single documentId and folded exactly as in the monitor
				// list above.
				List<LogDocumentSelectedVO> selectedDocs = logDocumentDAO.FindLogDocumentStatus(documentId);
				providerConnector.CommitTransaction(transaction);

				IDictionary<long, LogDocumentMonitorVO> dictDocs = new Dictionary<long, LogDocumentMonitorVO>();

				foreach (LogDocumentSelectedVO selected in selectedDocs)
				{
					LogDocumentMonitorVO ldmvo;
					if (dictDocs.TryGetValue(selected.DocumentId, out ldmvo))
					{
						ProcessSelectedElement(selected, ldmvo);
					}
					else
					{
						ldmvo = new LogDocumentMonitorVO();
						ldmvo.DocumentId = selected.DocumentId;
						ldmvo.JobId = selected.JobId;
						ldmvo.DocNumber = selected.DocNumber;
						ldmvo.DocKey = selected.DocKey;
						// Unlike the list version, this folding copies neither ShowDate nor
						// SequenceNumber into the VO.
						ldmvo.DocumentStatus = selected.DocumentStatus;
						ldmvo.DocSeries = selected.DocKey.RemoveDocumentKeyPrefix().Substring(22, 3);
						dictDocs[ldmvo.DocumentId] = ldmvo;
						ProcessSelectedElement(selected, ldmvo);
					}
					if (!ldmvo.Authorized && !ldmvo.Cancelled && !ldmvo.Forbidden && !ldmvo.Nullify)
					{
						ldmvo.SendPendency = ldmvo.DocumentStatus == 0;
						ldmvo.ReturnPendency = ldmvo.DocumentStatus == 1;
					}
				}
				var result = new List<LogDocumentMonitorVO>(dictDocs.Values);
				// If the DAO returns no rows, the list is empty and result[0] throws
				// ArgumentOutOfRangeException before the access check runs. The check uses the
				// JobId of the first entry.
				if (!allowedJobIds.Contains(result[0].JobId))
					throw new UnauthorizedAccessException("Acesso negado ao documento.");
				// Only the first dictionary entry is returned.
				return result[0] ;
			}
		}

		/// <summary>
		/// Returns the date of the given status on the document, read on the bare connection.
		/// </summary>
		public DateTime FindLogDocumentStatusDate(long logDocId, LogDocumentStatusEnum status)
		{
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindLogDocumentStatusDate(logDocId, status);
			}
		}

		/// <summary>
		/// Ranks documents for the monitor list: Rejected 0, Forbidden 1, Contingency 2, Authorized
		/// and not printed 3, Authorized and printed 4, and every other kind, Cancelled included,
		/// 99. Lower ranks sort first.
		/// </summary>
		private int CompareWayDocumentMonitorVO(LogDocumentMonitorVO obj, LogDocumentMonitorVO other)
		{
			int objInt = 99;
			int otherInt = 99;

			switch (obj.GetStatusKind())
			{
				case LogDocumentStatusEnum.Rejected:
					objInt = 0;
					break;
				case LogDocumentStatusEnum.Forbidden:
					objInt = 1;
					break;
				case LogDocumentStatusEnum.Contingency:
					objInt = 2;
					break;
				case LogDocumentStatusEnum.Authorized:
					// Printing splits authorized documents: one not yet printed (3) sorts ahead of
					// one already printed (4).
					objInt = (!obj.Printed) ? 3 : 4;
					break;
				// Cancelled is named here but keeps the default 99, the same rank as any kind the
				// switch does not list.
				case LogDocumentStatusEnum.Cancelled:
					break;
			}

			switch (other.GetStatusKind())
			{
				case LogDocumentStatusEnum.Rejected:
					otherInt = 0;
					break;
				case LogDocumentStatusEnum.Forbidden:
					otherInt = 1;
					break;
				case LogDocumentStatusEnum.Contingency:
					otherInt = 2;
					break;
				case LogDocumentStatusEnum.Authorized:
					otherInt = (!other.Printed) ? 3 : 4;
					break;
				case LogDocumentStatusEnum.Cancelled:
					break;
			}
			// For example, a Rejected document (0) compared with an authorized printed one (4)
			// gives a negative result, so the rejected one is placed first.
			return objInt.CompareTo(otherInt);
		}

		/// <summary>
		/// Counts monitor rows for the filter inside a read transaction and returns the DAO count
		/// directly.
		/// </summary>
		public long CountAllLogDocumentStatus(LogDocumentMonitorFilterVO filter)
		{
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				return logDocumentDAO.CountAllLogDocumentStatus(filter);
			}
		}

		/// <summary>
		/// Counts correction rows. A job list longer than 100 is split into chunks of 100, and the
		/// counts of the chunks are summed.
		/// </summary>
		public long CountAllLogDocumentStatusCorrections(LogDocumentMonitorFilterVO filter)
		{
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				long qtd = 0; 

				// Up to 100 jobs go into a single query. A null filter.Jobs throws
				// NullReferenceException here.
				if (filter.Jobs.Length > 100)
				{
					List<long> listJobs = new List<long>();
					listJobs.AddRange(filter.Jobs);
					// The same filter object is reused for every chunk, so filter.Jobs is
					// overwritten. After the loop it holds only the last chunk, not the caller's
					// original array.
					filter.Jobs = null;

					while (listJobs.Count > 0)
					{
						List<long> listOk = new List<long>();
						// For example, 250 jobs run as chunks of 100, 100 and 50, and their three
						// counts are added into qtd.
						int take = ((listJobs.Count > 100) ? 100 : listJobs.Count);
						listOk = listJobs.GetRange(0, take);
						listJobs.RemoveRange(0, take);
						filter.Jobs = listOk.ToArray();
						qtd += logDocumentDAO.CountAllLogDocumentStatusCorrections(filter);
					}
				}
				else
				{
					qtd = logDocumentDAO.CountAllLogDocumentStatusCorrections(filter);
				}
				return qtd;
			}
		}
		/// <summary>
		/// Monitor search. It normalizes the date range, loads matching documents, fills in their
		/// full status and event flags, then applies a status filter in memory when the filter asks
		/// for one.
		/// </summary>
		public List<LogDocumentMonitorVO> FindAllLogDocumentStatus(LogDocumentMonitorFilterVO filter)
		{
			// The filter object is changed in place, so the caller sees the normalized dates
			// afterwards.
			filter.BeginDate = filter.BeginDate.Date;
			// EndDate becomes 23:59:59 of its own day, so a range ending at 08:15 still covers
			// documents from later that same day.
			filter.EndDate = filter.EndDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				// The second DAO argument is false here; FindAllRelatedDocuments passes true to
				// the same call.
				List<LogDocumentMonitorVO> selectedDocs = logDocumentDAO.FindAllLogDocumentStatus(filter, false);
				providerConnector.CommitTransaction(transaction);

				// Adds the remaining status rows, the last event status and the event-derived
				// Cancelled and Annulment values before filtering, because the filters read those
				// flags.
				CompleteLoadLogDocumentStatus(selectedDocs);

				// In-memory filtering runs when CurrentStatus is set or the kind is one of the six
				// listed. For any other kind with CurrentStatus false, the DAO result is returned
				// unfiltered.
				if (filter.CurrentStatus ||
					filter.StatusKind.IsEqualsAny(LogDocumentStatusEnum.SendPendency, LogDocumentStatusEnum.NotPrinted, LogDocumentStatusEnum.Duplicated, LogDocumentStatusEnum.SchemaFail, LogDocumentStatusEnum.WithoutEvents, LogDocumentStatusEnum.WithoutDestinationEvents))
				{
					// Rejected999 is matched as plain Rejected. It can only reach this line when
					// CurrentStatus is true, since it is not in the list above.
					LogDocumentStatusEnum status =
						(filter.StatusKind == LogDocumentStatusEnum.Rejected999)
							? LogDocumentStatusEnum.Rejected
							: filter.StatusKind;
					// isCorrection keeps its default of false, so the correction-specific
					// exceptions in ApplyLastStatusFilter do not apply here.
					ApplyStatusFilter(selectedDocs, status, filter.CurrentStatus);
				}

				return selectedDocs;
			}
		}

		/// <summary>
		/// Correction search. It uses the same date normalization as the monitor search, then
		/// splits the job list into chunks of 100 and concatenates the results in chunk order.
		/// </summary>
		public List<LogDocumentMonitorVO> FindAllLogDocumentStatusCorrections(LogDocumentMonitorFilterVO filter)
		{
			filter.BeginDate = filter.BeginDate.Date;
			filter.EndDate = filter.EndDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				List<LogDocumentMonitorVO> selectedDocs = new List<LogDocumentMonitorVO>();

				// Same chunking as CountAllLogDocumentStatusCorrections. filter.Jobs is likewise
				// left holding only the last chunk afterwards.
				if (filter.Jobs.Length > 100)
				{
					List<long> listJobs = new List<long>();
					listJobs.AddRange(filter.Jobs);
					filter.Jobs = null;

					while (listJobs.Count > 0)
					{
						List<long> listOk = new List<long>();
						int take = ((listJobs.Count > 100) ? 100 : listJobs.Count);
						listOk = listJobs.GetRange(0, take);
						listJobs.RemoveRange(0, take);
						filter.Jobs = listOk.ToArray();
						// Results from each chunk are appended, so the output lists documents of
						// the first 100 jobs before those of the next.
						selectedDocs.AddRange(logDocumentDAO.FindAllLogDocumentCorrections(filter));
					}
				}
				else
				{
					// With 100 jobs or fewer, the DAO's own list is returned rather than a copy.
					selectedDocs = logDocumentDAO.FindAllLogDocumentCorrections(filter);
				}

				// The commit comes after every chunk query, so all of them run in the same read
				// transaction.
				providerConnector.CommitTransaction(transaction);
				return selectedDocs;
			}
		}

		/// <summary>
		/// Loads monitor VOs for explicit ids, keeping a per-document history of SchemaFail and
		/// Duplicated statuses, then enriches the whole set through CompleteLoadLogDocumentStatus.
		/// </summary>
		public List<LogDocumentMonitorVO> FindAllLogDocumentStatus(List<long> logDocIds)
		{
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				List<LogDocumentSelectedVO> selectedDocs = logDocumentDAO.FindAllLogDocumentStatus(logDocIds);
				providerConnector.CommitTransaction(transaction);

				IDictionary<long, LogDocumentMonitorVO> dictDocs = new Dictionary<long, LogDocumentMonitorVO>();

				foreach (LogDocumentSelectedVO selected in selectedDocs)
				{
					LogDocumentMonitorVO ldmvo;
					LogDocumentStatusEnum selectedKind = selected.Kind;
					if (dictDocs.TryGetValue(selected.DocumentId, out ldmvo))
					{
						ProcessSelectedElement(selected, ldmvo);

						// Only SchemaFail and Duplicated are recorded in LogDocumentHistory.
						// ApplyHistoryStatusFilter later reads that list.
						if (selectedKind == LogDocumentStatusEnum.SchemaFail || selectedKind == LogDocumentStatusEnum.Duplicated)
						{
							// The history list is created on first need, so a document that never
							// had either status keeps a null history.
							if (ldmvo.LogDocumentHistory == null)
								ldmvo.LogDocumentHistory = new List<LogDocumentStatusEnum>();
							((List<LogDocumentStatusEnum>)ldmvo.LogDocumentHistory).Add(selectedKind);
						}
					}
					else
					{
						ldmvo = new LogDocumentMonitorVO();
						ldmvo.DocumentId = selected.DocumentId;
						ldmvo.JobId = selected.JobId;
						ldmvo.DocNumber = selected.DocNumber;
						ldmvo.DocKey = selected.DocKey;
						ldmvo.DocumentStatus = selected.DocumentStatus;
						ldmvo.ShowDate = selected.StatusDate;
						ldmvo.DocSeries = selected.DocKey.RemoveDocumentKeyPrefix().Substring(22, 3);
						dictDocs[ldmvo.DocumentId] = ldmvo;
						ProcessSelectedElement(selected, ldmvo);

						if (selectedKind == LogDocumentStatusEnum.SchemaFail || selectedKind == LogDocumentStatusEnum.Duplicated)
						{
							ldmvo.LogDocumentHistory = new List<LogDocumentStatusEnum>();
							((List<LogDocumentStatusEnum>)ldmvo.LogDocumentHistory).Add(selectedKind);
						}
					}
					if (!ldmvo.Authorized && !ldmvo.Cancelled && !ldmvo.Forbidden && !ldmvo.Nullify)
					{
						ldmvo.SendPendency = ldmvo.DocumentStatus == 0;
						ldmvo.ReturnPendency = ldmvo.DocumentStatus == 1;
					}
				}
				var result = new List<LogDocumentMonitorVO>(dictDocs.Values);

				// CompleteLoadLogDocumentStatus runs ProcessSelectedElement on its own rows for
				// the same ids. It can add further SchemaFail or Duplicated entries to the history
				// lists built here.
				CompleteLoadLogDocumentStatus(result);
				return result;
			}
		}

		/// <summary>
		/// Keeps only documents never printed in any mode. It drops any document with one of the
		/// eight printed flags set, and also drops documents printed offline.
		/// </summary>
		private void ApplyNotPrintedFilter(List<LogDocumentMonitorVO> list)
		{
			// Walks backwards so RemoveAt never shifts an element that has not been visited yet.
			// The other list filters below walk the same way for the same reason.
			for (int i = list.Count - 1; i >= 0; i--)
			{
				LogDocumentMonitorVO vo = list[i];
				// For example, a document with only PrintedInSVC set is removed. A document with
				// no printed flag stays, unless PrintedInOffline is set.
				if (!(!vo.Printed && !vo.Reprinted && !vo.PrintedInFS && !vo.PrintedInFSDA && !vo.PrintedInDPEC && !vo.PrintedInSVC && !vo.PrintedInEPEC && !vo.PrintedInMDFeContingency) || vo.PrintedInOffline)
					list.RemoveAt(i);
			}
		}

		/// <summary>
		/// Drops every document with a ProcessedEvent status, leaving those that have no processed
		/// event.
		/// </summary>
		private void ApplyWithoutEventsFilter(List<LogDocumentMonitorVO> list)
		{
			for (int i = list.Count - 1; i >= 0; i--)
			{
				LogDocumentMonitorVO vo = list[i];
				if (vo.ProcessedEvent) list.RemoveAt(i);
			}
		}

		/// <summary>
		/// Keeps documents whose current status kind equals the selected one, with special handling
		/// for Duplicated and for correction mode.
		/// </summary>
		public void ApplyLastStatusFilter(List<LogDocumentMonitorVO> list, LogDocumentStatusEnum selectedStatus, bool isCorrection = false)
		{
			for (int i = list.Count - 1; i >= 0; i--)
			{
				LogDocumentMonitorVO vo = list[i];
				// For Duplicated, a document stays only if its current kind is Rejected and its
				// last raw status is Duplicated. ProcessSelectedElement sets Rejected together
				// with Duplicated, which makes such documents report Rejected.
				if (selectedStatus == LogDocumentStatusEnum.Duplicated)
				{
					if(vo.GetStatusKind() == LogDocumentStatusEnum.Rejected)
					{
						if(vo.GetLastStatus() != selectedStatus)
						{
							list.RemoveAt(i);
						}
					}
					else
					{
						// When Duplicated is selected, any document whose current kind is not
						// Rejected is dropped.
						list.RemoveAt(i);
					}
				}
				else
				{
					// In correction mode, documents currently in EPECPendingSync or SchemaFail
					// survive whatever kind was selected. Outside correction mode, only an exact
					// match survives.
					if (isCorrection && vo.GetStatusKind() != selectedStatus && vo.GetStatusKind() != LogDocumentStatusEnum.EPECPendingSync && vo.GetStatusKind() != LogDocumentStatusEnum.SchemaFail)
						list.RemoveAt(i);
					else if (vo.GetStatusKind() != selectedStatus && !isCorrection)
						list.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Keeps documents whose LogDocumentHistory contains the selected status. A null history
		/// means neither SchemaFail nor Duplicated was seen, and the document is removed.
		/// </summary>
		private void ApplyHistoryStatusFilter(List<LogDocumentMonitorVO> list, LogDocumentStatusEnum selectedStatus)
		{
			for (int i = list.Count - 1; i >= 0; i--)
			{
				LogDocumentMonitorVO vo = list[i];
				if(vo.LogDocumentHistory == null)
					list.RemoveAt(i);
				else
				{
					if (!vo.ContainsStatus(selectedStatus))
						list.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Keeps documents whose latest manifestation event maps, through EventsHelper, to the
		/// selected operation status. Documents with no manifestation history are dropped.
		/// </summary>
		private void ApplyLastManifestationStatusFilter(List<LogDocumentMonitorVO> list, LogDocumentStatusEnum selectedStatus)
		{
			for (int i = list.Count - 1; i >= 0; i--)
			{
				LogDocumentMonitorVO vo = list[i];
				// Last() takes the final entry of ManifestationHistory, so the outcome depends on
				// that list being in event order.
				if (vo.ManifestationHistory.IsEmpty() || EventsHelper.ChooseLogDocumentStatusEnumByTpEvento((EventEnum)vo.ManifestationHistory.Last().TpEvento) != selectedStatus)
					list.RemoveAt(i);
			}
		}

		/// <summary>
		/// Keeps only documents that have no manifestation history at all.
		/// </summary>
		private void ApplyWithoutManifestationStatusFilter(List<LogDocumentMonitorVO> list)
		{
			for (int i = list.Count - 1; i >= 0; i--)
			{
				LogDocumentMonitorVO vo = list[i];
				if (!vo.ManifestationHistory.IsEmpty())
					list.RemoveAt(i);
			}
		}

		/// <summary>
		/// Picks the in-memory filter for a status. The four operation kinds use manifestation
		/// history, three other kinds have dedicated filters, and the remaining kinds go to the
		/// last-status filter or the history filter.
		/// </summary>
		private void ApplyStatusFilter(List<LogDocumentMonitorVO> list, LogDocumentStatusEnum status, bool lastStatus, bool isCorrection = false)
		{
			switch (status)
			{
				case LogDocumentStatusEnum.OperationConfirm: 
				case LogDocumentStatusEnum.OperationKnowledge: 
				case LogDocumentStatusEnum.OperationNotConfirmed: 
				case LogDocumentStatusEnum.OperationUnknown:
					ApplyLastManifestationStatusFilter(list, status);
					break;
				case LogDocumentStatusEnum.NotPrinted:
					ApplyNotPrintedFilter(list);
					break;
				case LogDocumentStatusEnum.WithoutEvents:
					ApplyWithoutEventsFilter(list);
					break;
				case LogDocumentStatusEnum.WithoutDestinationEvents:
					ApplyWithoutManifestationStatusFilter(list);
					break;
				default:
					// All means no filtering, so the list comes back untouched.
					if (status != LogDocumentStatusEnum.All)
					{
						// With lastStatus set, every other kind is matched against the document's
						// current status.
						if (lastStatus)
						{
							ApplyLastStatusFilter(list, status, isCorrection);
						}
						else if (status.IsEqualsAny(LogDocumentStatusEnum.Duplicated))
						{
							// Without lastStatus, only Duplicated is filtered, and by history.
							// Every other kind leaves the list unchanged.
							ApplyHistoryStatusFilter(list, status);
						}
					}
					break;
			}
		}
		
		/// <summary>
		/// Fills status flags, the last event status and the event-derived Cancelled and Annulment
		/// values into VOs that already exist. It returns at once for a null or empty list.
		/// </summary>
		public void CompleteLoadLogDocumentStatus(List<LogDocumentMonitorVO> list)
		{
			if(list == null || list.Count == 0)
				return;
			
			// The dictionary maps ids back to the caller's VOs. If the list holds the same
			// DocumentId twice, the later VO wins in the dictionary while the id is still queried
			// twice.
			IDictionary<long, LogDocumentMonitorVO> dictDocs = new Dictionary<long, LogDocumentMonitorVO>(list.Count);
			List<long> logDocIds = new List<long>(list.Count);
			list.ForEach(vo => { dictDocs[vo.DocumentId] = vo; logDocIds.Add(vo.DocumentId); } );

			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
				                            ? providerConnector.BeginTransaction(conn)
				                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				// Fetches the status rows of all listed ids in one call; the VOs are only updated
				// in memory further down.
				List<LogDocumentSelectedVO> selectedDocs = logDocumentDAO.CompleteLoadLogDocumentStatus(logDocIds);
				// FillLastEventStatus works directly on the VO list, inside the same read
				// transaction.
				logDocumentDAO.FillLastEventStatus(list);
				providerConnector.CommitTransaction(transaction);

				// Returning here also skips the event pass below. When no status rows come back,
				// the VOs get no Cancelled or Annulment values from the event DAO.
				if (selectedDocs == null || selectedDocs.Count == 0)
					return;


				foreach (LogDocumentSelectedVO selected in selectedDocs)
				{
					LogDocumentMonitorVO ldmvo;
					LogDocumentStatusEnum selectedKind = selected.Kind;
					// Rows whose id is not in the dictionary are ignored.
					if (dictDocs.TryGetValue(selected.DocumentId, out ldmvo))
					{
						ProcessSelectedElement(selected, ldmvo);
						switch (selectedKind)
						{
							case LogDocumentStatusEnum.SchemaFail:
							case LogDocumentStatusEnum.Duplicated:
								if (ldmvo.LogDocumentHistory == null)
									ldmvo.LogDocumentHistory = new List<LogDocumentStatusEnum>();
								((List<LogDocumentStatusEnum>)ldmvo.LogDocumentHistory).Add(selectedKind);
								break;
						}
					}
				}
				// The local collections are cleared and dropped before the second pass; nothing
				// after this point uses them.
				dictDocs.Clear();
				dictDocs = null;
				logDocIds.Clear();
				logDocIds = null;

				// A second read transaction on the same connection serves the event lookups, after
				// the first one was committed. It uses the same Oracle-or-other isolation choice.
				transaction = (conn is System.Data.OracleClient.OracleConnection)
				                            ? providerConnector.BeginTransaction(conn)
				                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);

				// The event DAO is bound to the new transaction, not to the one committed above.
				JalvaTec.eForms.Services.DAO.IEventDAO eventDao = (JalvaTec.eForms.Services.DAO.IEventDAO)providerConnector.GetDAO(DAOConst.EventDAO, conn, transaction);

				list.ForEach(ldocVO =>
					{
						// Writes straight into the VO's Cancelled and Annulment fields through out
						// arguments, replacing whatever ProcessSelectedElement set from status
						// rows, so the event data wins. One query runs per VO.
						eventDao.FindEventVOStatusByLogDocID(ldocVO.DocumentId, out ldocVO.Cancelled, out ldocVO.Annulment);
					});

				providerConnector.CommitTransaction(transaction);

			}
		}

		/// <summary>
		/// Turns one status row into a flag on the monitor VO. Most kinds store a CStatStatus
		/// marked true with the row's cStat, the operation and ADe kinds store plain booleans, and
		/// kinds not listed leave the VO unchanged.
		/// </summary>
		private void ProcessSelectedElement(LogDocumentSelectedVO selected, LogDocumentMonitorVO ldmvo)
		{
			// Rows are applied in the order received, so a later row of the same kind replaces the
			// earlier CStatStatus and its cStat.
			switch (selected.Kind)
			{
				case LogDocumentStatusEnum.Voided:
					ldmvo.Voided = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.Replaced:
					ldmvo.Replaced = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.Annulment:
					ldmvo.Annulment = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.Substitute:
					ldmvo.Substitute = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.Authorized:
					ldmvo.Authorized = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.Cancelled:
					ldmvo.Cancelled = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.Colded:
					ldmvo.Colded = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.Forbidden:
					ldmvo.Forbidden = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.Printed:
					ldmvo.Printed = new CStatStatus(true, selected.CStat);
					break;
				// SpecificCStatForIntegration is treated as a rejection: both kinds set Rejected.
				case LogDocumentStatusEnum.Rejected:
				case LogDocumentStatusEnum.SpecificCStatForIntegration:
					ldmvo.Rejected = new CStatStatus(true, selected.CStat);
					break;
                case LogDocumentStatusEnum.SchemaFail:
                    ldmvo.FailedSchema = new CStatStatus(true, selected.CStat);
                    break;
                case LogDocumentStatusEnum.Reprinted:
					ldmvo.Reprinted = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.Nullify:
					ldmvo.Nullify = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.PrintedInFS:
					ldmvo.PrintedInFS = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.PrintedInFSDA:
					ldmvo.PrintedInFSDA = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.PrintedInOffline:
					ldmvo.PrintedInOffline = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.PrintedInDPEC:
					ldmvo.PrintedInDPEC = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.PrintedInEPEC:
					ldmvo.PrintedInEPEC = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.PrintedInMDFeContingency:
					ldmvo.PrintedInMDFeContingency = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.Processed:
					ldmvo.Processed = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.EntryDownloadNotAllowed:
					ldmvo.DownloadNotAllowed = new CStatStatus(true, selected.CStat);
					break;
                case LogDocumentStatusEnum.Failed:
                    ldmvo.Failed = new CStatStatus(true, selected.CStat);
                    break;
				// Duplicated also sets Rejected. This is what lets ApplyLastStatusFilter find
				// duplicated documents among the rejected ones.
				case LogDocumentStatusEnum.Duplicated:
					ldmvo.Rejected = new CStatStatus(true, selected.CStat);
					ldmvo.Duplicated = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.DPECAborted:
					ldmvo.DPECAborted = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.DPECAuthorized:
					ldmvo.DPECAuthorized = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.DPECRejected:
					ldmvo.DPECRejected = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.DPECCreated:
					ldmvo.DPECCreated = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.EPECAborted:
					ldmvo.EPECAborted = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.EPECAuthorized:
					ldmvo.EPECAuthorized = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.EPECPendingSync:
					ldmvo.EPECPendingSync = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.EPECRejected:
					ldmvo.EPECRejected = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.EPECCreated:
					ldmvo.EPECCreated = new CStatStatus(true, selected.CStat);
					break;
                case LogDocumentStatusEnum.ReturnAborted:
					ldmvo.ReturnAborted = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.SendAborted:
                    ldmvo.SendAborted = new CStatStatus(true, selected.CStat);
                    break;
                case LogDocumentStatusEnum.Blocked:
                    ldmvo.Blocked = new CStatStatus(true, selected.CStat);
                    break;

				case LogDocumentStatusEnum.ProcessedEvent:
					ldmvo.ProcessedEvent = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.CTeNormal:
					ldmvo.CTeEmissionTypeNormal = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.CTeFS:
					ldmvo.CTeEmissionTypeFS = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.CTeEPEC:
					ldmvo.CTeEmissionTypeEPEC = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.CancelAborted:
					ldmvo.CancelAborted = new CStatStatus(true, selected.CStat);
					break;
				//Configurações para a chama Normal e Contigencia da NFe.
				case LogDocumentStatusEnum.NFeNormal:
					ldmvo.NFeEmissionTypeNormal = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.NFeFS:
					ldmvo.NFeEmissionTypeFS = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.NFeSCAN:
					ldmvo.NFeEmissionTypeSCAN = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.NFeDPEC:
					ldmvo.NFeEmissionTypeDPEC = new CStatStatus(true, selected.CStat);
					break;
				case LogDocumentStatusEnum.NFeEPEC:
					ldmvo.NFeEmissionTypeEPEC = new CStatStatus(true, selected.CStat);
					break;
                case LogDocumentStatusEnum.NFeFSDA:
                    ldmvo.NFeEmissionTypeFSDA = new CStatStatus(true, selected.CStat);
                    break;
                case LogDocumentStatusEnum.PrintedInSVC:
                    ldmvo.PrintedInSVC = new CStatStatus(true, selected.CStat);
                    break;
				// The operation kinds are bare booleans with no cStat. ApplyStatusFilter handles
				// these kinds through manifestation history, not through these flags.
				case LogDocumentStatusEnum.OperationConfirm:
                    ldmvo.OperationConfirm = true;
                    break;
				case LogDocumentStatusEnum.OperationKnowledge:
                    ldmvo.OperationKnowledge = true;
                    break;
				case LogDocumentStatusEnum.OperationNotConfirmed:
                    ldmvo.OperationNotConfirmed = true;
                    break;
				case LogDocumentStatusEnum.OperationUnknown:
                    ldmvo.OperationUnknown = true;
                    break;
                case LogDocumentStatusEnum.SentToADe:
                    ldmvo.SentToADe = true;
                    break;
                case LogDocumentStatusEnum.SendPendencyADe:
                    ldmvo.SendPendencyADe = true;
                    break;
                case LogDocumentStatusEnum.ReturnPendencyADe:
                    ldmvo.ReturnPendencyADe = true;
                    break;
                // Rejection or return by ADe clears SentToADe, so the result depends on row order.
                // SentToADe followed by ReturnedByADe ends false; the reverse order ends true.
                case LogDocumentStatusEnum.RejectedByADe:
				case LogDocumentStatusEnum.ReturnedByADe:
                    ldmvo.SentToADe = false;
                    break;
                case LogDocumentStatusEnum.Closed:
                    ldmvo.Closed = true;
                    break;
                case LogDocumentStatusEnum.ClosedAborted:
                    ldmvo.ClosedAborted = true;
                    break;
                
                case LogDocumentStatusEnum.EventAuthorized:
                    ldmvo.EventAuthorized = true;
                    break;
				}
		}

		/// <summary>
		/// Inserts a message and moves the last-interaction date to the message's MessageDate, both
		/// in one transaction.
		/// </summary>
		public void InsertLogMessage(LogDocumentMessageVO message)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.InsertLogMessage(message);
				logDocumentDAO.UpdateLastInteraction(message.DocumentId, message.MessageDate);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}

        /// <summary>
        /// Builds a message row from the given values and hands it to the DAO's
        /// InsertLogMessageIfNotExists. The check and the insert share one transaction.
        /// </summary>
        public void InsertLogMessageIfNotExists(long logdocid, long processid, Messages message, StatusMessages status, MessageFactoryType kind = MessageFactoryType.Geral, MessageType type = MessageType.Geral)
        {
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);

                // MessageDate is DateTime.Now, local machine time. MessageCode and MessageId come
                // from GetHashCode of message and status, and MessageDesc from
                // message.GetDescription().
                LogDocumentMessageVO llmvoQueryBuilded = new LogDocumentMessageVO
                {
                    DocumentId = logdocid,
                    ProcessId = processid,
                    MessageDate = DateTime.Now,
                    MessageCode = message.GetHashCode(),
                    MessageId = status.GetHashCode(),
                    Kind = kind,
                    MessageDesc = message.GetDescription(),
                    MessageType = type
                };

                // Unlike InsertLogMessage, no last-interaction update is made here.
                logDocumentDAO.InsertLogMessageIfNotExists(llmvoQueryBuilded);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}

        /// <summary>
        /// Builds the same message row as InsertLogMessageIfNotExists and hands it to the DAO's
        /// InsertLogMessageIfNotEqualsLast in its own transaction. The last-interaction date is not
        /// touched.
        /// </summary>
        public void InsertLogMessageIfNotEqualsLast(long logdocid, long processid, Messages message, StatusMessages status, MessageFactoryType kind = MessageFactoryType.Geral, MessageType type = MessageType.Geral)
        {
                        using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
                        {
                                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                                IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);

                LogDocumentMessageVO llmvoQueryBuilded = new LogDocumentMessageVO
                {
                    DocumentId = logdocid,
                    ProcessId = processid,
                    MessageDate = DateTime.Now,
                    MessageCode = message.GetHashCode(),
                    MessageId = status.GetHashCode(),
                    Kind = kind,
                    MessageDesc = message.GetDescription(),
                    MessageType = type
                };

                logDocumentDAO.InsertLogMessageIfNotEqualsLast(llmvoQueryBuilded);
                                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
                        }
        }

        /// <summary>
        /// Builds a status row stamped with DateTime.Now and hands it to the DAO's
        /// InsertLogStatusIfNotEqualsLast in its own transaction. No cStat is set and the
        /// last-interaction date is not updated.
        /// </summary>
        public void InsertLogStatusIfNotEqualsLast(long logdocid, long processid, LogDocumentStatusEnum status)
        {
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);

                LogDocumentStatusVO logStatusValue = new LogDocumentStatusVO
                {
                    DocumentId = logdocid,
                    ProcessId = processid,
                    StatusDate = DateTime.Now,
                    Kind = status
                };

                logDocumentDAO.InsertLogStatusIfNotEqualsLast(logStatusValue);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}          
        }

        /// <summary>
        /// Deletes one message by its id and commits in its own transaction.
        /// </summary>
        public void RemoveLogMessage(long msgId)
        {
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
					logDocumentDAO.RemoveLogMessage(msgId);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}

        /// <summary>
        /// Stores a filter message with an integer kind and commits in its own transaction.
        /// </summary>
        public void InsertLogFilterMessage(LogFilterDocumentVO filter, int kind)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.InsertLogFilterMessage(filter, kind);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}

        /// <summary>
        /// Returns nothing, so the caller sees results only through what the DAO does with the
        /// filters list passed in. Reassigning startDate and endDate changes only the local copies;
        /// the caller's DateTime values stay as they were.
        /// </summary>
        public void FindAllLogFilter(List<LogFilterDocumentVO> filters, long[] jobs, DateTime startDate, DateTime endDate)
		{
			startDate = startDate.Date;
			endDate = endDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				logDocumentDAO.FindAllLogFilter(filters, jobs, startDate, endDate);
				providerConnector.CommitTransaction(transaction);
			}
		}

		/// <summary>
		/// Overload without a job list. It applies the same whole-day widening and the same read
		/// transaction.
		/// </summary>
		public void FindAllLogFilter(List<LogFilterDocumentJobVO> filters, DateTime startDate, DateTime endDate)
		{
			startDate = startDate.Date;
			endDate = endDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				logDocumentDAO.FindAllLogFilter(filters, startDate, endDate);
				providerConnector.CommitTransaction(transaction);
			}
		}

		/// <summary>
		/// Single-job overload. It bypasses the provider for opening and for transactions, and on
		/// failure it rolls back explicitly before rethrowing.
		/// </summary>
		public void FindAllLogFilter(List<LogFilterDocumentJobVO> filters, int jobId, DateTime startDate, DateTime endDate)
		{
			startDate = startDate.Date;
			endDate = endDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				conn.Open();
				// The transaction is begun on the connection itself. Oracle gets the default level
				// and other databases ReadUncommitted, matching the provider-based methods.
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? conn.BeginTransaction()
											: conn.BeginTransaction(IsolationLevel.ReadUncommitted);
				// Unlike the other read methods, a failure here triggers an explicit Rollback
				// before the exception leaves the method.
				try
				{
					ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
					logDocumentDAO.FindAllLogFilter(filters,jobId,startDate,endDate);
					transaction.Commit();
				}
				catch (Exception ex)
				{
					transaction.Rollback();
					throw ex;
				}
			}
		}

		/// <summary>
		/// The HasStatus overloads differ in what they match: a single kind, raw int codes, a kind
		/// within one process, or CNPJ plus number and series. All of them run on the bare
		/// connection.
		/// </summary>
		public bool HasStatus(long documentID, LogDocumentStatusEnum status)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.HasStatus(documentID, status);
			}
		}

		/// <summary>
		/// Takes raw int status codes instead of enum values and passes them to the DAO unchanged.
		/// </summary>
		public bool HasStatus(long documentID, params int[] statusList)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.HasStatus(documentID, statusList);
			}
		}

        public bool HasStatus(long documentID, long processID, LogDocumentStatusEnum status)
        {
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
                return logDocumentDAO.HasStatus(documentID, processID, status);
            }
        }

		/// <summary>
		/// Identifies the document by CNPJ, number and series instead of a log-document id.
		/// </summary>
		public bool HasStatus(string cnpj, int documentNumber, short serie, params int[] statusList)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.HasStatus(cnpj, documentNumber, serie, statusList);
			}
		}

		/// <summary>
		/// Returns the DAO's pending check for the document, on the bare connection.
		/// </summary>
		public bool IsPendingDocument(long logDocId)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.IsPendingDocument(logDocId);
			}
		}
        
        /// <summary>
        /// Passes the status, nSeq and event kind to the DAO's HasStatusWithSameNSeq, on the bare
        /// connection.
        /// </summary>
        public bool HasStatusWithSameNSec(long documentID, LogDocumentStatusEnum status,string nSeq, EventEnum eventKind)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.HasStatusWithSameNSeq(documentID, status, nSeq, eventKind);
			}
		}

		/// <summary>
		/// Busca por documentos de saída que possuam determinada key. Esse método não traz entrada fiscal.
		/// </summary>
		/// <param name="invoice">Invoice Key</param>
		/// <param name="documents">Documents</param>
		public void FindDocumentByKey(string invoice, List<LogDocumentProcessVO> documents)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				// The method returns nothing; results reach the caller only through the documents
				// list passed in.
				logDocumentDAO.FindDocumentByKey(invoice, documents);
			}
		}
	
		/// <summary>
		/// Busca por documentos de entrada que possuam determinada key. Esse método não traz a saída normal.
		/// </summary>
		/// <param name="invoice">Invoice Key</param>
		/// <param name="documents">Documents</param>
		public void FindEntryDocumentByKey(string invoice, List<LogDocumentProcessVO> documents)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				// Same list-filling contract as FindDocumentByKey, with the DAO's entry-document
				// query.
				logDocumentDAO.FindEntryDocumentByKey(invoice, documents);
			}
		}
	

		/// <summary>
		/// Returns the document keys whose allow-delete flag matches the argument.
		/// </summary>
		public List<string> FindDocumentKeysByAllowDelete(bool allowDelete)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindDocumentKeysByAllowDelete(allowDelete);
			}
		}

		/// <summary>
		/// Resolves the document key from job id, document number and series, on the bare
		/// connection.
		/// </summary>
		public string FindDocumentKeyForPrint(long jobId, long documentNumber, int documentSerie)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindDocumentKeyForPrint(jobId, documentNumber, documentSerie);
			}
		}

		/// <summary>
		/// Returns the remoting port the DAO finds for the document.
		/// </summary>
		public int FindRemotingPortByLogDocId(long logDocId)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindRemotingPortByLogDocId(logDocId);
			}
		}

		/// <summary>
		/// Lists the other documents that share the given document's parent, each as a
		/// LogDocumentVO with only DocumentKey and DocumentId filled in.
		/// </summary>
		public List<LogDocumentVO> FindDocumentsRelated(LogDocumentMonitorVO logDocument)
		{
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			List<LogDocumentVO> docsRelated = new List<LogDocumentVO>();

			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn);
				// Every DAO call here uses the bare connection, without a transaction.
				long parentID = logDocumentDAO.GetParentId(logDocument.DocumentId);
				var dataSet = logDocumentDAO.FindDocumentKeysByParentRelatedId(parentID);

				// When there is no data, the method returns null rather than an empty list. A
				// parent whose only child is this document yields an empty list instead.
				if ((dataSet == null) || (dataSet.Tables[0].Rows.Count == 0))
					return null;

				foreach (DataRow rowResult in dataSet.Tables[0].Rows)
				{
					// LOGDOCID is read by column name and converted with Convert.ToInt64, which
					// throws InvalidCastException on DBNull.
					long logDocId = Convert.ToInt64(rowResult["LOGDOCID"]);
					// The document itself is skipped, so only its siblings are returned.
					if (logDocId != logDocument.DocumentId)
					{
						// The full key is rebuilt from the row by
						// HelperXml.GetCompleteDocumentKey.
						string docKey = JalvaTec.Services.Util.HelperXml.GetCompleteDocumentKey(rowResult);
						LogDocumentVO vo = new LogDocumentVO();
						vo.DocumentKey = docKey;
						vo.DocumentId = logDocId;
						docsRelated.Add(vo);
					}
				}
			}
			return docsRelated;
		}


		/// <summary>
		/// Related-document search. It loads documents matching the filter, pulls in parents that
		/// fall outside that result, then builds one group of related documents per parent id and
		/// marks pending entries in each group.
		/// </summary>
		public List<LogDocumentMonitorVO> FindAllRelatedDocuments(LogDocumentMonitorFilterVO filter)
		{
			filter.BeginDate = filter.BeginDate.Date;
			// BeginDate is truncated to midnight and EndDate is stretched to 23:59:59, as in the
			// other monitor queries in this class.
			filter.EndDate = filter.EndDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			List<LogDocumentMonitorVO> listaDocsRelacionados;
			List<LogDocumentMonitorVO> docsProcessedsBuilded = new List<LogDocumentMonitorVO>();
			List<LogDocumentMonitorVO> docsProcessedsToFind;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted); 
				try
				{
					ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
					listaDocsRelacionados = new List<LogDocumentMonitorVO>();
					List<long> listaMe = new List<long>();
					// The second argument is true here, and false in
					// FindAllLogDocumentStatus(filter).
					docsProcessedsToFind = logDocumentDAO.FindAllLogDocumentStatus(filter, true);
					// docsProcessedsBuilded starts as a copy of the search result, so parents can
					// be appended without changing the list being enumerated.
					docsProcessedsToFind.ForEach(x => docsProcessedsBuilded.Add(x));
					// Only documents with a positive ParentId can have a parent to pull in.
					foreach (LogDocumentMonitorVO ldmvo in docsProcessedsToFind.Where(x=>x.ParentId > 0))
					{	long parentLogDocID = logDocumentDAO.GetRelatedParentLogDocId(ldmvo.ParentId);

						// A parent already in the search result is not fetched again.
						// FindLogDocumentStatus opens its own connection and throws
						// UnauthorizedAccessException if the parent's job is not in filter.Jobs;
						// the catch below turns that into the generic search error.
						if (docsProcessedsToFind.All(x => x.DocumentId != parentLogDocID))
							docsProcessedsBuilded.Add(FindLogDocumentStatus(parentLogDocID, filter.Jobs));
					}
					// Documents are handled in ascending DocumentId order, so within each parent
					// id the document with the lowest id is the one that carries the group.
					foreach (LogDocumentMonitorVO ldmvo in docsProcessedsBuilded.OrderBy(x => x.DocumentId))
					{
						long parentId = logDocumentDAO.GetParentId(ldmvo.DocumentId);
						long parentLogDocID = logDocumentDAO.GetRelatedParentLogDocId(parentId);
						// listaMe remembers the parent ids already grouped, so each group appears
						// once. Documents whose parentId is 0 or less never enter the result.
						if (parentId > 0 && !listaMe.Contains(parentId))
						{
							listaMe.Add(parentId);

							IDictionary<long, LogDocumentMonitorVO> dictDocs = new Dictionary<long, LogDocumentMonitorVO>();
							// When the parent has its own log-document id, the group is anchored
							// on it; otherwise the current document's id is passed instead.
							var selectedDocs = logDocumentDAO.FindRelatedDocuments(parentId, (parentLogDocID > 0) ? parentLogDocID : ldmvo.DocumentId);
							// Rows are folded into monitor VOs as in the monitor list, with Hidden
							// also copied, which ProcessCheckPendency needs.
							ProcessSelectedDocuments(selectedDocs, dictDocs);
							ldmvo.RelatedDocumentList = new List<LogDocumentMonitorVO>(dictDocs.Values);
							// Sorted ascending by DocumentId, which ProcessCheckPendency depends
							// on, because positions 0, 1 and 2 get different pendency rules.
							ldmvo.RelatedDocumentList.Sort((vo1, vo2) => vo1.DocumentId.CompareTo(vo2.DocumentId));
							listaDocsRelacionados.Add(ldmvo);
						}
					}
					docsProcessedsToFind = null;
					docsProcessedsBuilded = null;

					// Marks pendency inside each group's RelatedDocumentList. An empty group makes
					// RelatedDocumentList[0] throw, which the catch below reports as the generic
					// error.
					ProcessCheckPendency(listaDocsRelacionados);


					providerConnector.CommitTransaction(transaction);
				}
				catch (Exception)
				{
					// Any exception, access denials and data errors alike, is replaced by a plain
					// Exception with a fixed message. The original is not kept as the inner
					// exception.
					throw new Exception("Erro ao carregar a pesquisa.");
				}
			}
			return listaDocsRelacionados;
		}

		/// <summary>
		/// Returns the DAO's answer on whether the document has a related document, on the bare
		/// connection.
		/// </summary>
		public bool HasRelatedDocument(long logDocId)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.HasRelatedDocument(logDocId);
			}
		}

		/// <summary>
		/// The relation lookups from here to GetRelatedLogDocIdForSubstitutionIntegration each open
		/// their own bare connection and return a single id from the DAO.
		/// </summary>
		public long FindRelatedLogDocId(long logDocId)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindRelatedLogDocId(logDocId);
			}
		}

		public long GetRelatedDocumentId(long logDocId)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.GetRelatedDocumentId(logDocId);
			}
		}

		/// <summary>
		/// FindAllRelatedDocuments follows the same two steps on its own connection: GetParentId,
		/// then GetRelatedParentLogDocId.
		/// </summary>
		public long GetParentId(long logDocId)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.GetParentId(logDocId);
			}
		}

		public long GetParentLogDocId(long logDocId)
		{
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
                return logDocumentDAO.GetParentLogDocId(logDocId);
            }
        }

		/// <summary>
		/// Passes the emission type string tpEmis through to the DAO unchanged.
		/// </summary>
		public long GetRelatedLogDocIdForSubstitutionIntegration(long logDocId, string tpEmis)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.GetRelatedLogDocIdForSubstitutionIntegration(logDocId, tpEmis);
			}
		}

		/// <summary>
		/// Folds rows into dictDocs like the monitor list does, but also copies Hidden from each
		/// document's first row; ProcessCheckPendency reads that flag.
		/// </summary>
		private void ProcessSelectedDocuments(List<LogDocumentSelectedVO> docs, IDictionary<long, LogDocumentMonitorVO> dictDocs)
		{
			foreach (LogDocumentSelectedVO selected in docs)
			{
				LogDocumentMonitorVO ldmvo;
				if (dictDocs.TryGetValue(selected.DocumentId, out ldmvo))
				{
					ProcessSelectedElement(selected, ldmvo);
				}
				else
				{
					ldmvo = new LogDocumentMonitorVO();
					ldmvo.DocumentId = selected.DocumentId;
					ldmvo.JobId = selected.JobId;
					ldmvo.DocNumber = selected.DocNumber;
					ldmvo.DocKey = selected.DocKey;
					ldmvo.DocumentStatus = selected.DocumentStatus;
					ldmvo.DocSeries = selected.DocKey.RemoveDocumentKeyPrefix().Substring(22, 3);
					dictDocs[ldmvo.DocumentId] = ldmvo;
					ldmvo.Hidden = selected.Hidden;
					ProcessSelectedElement(selected, ldmvo);
				}
				// Same pendency rule as the monitor folding: status 0 means send pending, 1 means
				// return pending, unless the document is already authorized, cancelled, forbidden
				// or nullified.
				if (!ldmvo.Authorized && !ldmvo.Cancelled && !ldmvo.Forbidden && !ldmvo.Nullify)
				{
					ldmvo.SendPendency = ldmvo.DocumentStatus == 0;
					ldmvo.ReturnPendency = ldmvo.DocumentStatus == 1;
				}
			}
		}

		/// <summary>
		/// Processo responsável por ler os dados do ldmvo e processar as informações de pendência, definindo qual fica com uma primeira interação
		/// </summary>
		private void ProcessCheckPendency(LogDocumentMonitorVO ldmvo)
		{
			//PENDENCY 1
			if (!ldmvo.RelatedDocumentList[0].Hidden)
			{
				// Primeiro sempre primeira pendencia
				if (!ldmvo.RelatedDocumentList[0].Cancelled && !ldmvo.RelatedDocumentList[0].Nullify && !ldmvo.RelatedDocumentList[0].Authorized)
				{
					// The first document of a group is pending when it is visible and neither
					// cancelled, nullified nor authorized.
					ldmvo.RelatedDocumentList[0].Pendency = true;
				}
			}

			// The second document is looked at only when the group has at least two entries.
			if (ldmvo.RelatedDocumentList.Count > 1)
			{
				LogDocumentMonitorVO ldmvoSnd = ldmvo.RelatedDocumentList[1];
				if (!ldmvoSnd.Hidden)
				{
					// In a group of three or more, an authorized second document still counts as
					// pending; in a group of exactly two it does not.
					if (ldmvo.RelatedDocumentList.Count > 2)
					{
						if (!ldmvoSnd.Cancelled && !ldmvoSnd.Nullify)
						{
							ldmvoSnd.Pendency = true;
						}
					}
					else
					{
						if (!ldmvoSnd.Cancelled && !ldmvoSnd.Nullify && !ldmvoSnd.Authorized)
						{
							ldmvoSnd.Pendency = true;
						}
					}
				}
			}
			//PENDENCY 2
			if (ldmvo.RelatedDocumentList.Count > 2)
			{
				// The third document is pending when it is neither cancelled nor authorized.
				// Unlike the first two, Hidden and Nullify are not checked. Entries past the third
				// are never marked.
				LogDocumentMonitorVO ldmvoTrd = ldmvo.RelatedDocumentList[2];
				if (!ldmvoTrd.Cancelled && !ldmvoTrd.Authorized)
				{
					ldmvoTrd.Pendency = true;
				}
			}
		}

		/// <summary>
		/// Applies the per-group pendency rules to every related-document group in order.
		/// </summary>
		private void ProcessCheckPendency(List<LogDocumentMonitorVO> docs)
		{
			foreach (LogDocumentMonitorVO ldmvo in docs)
			{
				ProcessCheckPendency(ldmvo);
			}
		}

		/// <summary>
		/// Returns the ids of documents in the job that the DAO reports as having an abort request.
		/// </summary>
		public List<long> FindDocumentsWithAbortRequest(long jobId)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindDocumentsWithAbortRequest(jobId);
			}
		}

		/// <summary>
		/// Filters the caller's list in place down to the documents the DAO returns, and hands back
		/// that same list instance.
		/// </summary>
		public List<LogDocumentMonitorVO> ReturnRelatedDocuments(List<LogDocumentMonitorVO> logDocVO)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				List<long> logDocIds = new List<long>();
				foreach (LogDocumentMonitorVO obj in logDocVO)
				{
					logDocIds.Add(obj.DocumentId);
				}
				
				// The id list is replaced by the DAO result, which then serves as the set of ids
				// to keep.
				logDocIds = logDocumentDAO.ReturnRelatedDocuments(logDocIds);
				// List.Contains is a linear scan, so the cost grows with the product of the two
				// list sizes.
				logDocVO.RemoveAll(vo => !logDocIds.Contains(vo.DocumentId));
				return logDocVO;
			}
		}

		/// <summary>
		/// Gets the ids of cancelled documents from the DAO, then builds each monitor VO with
		/// FindLogDocumentStatus, which opens a separate connection per id while this one stays
		/// open.
		/// </summary>
		public List<LogDocumentMonitorVO> FindCancelledDocuments(LogDocumentMonitorFilterVO filter, string kind)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				List<long> logDocIds = logDocumentDAO.FindCancelledDocuments(filter, kind);
				List<LogDocumentMonitorVO> logDocVo = new List<LogDocumentMonitorVO>();
				foreach (long logDocId in logDocIds)
				{
					// If one id belongs to a job outside filter.Jobs, UnauthorizedAccessException
					// is thrown and the VOs built so far are discarded.
					logDocVo.Add(FindLogDocumentStatus(logDocId, filter.Jobs));
				}
				return logDocVo;
			}
		}

		/// <summary>
		/// Counts documents for the process-manager filter inside a read transaction and returns
		/// the DAO count directly.
		/// </summary>
		public int CountAllLogDocumentManager(ProcessManagerFilterVO filter)
		{
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				return logDocumentDAO.CountAllLogDocumentManager(filter);
			}
		}

		/// <summary>
		/// Correction count for the process manager, following the same pattern as
		/// CountAllLogDocumentManager.
		/// </summary>
		public int CountAllLogDocumentCorrections(ProcessManagerFilterVO filterData)
		{
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
											? providerConnector.BeginTransaction(conn)
											: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				return logDocumentDAO.CountAllLogDocumentCorrections(filterData);
			}
		}

        /// <summary>
        /// Loads process-manager rows in a read transaction, which is committed before the data is
        /// returned.
        /// </summary>
        public List<LogDocumentManagerVO> FindAllLogDocumentManager(ProcessManagerFilterVO filter)
        {
            IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = providerConnector.CreateConnection())
            {
                providerConnector.OpenConnection(conn);
                var transaction = (conn is System.Data.OracleClient.OracleConnection)
                            ? providerConnector.BeginTransaction(conn)
                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
                var data = logDocumentDAO.FindAllLogDocumentManager(filter);
                providerConnector.CommitTransaction(transaction);
                return data;
            }
        }
        /// <summary>
        /// Correction rows for the process manager, with the same read-and-commit pattern as
        /// FindAllLogDocumentManager.
        /// </summary>
        public List<LogDocumentManagerVO> FindAllLogDocumentCorrections(ProcessManagerFilterVO filter)
        {
            IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = providerConnector.CreateConnection())
            {
                providerConnector.OpenConnection(conn);
                var transaction = (conn is System.Data.OracleClient.OracleConnection)
                            ? providerConnector.BeginTransaction(conn)
                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
                var data = logDocumentDAO.FindAllLogDocumentCorrections(filter);
                providerConnector.CommitTransaction(transaction);
                return data;
            }
        }

        /// <summary>
        /// Returns the process ids that match the filter. onlyEventError and processType are passed
        /// through to the DAO.
        /// </summary>
        public long[] FindAllProcessIdByFilter(ProcessManagerFilterVO filterData, bool onlyEventError = false, params ProcessorEnum[] processType)
        {
            IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = providerConnector.CreateConnection())
            {
                providerConnector.OpenConnection(conn);
                var transaction = (conn is System.Data.OracleClient.OracleConnection)
                            ? providerConnector.BeginTransaction(conn)
                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
                return logDocumentDAO.FindAllProcessIdByFilter(filterData, onlyEventError, processType);
            }
        }

		/// <summary>
		/// Same as FindAllProcessIdByFilter, but the documents are chosen by id rather than by
		/// filter.
		/// </summary>
		public long[] FindAllProcessIdByDocumentId(long[] documentIds, bool onlyEventError = false, params ProcessorEnum[] processType)
		{
			IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
			using (IDbConnection conn = providerConnector.CreateConnection())
			{
				providerConnector.OpenConnection(conn);
				var transaction = (conn is System.Data.OracleClient.OracleConnection)
							? providerConnector.BeginTransaction(conn)
							: providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
				return logDocumentDAO.FindAllProcessIdByDocumentId(documentIds, onlyEventError, processType);
			}
		}

        /// <summary>
        /// Reprocessing runs under the same isolation choice as the reads (ReadUncommitted on
        /// non-Oracle databases) and is committed explicitly.
        /// </summary>
        public void ReprocessProcess(long[] processIds)
        {
            IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = providerConnector.CreateConnection())
            {
                providerConnector.OpenConnection(conn);
                var transaction = (conn is System.Data.OracleClient.OracleConnection)
                            ? providerConnector.BeginTransaction(conn)
                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
                logDocumentDAO.ReprocessProcess(processIds);
                providerConnector.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Overload limited to the given processor kinds, with the same transaction and explicit
        /// commit.
        /// </summary>
        public void ReprocessProcess(long[] processIds, params ProcessorEnum[] processorEnum)
        {
            IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = providerConnector.CreateConnection())
            {
                providerConnector.OpenConnection(conn);
                var transaction = (conn is System.Data.OracleClient.OracleConnection)
                            ? providerConnector.BeginTransaction(conn)
                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
                logDocumentDAO.ReprocessProcess(processIds, processorEnum);
                providerConnector.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Returns the DAO's map from an integer key to lists of process ids, read inside the usual
        /// isolation split.
        /// </summary>
        public Dictionary<int, List<long>> GetEventIntegrationProcessByFilter(ProcessManagerFilterVO filter)
        {
            IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = providerConnector.CreateConnection())
            {
                providerConnector.OpenConnection(conn);
                var transaction = (conn is System.Data.OracleClient.OracleConnection)
                            ? providerConnector.BeginTransaction(conn)
                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
                return logDocumentDAO.GetEventIntegrationProcessByFilter(filter);
            }
        }

        /// <summary>
        /// Passes the ids, the allSearch flag and the filter together to the DAO, then commits the
        /// read before returning.
        /// </summary>
        public List<LogDocumentForActionVO> FindAllLogDocumentForActions(long[] documentIds, bool allSearch, ProcessManagerFilterVO filterData)
        {
            IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = providerConnector.CreateConnection())
            {
                providerConnector.OpenConnection(conn);
                var transaction = (conn is System.Data.OracleClient.OracleConnection)
                            ? providerConnector.BeginTransaction(conn)
                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
                var data = logDocumentDAO.FindAllLogDocumentForActions(documentIds, allSearch, filterData);
                providerConnector.CommitTransaction(transaction);
                return data;
            }
        }
		

		/// <summary>
		/// Updates the emission date and commits in its own transaction.
		/// </summary>
		public void SetEmissionDate(long logDocumentId, DateTime emissionDate)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.SetEmissionDate(logDocumentId, emissionDate);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}
	
		/// <summary>
		/// The removal methods from here to RemoveLogDocument each commit on their own. Calling
		/// several in a row is therefore not one atomic unit: a failure midway leaves the earlier
		/// removals committed.
		/// </summary>
		public void RemoveRelatedDocumentByLogDocId(long logDocId)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.RemoveRelatedDocumentByLogDocId(logDocId);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}
	
		public void RemoveLogMessageByLogDocId(long logDocId)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.RemoveLogMessageByLogDocId(logDocId);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}
	
		public void RemoveLogMessageStatusByLogDocId(long logDocId)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.RemoveLogMessageStatusByLogDocId(logDocId);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}
	
		public void RemoveLogDocument(long logDocId)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.RemoveLogDocument(logDocId);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}

		/// <summary>
		/// Passes several status kinds to the DAO on the bare connection.
		/// </summary>
		public bool HasStatus(long documentId, params LogDocumentStatusEnum[] status)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.HasStatus(documentId, status);
			}
		}
		/// <summary>
		/// Same check as above, restricted to one process.
		/// </summary>
		public bool HasStatus(long documentId, long processId, params LogDocumentStatusEnum[] status)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.HasStatus(documentId, processId, status);
			}
		}
	
		/// <summary>
		/// Updates the key and the emission date in one transaction, so both values change
		/// together.
		/// </summary>
		public void UpdateDocumentKeyAndEmissionDate(long logDocId, string documentKey, DateTime emissionDate)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.UpdateDocumentKeyAndEmissionDate(logDocId, documentKey, emissionDate);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}

        /// <summary>
        /// Returns documents of an entry job for negative manifestation. The day window is passed
        /// to the DAO unchanged.
        /// </summary>
        public List<LogDocForNegativeManifVO> FindAllLogDocumentsForNegativeManifestation(long entryJobId, int daysInterval)
        {
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
                return logDocumentDAO.FindAllLogDocumentsForNegativeManifestation(entryJobId, daysInterval);
            }
        }

        /// <summary>
        /// Returns only the ids matched by the filter, read on the bare connection.
        /// </summary>
        public long[] FindOnlyLogDocIds(ProcessManagerFilterVO processManagerFilterVO)
        {
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
                return logDocumentDAO.FindOnlyLogDocIds(processManagerFilterVO);
            }
        }
        /// <summary>
        /// Passes the event kinds to the DAO and returns its answer, on the bare connection.
        /// </summary>
        public bool HasEvents(long logDocId, params EventEnum[] eventKinds)
        {
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
                return logDocumentDAO.HasEvents(logDocId, eventKinds);
            }
        }

        /// <summary>
        /// Returns the monitor VO found for a type and key. The value is returned directly from
        /// inside the transaction block.
        /// </summary>
        public LogDocumentMonitorVO FindLogDocumentForConnect(string type, string DocumentKey)
        {
            IProvider providerConnector = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;
            using (IDbConnection conn = providerConnector.CreateConnection())
            {
                providerConnector.OpenConnection(conn);
                var transaction = (conn is System.Data.OracleClient.OracleConnection)
                                            ? providerConnector.BeginTransaction(conn)
                                            : providerConnector.BeginTransaction(conn, IsolationLevel.ReadUncommitted);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)providerConnector.GetDAO(DAOConst.LogDocumentDAO, conn, transaction);
                LogDocumentMonitorVO resultConnectors = logDocumentDAO.FindLogDocumentForConnect(type, DocumentKey);
                return resultConnectors;
            }
        }

		/// <summary>
		/// Stores the last rejection code and its message factory kind together, in one
		/// transaction.
		/// </summary>
		public void SetLastRejectionAndRejectionKind(long logDocId, short lastRejection, MessageFactoryType rejectionKind)
		{
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.SetLastRejectionAndRejectionKind(logDocId, lastRejection, rejectionKind);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}

		/// <summary>
		/// Entry-job lookup by series and number instead of by key, on the bare connection.
		/// </summary>
		public List<long> FindAllLogDocIdBySerieAndNumberInEntryJobs(int serie, int documentNumber)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindAllLogDocIdBySerieAndNumberInEntryJobs(serie, documentNumber);
			}
		}

		/// <summary>
		/// Returns the DAO's count of rejected statuses with the given cStat for the document.
		/// </summary>
		public int GetRejectedStatusCount(long logDocId, int cStat)
        {
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
                return logDocumentDAO.GetRejectedStatusCount(logDocId, cStat);
            }
        }

		/// <summary>
		/// Lists the ids the DAO relates to the parent id, on the bare connection.
		/// </summary>
		public List<long> GetAllRelatedDocumentsByParentId(long parentId)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.GetAllRelatedDocumentsByParentId(parentId);
			}
		}

        /// <summary>
        /// Returns every status row of the document, on the bare connection.
        /// </summary>
        public List<LogDocumentStatusVO> FindAllLogDocumentStatusById(long logDocumentId)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindAllLogDocumentStatusById(logDocumentId);
			}
		}

		/// <summary>
		/// Alterar o status oculto do documento.
		/// </summary>
		public void SetHidden(long logDocId, bool hidden)
		{
			// The hidden flag is written and committed in its own transaction.
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.SetHidden(logDocId, hidden);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}

		/// <summary>
		/// Deletes related-document links for the whole list in one transaction, so all ids are
		/// removed together.
		/// </summary>
		public void DeleteAllRelatedDocumentByLogDocId(List<long> logDocIdList)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.DeleteAllRelatedDocumentByLogDocId(logDocIdList);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}

		/// <summary>
		/// Returns the DAO's answer for the document, read on the bare connection.
		/// </summary>
		public bool HasEpecDuplicated(long logDocId)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.HasEpecDuplicated(logDocId);
			}
		}

		/// <summary>
		/// Writes on the bare connection without a transaction, unlike most writes in this class.
		/// </summary>
		public void ChangeCorrectionStatus(long logDocId, LogDocumentCorrectionStatusEnum newStatus)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				logDocumentDAO.ChangeCorrectionStatus(logDocId, newStatus);
			}
		}

		/// <summary>
		/// Also writes on the bare connection without a transaction.
		/// </summary>
		public void UpdateDestName(long logDocId, string destName)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				logDocumentDAO.UpdateDestName(logDocId, destName);
			}
		}

        /// <summary>
        /// Removes the document's statuses of the given kind in one transaction on every database
        /// except Informix.
        /// </summary>
        public void RemoveAllLogStatusByLogDocId(long logDocId, LogDocumentStatusEnum kind)
        {
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                // On Informix the method returns before the connection is even opened, so nothing
                // is removed.
                if (conn is IBM.Data.Informix.IfxConnection)
                    return;
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
                logDocumentDAO.RemoveAllLogStatusByLogDocId(logDocId, kind);
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Inserts a status row with an explicit cStat and date, without updating the
        /// last-interaction date.
        /// </summary>
        public void InsertLogStatus(long logDocId, long processId, int cStat, LogDocumentStatusEnum kind, DateTime dateStatus)
        {
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                // Same Informix skip as RemoveAllLogStatusByLogDocId: no row is written on
                // Informix.
                if (conn is IBM.Data.Informix.IfxConnection)
                    return;
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.InsertLogStatus(logDocId, processId, cStat, kind, dateStatus);
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
            }
        }

		/// <summary>
		/// Writes the status on the bare connection. Unlike InsertLogStatus, it has no Informix
		/// skip.
		/// </summary>
		public void UpdateLogDocumentStatus(long logDocId, long processId, int cStat, LogDocumentStatusEnum status)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				logDocumentDAO.UpdateLogDocumentStatus(logDocId, processId, cStat, status);
			}
		}

		/// <summary>
		/// Removes statuses of the given kinds across all documents in one transaction.
		/// </summary>
		public void RemoveAllStatus(params LogDocumentStatusEnum[] status)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
                // Skipped entirely on Informix, like the two methods above.
                if (conn is IBM.Data.Informix.IfxConnection)
                    return;
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
				logDocumentDAO.RemoveAllStatus(status);
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
			}
		}

        #region Used_by_SyncColdDocProcessor

        /// <summary>
        /// The connection is created but never opened in this method; the DAO receives it as
        /// created.
        /// </summary>
        public bool HasRegisterToGenerateNewDoc(long logDocId)
        {
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
                return logDocumentDAO.HasRegisterToGenerateNewDoc(logDocId);
            }
        }

        /// <summary>
        /// Busca a última rejeição do processo.
        /// </summary>
        public string GetLastRejectionForProcess(long processId)
        {
            // As in HasRegisterToGenerateNewDoc, the connection is passed to the DAO without being
            // opened.
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
                return logDocumentDAO.GetLastRejectionForProcess(processId);
            }
        }

        #endregion Used_by_SyncColdDocProcessor

		#region Used_by_InitialSearch

		/// <summary>
		/// Returns the DAO's check for an entry-document record, on the bare connection.
		/// </summary>
		public bool HasRegisterOfEntryDocument(long logDocId)
		{
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.HasRegisterOfEntryDocument(logDocId);
			}
		}

		#endregion Used_by_InitialSearch

        #region Used_by_LogProcessor

        /// <summary>
        /// Sets the issuer CNPJ and commits in its own transaction.
        /// </summary>
        public void UpdateEmitCNPJByDocID(long logDocId, string EmitCNPJ)
        {
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
                logDocumentDAO.UpdateEmitCNPJByDocID(logDocId, EmitCNPJ);
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// The nullable result is passed through from the DAO unchanged.
        /// </summary>
        public long? GetNrecByDocumentKey(string docKey)
        {
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
                return logDocumentDAO.GetNrecByDocumentKey(docKey);
            }
        }

        #endregion Used_by_LogProcessor

        /// <summary>
        /// Reads the hidden flag that SetHidden writes, on the bare connection.
        /// </summary>
        public bool IsHidden(long logDocId)
        {
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
                return logDocumentDAO.IsHidden(logDocId);
            }
        }

        #region Used_by_ProcessPanel

        /// <summary>
        /// Process-panel variant. It shares the name FindAllLogDocumentStatus with the monitor
        /// overloads, but takes a single id and returns ProcessLogDocStatus rows with no folding.
        /// </summary>
        public List<ProcessLogDocStatus> FindAllLogDocumentStatus(long documentId)
        {
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
                return logDocumentDAO.FindAllLogDocumentStatus(documentId);
            }
        }

        #endregion Used_by_ProcessPanel

        #region Used_by_RelationewDocFile
        /// <summary>
        /// Writes the document's CNPJ and commits in its own transaction.
        /// </summary>
        public void SetCnpjDocument(long logDocId, string cnpj)
        {
            using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                IDbTransaction trans = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.BeginTransaction(conn);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
                logDocumentDAO.SetCnpjDocument(logDocId, cnpj);
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CommitTransaction(trans);
            }
        }

        #endregion Used_by_RelationewDocFile

        #region Used_by_InutilizeNumberProcessor

        /// <summary>
        /// Returns the DAO's latest outgoing job id for the key, on the bare connection.
        /// </summary>
        public long FindLastOutJobIdByDocumentKey(string documentKyey)
        {
            using (var conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
            {
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
                var logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
                return logDocumentDAO.FindLastOutJobIdByDocumentKey(documentKyey);
            }
        }

		/// <summary>
		/// Busca por todos os documentos de nota fiscal de saída que tiveram ou não sucesso na operação.
		/// </summary>
		public List<long> FindAllLogDocIdByDocumentKeyInOutJobs(string documentKey)
		{
			// Out-job counterpart of FindAllLogDocIdByDocumentKeyInEntryJobs, read on the bare
			// connection.
			using (IDbConnection conn = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.CreateConnection())
			{
				JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.OpenConnection(conn);
				ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)JalvaTec.Core.DAL.DatabaseContext.Instance.Provider.GetDAO(DAOConst.LogDocumentDAO, conn);
				return logDocumentDAO.FindAllLogDocIdByDocumentKeyInOutJobs(documentKey);
			}
		}

		#endregion
	}
}
