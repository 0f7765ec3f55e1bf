/*
 * Provides event persistence operations over the shared DatabaseContext provider; each public
 * method creates its own connection, resolves the event DAO (plus the process DAO for lot
 * creation) on it and delegates the SQL work to that DAO. Inserts, updates and most list queries
 * open the connection through the provider, begin a transaction, call the DAO and commit; several
 * single-value lookups instead call connection.Open and get the DAO with no transaction. No state
 * is kept between calls, and each connection is disposed by its using block when the method
 * returns or throws.
 */
using System.Collections.Generic;
using System.Data;

using JalvaTec.Services.DAO;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using System;
using System.Linq;

namespace JalvaTec.eForms.Services.Business.Events {

	public class EventServiceImpl : IEventService, JalvaTec.Core.Service.IBusinessService {
		/// <summary>
		/// Inserts one processor's event in its own transaction; the commit is reached only when
		/// the DAO call returns, and the using block disposes the connection either way.
		/// </summary>
		public void InsertEvent(EventProcessorVO eventProcessor) {
			using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
				IProvider provider = DatabaseContext.Instance.Provider;
				provider.OpenConnection(connection);

				var transaction = provider.BeginTransaction(connection);

				var eventDAO = (IEventDAO)provider.GetDAO(DAOConst.EventDAO, connection, transaction);
				eventDAO.InsertEvent(eventProcessor);

				provider.CommitTransaction(transaction);
			}
		}

        /// <summary>
        /// Same transactional pattern as the processor overload, but the DAO receives an already
        /// built EventsVO.
        /// </summary>
        public void InsertEvent(EventsVO eventsVO) {
            using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
                IProvider provider = DatabaseContext.Instance.Provider;
                provider.OpenConnection(connection);

                var transaction = provider.BeginTransaction(connection);

                var eventDAO = (IEventDAO)provider.GetDAO(DAOConst.EventDAO, connection, transaction);
                eventDAO.InsertEvent(eventsVO);

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Writes cStat, dhRegEvento and nProt onto the event identified by eventId, committed in a
        /// single transaction.
        /// </summary>
        public void UpdateEvent(long eventId, int cStat, DateTime dhRegEvento, string nProt) {
            using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
                IProvider provider = DatabaseContext.Instance.Provider;
                provider.OpenConnection(connection);

                var transaction = provider.BeginTransaction(connection);

                var eventDAO = (IEventDAO)provider.GetDAO(DAOConst.EventDAO, connection, transaction);
                eventDAO.UpdateEvent(eventId, cStat, dhRegEvento, nProt);

                provider.CommitTransaction(transaction);
            }
        }

        public void UpdateColdedEvent(long eventId, bool colded) {
            UpdateColdedEvent(eventId, colded, null);
        }
        /// <summary>
        /// Wraps the single ID in a one-item list so the chunked batch method handles it.
        /// </summary>
        public void UpdateColdedEvent(long eventId, bool colded, List<DAOMethodInvocationItem> sameTransactionMethods) {
            var eventIds = new List<long>();
            eventIds.Add(eventId);

            UpdateColdedEvents(eventIds, colded, sameTransactionMethods);
        }

        /// <summary>
        /// Overload that passes null for sameTransactionMethods.
        /// </summary>
        public void UpdateColdedEvents(List<long> eventIds, bool colded) {
            UpdateColdedEvents(eventIds, colded, null);
        }
        /// <summary>
        /// Updates the colded flag for all IDs in one transaction, sending them to the DAO in
        /// chunks of at most 300. The caller's list is consumed by RemoveRange, so on normal return
        /// it is empty.
        /// </summary>
        public void UpdateColdedEvents(List<long> eventIds, bool colded, List<DAOMethodInvocationItem> sameTransactionMethods) {

            using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
                IProvider provider = DatabaseContext.Instance.Provider;
                provider.OpenConnection(connection);

                var transaction = provider.BeginTransaction(connection);

                var eventDAO = (IEventDAO)provider.GetDAO(DAOConst.EventDAO, connection, transaction);

                while (eventIds.Count > 0) {
                    var eventIdsInCurrentChunk = new List<long>();
                    // Example: 650 IDs give chunks of 300, 300 and 50 in three DAO calls, all
                    // inside the same transaction; an empty list makes no DAO call but still
                    // commits.
                    var numberOfItemsInChunk = (eventIds.Count > 300 ? 300 : eventIds.Count);
                    eventIdsInCurrentChunk = eventIds.GetRange(0, numberOfItemsInChunk);
                    // Removing the taken IDs is what advances the loop; without it the while
                    // condition would never become false.
                    eventIds.RemoveRange(0, numberOfItemsInChunk);

                    eventDAO.UpdateColdedEvents(eventIdsInCurrentChunk, colded);
                }

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Read-only lookup: opens the connection directly and requests the DAO without a
        /// transaction argument.
        /// </summary>
        public bool HasPendingOrReceivedEvent(long logDocId, EventEnum eventType, short nSeq) {
            using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
                connection.Open();

                var eventDAO = (IEventDAO)DatabaseContext.Instance.Provider.GetDAO(DAOConst.EventDAO, connection);

                return eventDAO.HasPendingOrReceivedEvent(logDocId, eventType, nSeq);
            }
        }

