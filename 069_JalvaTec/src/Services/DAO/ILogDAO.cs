using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAO;
using JalvaTec.Services.Business.Log;
using JalvaTec.eForms.VO.Log;

namespace JalvaTec.Services.DAO
{
	/// <summary>
	/// Log Factorie interface that offers methods for persistence layer.
	/// </summary>
	public interface ILogDAO : IDatabaseDAO
	{
		/// <summary>
		/// Method that retrieves a document log
		/// </summary>
		/// <param name="objLot">the objet filled with the search parameters</param>
		/// <returns>Each row is composed of logDoc id, destination path, filename, status, date log, job name</returns>
		DataTable GetLot(LotVO objLot);

	    DataSet GetLots(LotStatus status, long connectionId);

	    long AddLot(LotVO objLot);

		/// <summary>
		/// Method for modifying a Lot in the database.
		/// </summary>
		/// <param name="objLot">Lot that will be saved</param>
		void SetLot(LotVO objLot);


        void SetLotStatus(long lotId, LotStatus newStatus);

        /// <summary>
        /// Returns a non-nullable long, so a missing lot cannot come back as null.
        /// </summary>
        long GetLotByProcessID(LotStatus status, long processID);

        DataTable GetEventsLots(List<Int32> jobIdList);

        /// <summary>
        /// Written in full because JalvaTec.eForms.Services.Business.Log is not imported here. The
        /// imported JalvaTec.Services.Business.Log is a different namespace.
        /// </summary>
        void SetEventsLot(JalvaTec.eForms.Services.Business.Log.EventLotVO lot);

        void SetEventsLotStatus(long lotId, LotStatus newStatus);


        void ResetEventsLots(int executorId);

        #region LogDocPrinted

	    void InsertPrintedDocument(LogDocPrintedVO objDocPrinted);

        /// <summary>
        /// As an out parameter, datePrinted is always assigned when the method returns normally.
        /// </summary>
        long[] GetPrintedLogDocIds(long[] logDocIds, out IDictionary<long, DateTime> datePrinted);

        void RemovePrintedLogDocIds(long[] logDocIds);

        #endregion

        #region Action

        void AddAction(long logDocId, ActionEnum kind, string login, string domain);

        /// <summary>
        /// Records the action by process id rather than by a single log document id.
        /// </summary>
        void AddActionByProcessId(long processId, ActionEnum action, string login, string domain);

        DataSet GetActions(long logDocId);

        DataSet GetActions(long[] jobIds, DateTime startDate, DateTime endDate, ActionEnum kind);
        #endregion
	}
}