        /// <summary>
        /// Returns the DAO's int for the last event of eventType on the log document, read without
        /// a transaction.
        /// </summary>
        public int GetNseqLastEspecificEvent(long logDocId, EventEnum eventType) {
            using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
                connection.Open();

                var eventDAO = (IEventDAO)DatabaseContext.Instance.Provider.GetDAO(DAOConst.EventDAO, connection);

                return eventDAO.GetNseqLastEspecificEvent(logDocId, eventType);
            }
        }

        /// <summary>
        /// Returns the string the DAO's GetLastRetEvent gives for the log document, with no
        /// transaction.
        /// </summary>
        public string GetLastRetEvent(long logDocId) {
            using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
                connection.Open();

                var eventDAO = (IEventDAO)DatabaseContext.Instance.Provider.GetDAO(DAOConst.EventDAO, connection);

                return eventDAO.GetLastRetEvent(logDocId);
            }
        }

        /// <summary>
        /// Overload keyed by process ID instead of log document, event type and sequence.
        /// </summary>
        public bool HasPendingOrReceivedEvent(long processId) {
            using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
                connection.Open();

                var eventDAO = (IEventDAO)DatabaseContext.Instance.Provider.GetDAO(DAOConst.EventDAO, connection);

                return eventDAO.HasPendingOrReceivedEvent(processId);
            }
        }

		/// <summary>
		/// Returns events of the log document filtered by the given cStat values; the list is built
		/// by the DAO before the commit and returned after it.
		/// </summary>
		public IList<EventsVO> FindEventByLog(long LogDocID, params int[] cStats) {
			using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
				IProvider provider = DatabaseContext.Instance.Provider;
				provider.OpenConnection(connection);

				var transaction = provider.BeginTransaction(connection);

				var eventDAO = (IEventDAO) provider.GetDAO(DAOConst.EventDAO, connection, transaction);
				var list = eventDAO.FindEventByLog(LogDocID, cStats);

				provider.CommitTransaction(transaction);
				return list;
			}
		}
        /// <summary>
        /// Same as above but filtered by event kinds; calling with no kinds passes an empty array
        /// to the DAO.
        /// </summary>
        public IList<EventsVO> FindEventsByLog(long logDocID, params EventEnum[] eventKinds) {
            using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
                IProvider provider = DatabaseContext.Instance.Provider;
                provider.OpenConnection(connection);

                var transaction = provider.BeginTransaction(connection);

                var eventDAO = (IEventDAO)provider.GetDAO(DAOConst.EventDAO, connection, transaction);
                var list = eventDAO.FindEventsByLog(logDocID, eventKinds);

                provider.CommitTransaction(transaction);
                return list;
            }
        }

        /// <summary>
        /// Variant of FindEventsByLog whose DAO query is FindEventsWithDocumentLegacyByLog, with
        /// the same transaction handling.
        /// </summary>
        public IList<EventsVO> FindEventsWithDocumentLegacyByLog(long logDocID, params EventEnum[] eventKinds) {
            using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
                IProvider provider = DatabaseContext.Instance.Provider;
                provider.OpenConnection(connection);

                var transaction = provider.BeginTransaction(connection);

                var eventDAO = (IEventDAO)provider.GetDAO(DAOConst.EventDAO, connection, transaction);
                var list = eventDAO.FindEventsWithDocumentLegacyByLog(logDocID, eventKinds);

                provider.CommitTransaction(transaction);
                return list;
            }
        }

        /// <summary>
        /// Persists a whole batch of lots atomically: one transaction covers every lot insert and
        /// every process status change, so either all groups are recorded or the commit is never
        /// reached.
        /// </summary>
        public void AddEventLotsAndUpdateProcess(List<EventProcessorsGroup> eventsGroups) {
			using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
				IProvider provider = DatabaseContext.Instance.Provider;
				provider.OpenConnection(connection);

				var transaction = provider.BeginTransaction(connection);

				var eventDAO = (IEventDAO)provider.GetDAO(DAOConst.EventDAO, connection, transaction);
				var processDAO = (IProcessDAO)provider.GetDAO(DAOConst.ProcessDAO, connection, transaction);

				foreach (var eventGroup in eventsGroups) {
					/* Mantendo o conceito de lote por empresa, para facilitar a extracao
					 * em caso dos eventos de uma mesma empresa sao da mesma filial ou nao
					 */
					eventDAO.InsertEventLot(eventGroup);

					// Each ready processor's process is marked Processed in the same transaction
					// as its lot, so lot rows and status changes are committed together. Example:
					// groups with 3 and 1 ready processors give 2 lot inserts and 4 status updates
					// under one commit.
					foreach (IProcessor processor in eventGroup.ReadyProcessors) {
						processDAO.SetProcessStatus(processor.ProcessorData.ProcessID, NewProcessStatus.Processed);
					}
				}

				provider.CommitTransaction(transaction);
			}
		}

		/// <summary>
		/// Returns the DAO's result for the latest event of tpEvent on the log document; the
		/// variable stays null if the DAO returns null.
		/// </summary>
		public EventsVO GetLastEventByEventType(long logDocID, EventEnum tpEvent) {
			EventsVO eventVO = null;

			using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
				IProvider provider = DatabaseContext.Instance.Provider;
				provider.OpenConnection(connection);

				var transaction = provider.BeginTransaction(connection);

				var eventDAO = (IEventDAO) provider.GetDAO(DAOConst.EventDAO, connection, transaction);
				eventVO = eventDAO.GetLastEventByEventType(logDocID, tpEvent);

				provider.CommitTransaction(transaction);
			}

			return eventVO;
		}

		/// <summary>
		/// Detaches the process from the lot in its own transaction.
		/// </summary>
		public void RemoveEventProcessFromLot(long processId, long lotId) {
			using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
				IProvider provider = DatabaseContext.Instance.Provider;
				provider.OpenConnection(connection);

				var transaction = provider.BeginTransaction(connection);

				var eventDAO = (IEventDAO) provider.GetDAO(DAOConst.EventDAO, connection, transaction);
				eventDAO.RemoveEventProcessFromLot(processId, lotId);

				provider.CommitTransaction(transaction);
			}
		}

		/// <summary>
		/// Fetches all events matching log document, type and nSeq, committed like the other
		/// queries before the list is returned.
		/// </summary>
		public List<EventsVO> FindEvents(long logDocId, EventEnum eventType, short nSeq) {
			List<EventsVO> eventsVO = null;

			using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
				IProvider provider = DatabaseContext.Instance.Provider;
				provider.OpenConnection(connection);

				var transaction = provider.BeginTransaction(connection);

				var eventDAO = (IEventDAO) provider.GetDAO(DAOConst.EventDAO, connection, transaction);
				eventsVO = eventDAO.FindEvents(logDocId, eventType, nSeq);

				provider.CommitTransaction(transaction);
			}

			return eventsVO;
		}
    
        /// <summary>
        /// Returns the DAO's long result for the event linked to the given log document and process
        /// data ID, read without a transaction.
        /// </summary>
        public long GetEventByLogDocIdAndProcessDataId(long logDocId, long processDataId) {
            using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
                connection.Open();

                var eventDAO = (IEventDAO)DatabaseContext.Instance.Provider.GetDAO(DAOConst.EventDAO, connection);

                return eventDAO.GetEventByLogDocIdAndProcessDataId(logDocId, processDataId);
            }
        }

        public List<UnauthorizedEventsManagerVO> FindAllEventsManager(UnauthorizedEventsManagerFilterVO filterData) {
            using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
                IProvider provider = DatabaseContext.Instance.Provider;
                provider.OpenConnection(connection);

                
                // Oracle connections from System.Data.OracleClient get the provider's default
                // isolation; every other connection reads at ReadUncommitted, so rows from
                // uncommitted transactions can appear in the result.
                var transaction = (connection is System.Data.OracleClient.OracleConnection) ? provider.BeginTransaction(connection) : provider.BeginTransaction(connection, IsolationLevel.ReadUncommitted);

                var eventDAO = (IEventDAO)provider.GetDAO(DAOConst.EventDAO, connection, transaction);
                List<UnauthorizedEventsManagerVO> list = eventDAO.FindAllEventsManager(filterData);

                provider.CommitTransaction(transaction);
                return list;
            }
        }

        public int CountAllEventsManager(UnauthorizedEventsManagerFilterVO filterData) {
            using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
                IProvider provider = DatabaseContext.Instance.Provider;
                provider.OpenConnection(connection);

                
                // Same isolation choice as the listing query, so counts and lists are read the
                // same way.
                var transaction = (connection is System.Data.OracleClient.OracleConnection) ? provider.BeginTransaction(connection) : provider.BeginTransaction(connection, IsolationLevel.ReadUncommitted);

                var eventDAO = (IEventDAO)provider.GetDAO(DAOConst.EventDAO, connection, transaction);

                return eventDAO.CountAllEventsManager(filterData);

            }
        }

        /// <summary>
        /// Looks up events for the given document IDs with the same isolation rule as the manager
        /// queries.
        /// </summary>
        public List<UnauthorizedEventsForActionVO> FindAllEventsForActions(long[] documentIds) {
            using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
                IProvider provider = DatabaseContext.Instance.Provider;
                provider.OpenConnection(connection);

                
                var transaction = (connection is System.Data.OracleClient.OracleConnection) ? provider.BeginTransaction(connection) : provider.BeginTransaction(connection, IsolationLevel.ReadUncommitted);

                var eventDAO = (IEventDAO)provider.GetDAO(DAOConst.EventDAO, connection, transaction);
                List<UnauthorizedEventsForActionVO> list = eventDAO.FindAllEventsForActions(documentIds);

                provider.CommitTransaction(transaction);
                return list;
            }
        }

        /// <summary>
        /// Boolean answered entirely by the DAO over a plain opened connection, with no
        /// transaction.
        /// </summary>
        public bool AllowDisplayTabUnauthorizedEvents() {
            using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
                connection.Open();

                var eventDAO = (IEventDAO)DatabaseContext.Instance.Provider.GetDAO(DAOConst.EventDAO, connection);

                return eventDAO.AllowDisplayTabUnauthorizedEvents();
            }
        }

        /// <summary>
        /// Checks status for the document key and event type through the DAO, with no transaction.
        /// </summary>
        public bool HasStatus(string key, EventEnum eventType) {
            using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
                connection.Open();

                var eventDAO = (IEventDAO)DatabaseContext.Instance.Provider.GetDAO(DAOConst.EventDAO, connection);

                return eventDAO.HasStatus(key, eventType);
            }
        }

        /// <summary>
        /// Returns the DAO's EventToAdjustVO for key, jobId and eventKind, read over a plain
        /// connection.
        /// </summary>
        public EventToAdjustVO FindEventToAdjust(string key, long jobId,  EventEnum eventKind) {
            using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
                connection.Open();

                var eventDAO = (IEventDAO)DatabaseContext.Instance.Provider.GetDAO(DAOConst.EventDAO, connection);

                return eventDAO.FindEventToAdjust(key, jobId,eventKind);
            }
        }

        /// <summary>
        /// Writes the adjusted event through the DAO on a plain connection; no provider transaction
        /// is begun or committed here, unlike the other update methods.
        /// </summary>
        public void UpdateEventAdjusted(EventToAdjustVO adjustedEvent) {
            using (IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection()) {
                connection.Open();

                var eventDAO = (IEventDAO)DatabaseContext.Instance.Provider.GetDAO(DAOConst.EventDAO, connection);

                eventDAO.UpdateEventAdjusted(adjustedEvent);
            }
        }
    }
}
