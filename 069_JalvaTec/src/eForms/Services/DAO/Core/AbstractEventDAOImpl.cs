/*
 * Reads and writes TBEVENT rows, event lots and their process links, and builds the paged list of
 * events whose latest attempt for a document, event type and sequence was never registered. Insert
 * methods get a new id from the virtual GetNewEventID or GetNewEventLotID, write inside the shared
 * dbConnection and dbTransaction, and only then store that id on the object passed in. Lookups
 * build SQL with the provider's parameter prefix, run it through DataBaseHelper and map rows with
 * FillEventsVO. The unauthorized-events listing joins the text from MountWhereClause, a sorting
 * helper and a provider-specific status-ranking subquery into one statement. CountAllEventsManager
 * repeats the same grouping to give the total for paging, and FindMsgDescriptionByCode supplies
 * each listed row's rejection text.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Core.DAL;
using System.Data;
using JalvaTec.Services.DAO;
using System;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Util;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.LogDocument;
using System.Text;
using JalvaTec.Services.Business.Log;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Provider;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public partial class AbstractEventDAOImpl : AbstractDAOImpl, IEventDAO
    {
        /// <summary>
        /// The EVENTID of a new TBEVENT row, for providers whose inserts draw it beforehand.
        /// </summary>
        public virtual long GetNewEventID()
        {
            // Throws on every call, so both InsertEvent overloads can only complete where a
            // subclass overrides this method.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// The LOTID of a new TBLOTS row, for providers whose inserts draw it beforehand.
        /// </summary>
        public virtual long GetNewEventLotID()
        {
            // Throws on every call, so InsertEventLot can only complete where a subclass overrides
            // this method.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Ranks a document's TBLOGDOCUMENTSTATUS rows for output jobs and is used only inside
        /// ORDER BY, so the lowest rank picks the KIND that is shown. CASE takes the first WHEN
        /// that matches, so the order of clauses matters: KIND 62 gets rank 2 before the broader
        /// DOCUMENTSTATUS clauses can see it. Example: statuses 62 and 0 rank 2 and 8, so 62 is
        /// picked. It refers to the DOC alias, so it must sit where DOC is in scope, and it must
        /// contain no braces because it passes through string.Format twice.
        /// </summary>
        private const string _subQueryActualStatus = " (case  when KIND = 1 then 1  when KIND = 62 then 2  when KIND = 99 then 3  when KIND = 100 then 4  when KIND = 33 then 5  when KIND = 32 then 6  when KIND = 7 then 7  when KIND = 0 then 8  when KIND = 3 then 9  when KIND = 36 then 10  when KIND = 39 and DOC.DOCUMENTSTATUS = 1 then 11  when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 38 and kind <> 40 and DOC.DOCUMENTSTATUS = 1 then 12  when KIND = 96 then 13  when KIND = 31 then 14  when KIND = 37 then 15  when KIND = 89 then 16  when KIND = 88 then 17  when (KIND = 19 or KIND = 29 or KIND = 30 or KIND = 97 or KIND = 233 or KIND = 41) then 101  when (KIND = 24 or KIND = 98 or kind = 68) and 0 = 0 then 101  when (KIND = 108) and DOC.DOCUMENTSTATUS = 0 then 18 when KIND = 38 and DOC.DOCUMENTSTATUS = 0 then 19  when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 39 and DOC.DOCUMENTSTATUS = 0 then 20  when KIND = 27 or KIND = 108 then 21  when KIND = 2 then 22  when KIND = 26 then 23  when KIND = 9 then 24 when KIND = 40 then 25  when KIND = 23 then 26  when KIND = 8 then 27  when KIND = 74 then 28  when KIND = 71 then 99  else 100 end) ";

        /// <summary>
        /// The ranking for entry jobs, used the same way as the output ranking. Example: a document
        /// with statuses 45 and 110 ranks them 4 and 9, so 45 is picked. Any KIND not listed ranks
        /// 100, and 71 ranks 99.
        /// </summary>
        private const string _subQueryActualStatusEntry = "case when KIND =  3 then 1 when KIND = 43 then 2 when KIND = 99 then 3 when KIND = 45 then 4 when KIND = 48 then 5 when KIND = 42 then 6 when KIND = 47 then 7 when KIND = 46 then 8 when KIND = 110 then 9 when KIND = 44 then 10 when KIND = 74 then 11 when KIND = 51 then 12 when KIND = 71 then 99 else 100 end";

        /// <summary>
        /// MountWhereClause always puts these values in a TPEVENTO IN filter, so an event type
        /// outside this list never appears in the unauthorized listing or in its count. The list is
        /// joined with string.Join, so the order of its values does not matter.
        /// </summary>
        private List<int> _kindsAllowReprocessEventList = new List<int>()
        {
            8, 9, 11, 28, 29, 6, 7, 12, 27, 40, 56, 57, 0, 1, 15, 16, 17, 18, 19, 20, 21, 22,
            2, 3, 4, 5, 25, 23, 58, 34, 35, 53, 54, 55, 59, 60, 82, 83, 63, 64, 61, 62,
            65, 66, 67, 68, 69, 70, 72, 73, 74, 75, 76, 77, 78, 81, 84
        };

        /// <summary>
        /// Insere a evento no banco de dados
        /// </summary>
        public virtual void InsertEvent(EventProcessorVO eventProcessor)
        {
            // Each {0} becomes the provider's parameter prefix, so the same text serves every
            // supported database.
            string query = @"INSERT INTO TBEVENT
                                (EVENTID, TPEVENTO, NSEQ, EVENTDATE, LOGDOCID, PROCESSDATAID, COLDED)
                           VALUES
                                ({0}EVENTID, {0}TPEVENTO, {0}NSEQ, {0}EVENTDATE, {0}LOGDOCID, {0}PROCESSDATAID, {0}COLDED)";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            // The id is obtained before the insert because the statement writes EVENTID
            // explicitly.
            long NewEventID = GetNewEventID();
            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);

            param.Add("EVENTID", NewEventID);
            // The enum is stored as GetHashCode(), the same numeric form every TPEVENTO comparison
            // in this class uses.
            param.Add("TPEVENTO", eventProcessor.EventType.GetHashCode());
            param.Add("NSEQ", eventProcessor.EventSequentialNumber);
            // The event date is read from the event XML through EventsHelper, not from a VO field.
            param.Add("EVENTDATE", EventsHelper.GetEventDate(eventProcessor.eXml));
            param.Add("LOGDOCID", eventProcessor.LogDocID);
            param.Add("PROCESSDATAID", eventProcessor.ProcessDataID);
            // New rows always start with COLDED 0; only UpdateColdedEvents changes it.
            param.Add("COLDED", 0);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, param, false);
            // EventID is assigned only after ExecuteNonQuery returns, so a failed insert leaves
            // the processor's previous EventID in place.
            eventProcessor.EventID = NewEventID;
        }

        /// <summary>
        /// Insere a evento no banco de dados
        /// </summary>
        public virtual void InsertEvent(EventsVO eventsVO)
        {
            // Unlike the processor overload, this one also writes NPROT, CSTAT and DHREGEVENTO, so
            // an event can be stored together with its return data. EVENTDATE comes from the VO
            // here.
            string query = @"INSERT INTO TBEVENT
                                (EVENTID, TPEVENTO, NSEQ, EVENTDATE, LOGDOCID, NPROT, CSTAT, PROCESSDATAID, DHREGEVENTO, COLDED)
                           VALUES
                                ({0}EVENTID, {0}TPEVENTO, {0}NSEQ, {0}EVENTDATE, {0}LOGDOCID, {0}NPROT, {0}CSTAT, {0}PROCESSDATAID, {0}DHREGEVENTO, {0}COLDED)";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            long newEventID = GetNewEventID();
            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);

            param.Add("EVENTID", newEventID);
            param.Add("TPEVENTO", eventsVO.TpEvento);
            param.Add("NSEQ", eventsVO.NSeq);
            param.Add("EVENTDATE", eventsVO.EventDate);
            param.Add("LOGDOCID", eventsVO.LogDocid);
            param.Add("NPROT", eventsVO.NProt);
            param.Add("CSTAT", eventsVO.CStat);
            param.Add("PROCESSDATAID", eventsVO.ProcessDataID);
            param.Add("DHREGEVENTO", eventsVO.DHRegEvento);
            param.Add("COLDED", 0);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, param, false);
            eventsVO.EventID = newEventID;
        }

        /// <summary>
        /// Update o evento no banco de dados
        /// </summary>
        public void UpdateEvent(long eventId, int cStat, DateTime dhRegEvento, string nProt)
        {
            // The statement is built in pieces, and the prefix is applied only once, after the
            // last piece is added.
            string query = @"UPDATE TBEVENT SET CSTAT = {0}CSTAT, DHREGEVENTO = {0}DHREGEVENTO";

            var param = new DataBaseParameters(DatabaseContext.Instance.Provider);
            param.Add("CSTAT", cStat);
            param.Add("DHREGEVENTO", dhRegEvento);
            // An empty or null nProt leaves the stored NPROT as it is.
            if (!string.IsNullOrEmpty(nProt))
            {
                query += ", NPROT = {0}NPROT ";
                // Convert.ToInt64 throws a FormatException if nProt is not numeric, before
                // anything reaches the database.
                param.Add("NPROT", Convert.ToInt64(nProt));
            }
            // Rows already at CSTAT 135 or 136 are never changed by this update. NULL is listed on
            // its own because NOT IN does not evaluate to true for a NULL CSTAT.
            query += " WHERE EVENTID = {0}EVENTID AND (CSTAT NOT IN (135,136) OR CSTAT IS NULL)";
            param.Add("EVENTID", eventId);

            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, param, false);
        }

        /// <summary>
        /// Update a flag colded para os eventos que estao na lista
        /// </summary>
        public void UpdateColdedEvents(List<long> eventIds, bool colded)
        {
            // {1} receives the list of parameter placeholders generated below, one for each id.
            string query = @"UPDATE TBEVENT SET COLDED = {0}COLDED WHERE EVENTID IN ({1})";

            var param = new DataBaseParameters(dbProvider);
            param.Add("COLDED", colded ? 1 : 0);

            string paramString = string.Empty;
            int i = 1;
            // Example for three ids: paramString becomes "{0}EVENTID1,{0}EVENTID2,{0}EVENTID3",
            // with a comma after every entry except the last (i < Count), and parameters
            // EVENTID1..EVENTID3 hold the ids.
            foreach (long item in eventIds)
            {
                paramString += "{0}EVENTID" + i.ToString();
                if (i < eventIds.Count)
                    paramString += ",";
                param.Add("EVENTID" + i.ToString(), item);
                i++;
            }

            // The list is formatted on its own first, so it already carries the real prefix;
            // inserting it as an argument at the next step does not format it a second time.
            paramString = string.Format(paramString, dbProvider.DBParameterPrefix());

            query = string.Format(query, dbProvider.DBParameterPrefix(), paramString);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, param, false);
        }

        /// <summary>
        /// Verifica se ja existe um evento pendente (aguardando vinculação) ou já recebido pelo sefaz
        /// </summary>
        public bool HasPendingOrReceivedEvent(long logDocId, EventEnum eventType, short nSeq)
        {
            // Only rows with CSTAT 135 or 136 are counted; an event with the same document, type
            // and sequence but any other CSTAT, or NULL, makes no difference to the result.
            string query = @"SELECT COUNT(*) FROM TBEVENT
                           WHERE LOGDOCID = {0}LOGDOCID AND
                                 TPEVENTO = {0}TPEVENTO AND
                                 NSEQ = {0}NSEQ AND
                                 (CSTAT IN (135, 136))";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            var param = new DataBaseParameters(DatabaseContext.Instance.Provider);
            param.Add("LOGDOCID", logDocId);
            param.Add("TPEVENTO", eventType.GetHashCode());
            param.Add("NSEQ", nSeq);

            // ExecuteScalar's value is turned into a string and parsed as an int.
            int cont = int.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, param).ToString());

            return cont > 0;
        }

        /// <summary>
        /// Returns the NSEQ of the newest event (highest EVENTID) of this type on the document with
        /// CSTAT 135 or 136, or 0 when there is none.
        /// </summary>
        public int GetNseqLastEspecificEvent(long logDocId, EventEnum eventType)
        {
            string query = @"SELECT NSEQ FROM TBEVENT
                           WHERE LOGDOCID = {0}LOGDOCID AND
                                 TPEVENTO = {0}TPEVENTO AND
                                 (CSTAT IN (135, 136)) ORDER BY EVENTID  DESC";
            
            query = String.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocId);
            parameters.Add("TPEVENTO", eventType.GetHashCode());

            DataSet dsEvent = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query.ToString(), parameters);

            int nSeq = 0;
            // The loop stops after the first row, which the EVENTID DESC ordering makes the
            // newest.
            foreach (DataRow dr in dsEvent.Tables[0].Rows)
            {
                nSeq = Convert.ToInt32(dr["NSEQ"].ToString());
                break;
            }

            return nSeq;
        }

        /// <summary>
        /// Returns the decompressed RETXML of the process data linked to the newest event of types
        /// 2 to 5 with CSTAT 135 or 136, or an empty string when no such event exists.
        /// </summary>
        public virtual string GetLastRetEvent(long logDocId)
        {
            string query = @"SELECT RETXML FROM TBPROCESSDATA 
                           WHERE PROCESSDATAID = (SELECT TOP(1) PROCESSDATAID FROM TBEVENT
                           WHERE LOGDOCID = {0}LOGDOCID AND
                                 TPEVENTO IN (2,3,4,5) AND
                                 (CSTAT IN (135, 136)) ORDER BY EVENTID  DESC)";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocId);

            DataSet dsEvent = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query.ToString(), parameters);

            string ArquivoRetXML = string.Empty;
            // The outer query matches on one PROCESSDATAID; if it returned more than one row, the
            // last row read would win.
            foreach (DataRow dr in dsEvent.Tables[0].Rows)
            {
                ArquivoRetXML = Compression.DeCompress(dr["RETXML"].ToString());
            }

            return ArquivoRetXML;
        }


        /// <summary>
        /// Reads the KIND of the newest status row of the process (highest LOGDOCSTATUSID) and
        /// returns true when that KIND is in the list below.
        /// </summary>
        public virtual bool HasPendingOrReceivedEvent(long processId)
        {
            string query = @"SELECT TOP(1) (KIND) FROM TBLOGDOCUMENTSTATUS WHERE PROCESSID = ({0}PROCESSID) ORDER BY LOGDOCSTATUSID DESC";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("PROCESSID", processId);
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query.ToString(), parameters);

            // When there are no status rows, status stays 0, and 0 is in the list, so a process
            // with no status rows returns true.
            double status = 0;

            List<double> statusValidParaMapearEventos = new List<double>(){0, 2, 28, 72, 75, 86, 95};

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // KIND is read as Int64 and widened to double so it can be compared with the
                // double list; whole numbers compare exactly.
                status = Convert.ToInt64(dr["KIND"]);
            }

            if (statusValidParaMapearEventos.Contains(status))
                return true;

            return false;
        }

        /// <summary>
        /// Metodo para trazer todos os eventos de um XML de log
        /// </summary>
        public IList<EventsVO> FindEventByLog(long LogDocID, params int[] cStats)
        {
            // With no cStats, or a null array, every event of the document is returned. Example:
            // (135, 136, 155) adds "AND CSTAT IN (135,136,155)". The codes are written into the
            // text as integers, not as parameters.
            var query = new StringBuilder();
            query.Append("SELECT EVENTID, TPEVENTO, NSEQ, NPROT, ");
            query.Append("EVENTDATE, LOGDOCID, PROCESSDATAID, CSTAT, ");            
            query.Append("COLDED, DHREGEVENTO ");
            query.Append("FROM TBEVENT ");
            query.AppendFormat("WHERE LOGDOCID = {0}LOGDOCID ", dbProvider.DBParameterPrefix());
            if (cStats != null && cStats.Length != 0)
                query.Append("AND CSTAT IN " + BuildList(cStats));
            query.Append("ORDER BY DHREGEVENTO");

            var parameters = new DataBaseParameters();
            // The parameter is created with an explicit Int64 type, not through the name/value Add
            // used in the other methods.
            parameters.Add(dbProvider.CreateParameter("LOGDOCID", LogDocID, ParameterDirection.Input, DbType.Int64));

            DataSet dsEvent = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query.ToString(), parameters);

            // Events come back in DHREGEVENTO order, which FindEventVOStatusByLogDocID relies on
            // when it takes the last match.
            return FillEventsVO(dsEvent);
        }

        /// <summary>
        /// Metodo para trazer todos os eventos de um XML de log
        /// </summary>
        public IList<EventsVO> FindEventsByLog(long logDocID, params EventEnum[] eventKinds)
        {
            string query = @"SELECT EVENTID, TPEVENTO, NSEQ, NPROT, EVENTDATE, LOGDOCID, PROCESSDATAID, CSTAT, COLDED, DHREGEVENTO 
                           FROM TBEVENT
                           WHERE LOGDOCID = {0}LOGDOCID ";
            // BuildList for kinds returns a bare comma list, so the parentheses are added here.
            // The list holds only digits and commas, so the prefix formatting that follows leaves
            // it intact.
            if (eventKinds != null && eventKinds.Length != 0)
                query += String.Format("AND TPEVENTO IN ({0})", BuildList(eventKinds));
            query += " ORDER BY DHREGEVENTO ";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocID);

            DataSet dsEvent = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query.ToString(), parameters);

            return FillEventsVO(dsEvent);
        }

        /// <summary>
        /// Metodo para trazer todos os eventos de um XML de log
        /// </summary>
        public IList<EventsVO> FindEventsWithDocByLog(long logDocID, params EventEnum[] eventKinds)
        {
            // The inner join drops events that have no TBPROCESSDATA row, and the DOCUMENTLEGACY
            // column makes FillEventsVO decompress the legacy document.
            string query = @"SELECT EV.EVENTID, EV.TPEVENTO, EV.NSEQ, EV.NPROT, EV.EVENTDATE, EV.LOGDOCID, EV.PROCESSDATAID, EV.CSTAT, EV.COLDED, EV.DHREGEVENTO, PRO.DOCUMENTLEGACY
                           FROM TBEVENT EV
                           JOIN TBPROCESSDATA PRO ON EV.PROCESSDATAID = PRO.PROCESSDATAID
                           WHERE EV.LOGDOCID = {0}LOGDOCID ";
            if (eventKinds != null && eventKinds.Length != 0)
                query += String.Format("AND EV.TPEVENTO IN ({0})", BuildList(eventKinds));
            query += " ORDER BY EV.DHREGEVENTO ";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocID);

            DataSet dsEvent = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query.ToString(), parameters);

            return FillEventsVO(dsEvent);
        }

        /// <summary>
        /// Metodo para trazer todos os eventos com documento legacy de um XML de log
        /// </summary>
        public IList<EventsVO> FindEventsWithDocumentLegacyByLog(long logDocID, params EventEnum[] eventKinds)
        {
            // Same shape as FindEventsWithDocByLog, but only events with CSTAT 135 or 136 are
            // returned.
            string query = @"SELECT 
                              EVT.EVENTID, EVT.TPEVENTO, EVT.NSEQ, EVT.NPROT, EVT.EVENTDATE, EVT.LOGDOCID, EVT.PROCESSDATAID, EVT.CSTAT, EVT.COLDED, EVT.DHREGEVENTO, PRO.DOCUMENTLEGACY
                           FROM 
	                          TBEVENT EVT INNER JOIN TBPROCESSDATA PRO
                           ON
	                          EVT.PROCESSDATAID = PRO.PROCESSDATAID
                           WHERE 
	                          LOGDOCID = {0}LOGDOCID
                           AND EVT.CSTAT IN (135,136)";
            if (eventKinds != null && eventKinds.Length != 0)
                query += String.Format("AND TPEVENTO IN ({0})", BuildList(eventKinds));
            query += " ORDER BY DHREGEVENTO ";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocID);

            DataSet dsEvent = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query.ToString(), parameters);

            return FillEventsVO(dsEvent);
        }

        /// <summary>
        /// Returns the event of this type on the document with the latest DHREGEVENTO, or null when
        /// there is none. Rows whose DHREGEVENTO is NULL are left out.
        /// </summary>
        public EventsVO GetLastEventByEventType(long logDocID, EventEnum eventKind)
        {
            // Both values are numeric and are written straight into the text, so no parameter
            // collection is passed.
            string query = "SELECT * FROM TBEVENT WHERE LOGDOCID = {0} AND TPEVENTO = {1} AND DHREGEVENTO IS NOT NULL order by DHREGEVENTO DESC";

            query = string.Format(query, logDocID, eventKind.GetHashCode());

            var dsEvent = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);

            // Only the first row is mapped, which the DESC ordering makes the latest registration.
            return dsEvent == null || dsEvent.Tables.Count <= 0 || dsEvent.Tables[0].Rows.Count <= 0 ? null : FillEventsVO(dsEvent.Tables[0].Rows[0]);
        }

        /// <summary>
        /// Returns an empty list, never null, when the DataSet is null, has no tables or has no
        /// rows; each row is mapped by the DataRow overload.
        /// </summary>
        public IList<EventsVO> FillEventsVO(DataSet dsEvents)
        {
            IList<EventsVO> eventsVOs = new List<EventsVO>();
            if ((dsEvents != null) && (dsEvents.Tables.Count > 0) && (dsEvents.Tables[0].Rows.Count > 0))
            {
                var rows = dsEvents.Tables[0].Rows;
                for (int i = 0; i < rows.Count; i++)
                {
                    eventsVOs.Add(FillEventsVO(rows[i]));
                }
            }
            return eventsVOs;
        }

        /// <summary>
        /// EVENTID, LOGDOCID, PROCESSDATAID, COLDED and EVENTDATE must be non-null, or the
        /// conversions throw. NPROT, CSTAT and DHREGEVENTO are optional and stay at their defaults
        /// when NULL.
        /// </summary>
        public EventsVO FillEventsVO(DataRow drEvents)
        {
            EventsVO eventVO = new EventsVO();

            eventVO.EventID = Convert.ToInt64(drEvents["EVENTID"]);
            eventVO.LogDocid = Convert.ToInt64(drEvents["LOGDOCID"]);
            eventVO.ProcessDataID = Convert.ToInt64(drEvents["PROCESSDATAID"]);
            // Convert.ToBoolean makes any nonzero numeric COLDED true.
            eventVO.Colded = Convert.ToBoolean(drEvents["COLDED"]);
            eventVO.EventDate = Convert.ToDateTime(drEvents["EVENTDATE"]);
            // NSEQ and TPEVENTO go through Convert.ToByte, so stored values must lie between 0 and
            // 255, or an OverflowException is thrown.
            eventVO.NSeq = Convert.ToInt16(Convert.ToByte(drEvents["NSEQ"]));
            eventVO.TpEvento = Convert.ToInt16(Convert.ToByte(drEvents["TPEVENTO"]));
            if (drEvents["NPROT"] != DBNull.Value)
                eventVO.NProt = Convert.ToInt64(drEvents["NPROT"]);
            if (drEvents["CSTAT"] != DBNull.Value)
                eventVO.CStat = Convert.ToInt16(drEvents["CSTAT"]);
            if (drEvents["DHREGEVENTO"] != DBNull.Value)
                eventVO.DHRegEvento = Convert.ToDateTime(drEvents["DHREGEVENTO"]);
            // DOCUMENTLEGACY exists only in queries that join TBPROCESSDATA, so checking for the
            // column lets one mapper serve both query shapes.
            if (drEvents.Table.Columns.Contains("DOCUMENTLEGACY"))
                if (drEvents["DOCUMENTLEGACY"] != DBNull.Value)
                    eventVO.DocumentLegacy = Compression.DeCompress(Convert.ToString(drEvents["DOCUMENTLEGACY"]));

            return eventVO;
        }

        /// <summary>
        /// Reads cStats[0] without checking, so callers must pass at least one code. Example: {135,
        /// 136} gives "(135,136)".
        /// </summary>
        private string BuildList(int[] cStats)
        {
            string sList = "(" + cStats[0].ToString();
            for (int i = 1; i < cStats.Length; i++)
            {
                sList += "," + cStats[i].ToString();
            }
            return sList + ")";
        }

        private string BuildList(EventEnum[] kinds)
        {
            // Returns the list without parentheses, which the callers add. Example: kinds whose
            // numeric values are 2 and 3 give "2,3".
            string sList = kinds[0].GetHashCode().ToString();
            for (int i = 1; i < kinds.Length; i++)
            {
                sList += "," + kinds[i].GetHashCode().ToString();
            }
            return sList;
        }

        /// <summary>
        /// Insere a um lote e vincula processos que estão aptos
        /// </summary>
        public virtual void InsertEventLot(EventProcessorsGroup lotGroup)
        {
            // Creates a lot in Created status, then links every ready processor to it, all on the
            // same connection and transaction.
            string query = @"INSERT INTO TBLOTS
                                (LOTID, JOBID, CREATEDATE, LOTSTATUS)
                           VALUES
                                ({0}LOTID, {0}JOBID, {0}CREATEDATE, {0}LOTSTATUS)";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            // Has the same override requirement as GetNewEventID, since the base GetNewEventLotID
            // throws.
            long NewEventLotID = GetNewEventLotID();
            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);

            param.Add("LOTID", NewEventLotID);
            param.Add("JOBID", lotGroup.Job.id);
            param.Add("CREATEDATE", DateTime.Now);
            param.Add("LOTSTATUS", LotStatus.Created.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, param, false);

            // One TBPROCESSLOTS row is written per ready processor. An empty ReadyProcessors still
            // creates the lot, with no links.
            foreach (IProcessor item in lotGroup.ReadyProcessors)
            {
                query = @"INSERT INTO TBPROCESSLOTS
                            (PROCESSID, LOTID)
                        VALUES
                            ({0}PROCESSID, {0}LOTID)";

                query = String.Format(query, dbProvider.DBParameterPrefix());

                // The parameter collection is reused, so Clear drops the lot's parameters before
                // the link's two are added.
                param.Clear();
                param.Add("PROCESSID", item.ProcessorData.ProcessID);
                param.Add("LOTID", NewEventLotID);

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, param, false);
            }

            // LotId is set only after the lot and every link have been inserted.
            lotGroup.LotId = NewEventLotID;
        }

        /// <summary>
        /// Deletes only the process-to-lot link; the TBLOTS row stays. Both ids are numeric and
        /// written straight into the text.
        /// </summary>
        public virtual void RemoveEventProcessFromLot(long processId, long lotId)
        {
            string query = string.Format("DELETE FROM TBPROCESSLOTS WHERE PROCESSID = {0} AND LOTID = {1}", processId, lotId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, false);
        }

        /// <summary>
        /// Returns every event with this document, type and sequence, whatever its CSTAT, and an
        /// empty list, never null, when there is none.
        /// </summary>
        public List<EventsVO> FindEvents(long logDocId, EventEnum eventType, short nSeq)
        {
            string query = "SELECT * FROM TBEVENT WHERE LOGDOCID = {0} AND TPEVENTO = {1} AND NSEQ = {2}";

            query = string.Format(query, logDocId, eventType.GetHashCode(), nSeq);

            DataSet dsEvent = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query.ToString());

            return dsEvent == null || dsEvent.Tables.Count <= 0 || dsEvent.Tables[0].Rows.Count <= 0 ? new List<EventsVO>() : FillEventsVO(dsEvent).ToList();
        }

        /// <summary>
        /// Returns the highest EVENTID for the document and process data, or 0 when no event
        /// matches.
        /// </summary>
        public long GetEventByLogDocIdAndProcessDataId(long logDocId, long processDataId)
        {
            string query = "SELECT EVENTID FROM TBEVENT WHERE LOGDOCID = {0} AND PROCESSDATAID = {1} ORDER BY EVENTID DESC";

            query = string.Format(query, logDocId, processDataId);

            DataSet dsEvent = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query.ToString());
            
            return dsEvent == null || dsEvent.Tables.Count <= 0 || dsEvent.Tables[0].Rows.Count <= 0 ? 0: Convert.ToInt64(dsEvent.Tables[0].Rows[0]["EVENTID"]);
        }

        /// <summary>
        /// Responsável por trazer os eventos não autorizados.
        /// </summary>
        public List<UnauthorizedEventsManagerVO> FindAllEventsManager(UnauthorizedEventsManagerFilterVO filterData)
        {
            List<UnauthorizedEventsManagerVO> lstEventsManager = new List<UnauthorizedEventsManagerVO>();

            // Job types -1, 1, 4 and 7 use the output ranking, and 6, 9, 10, 11 and 12 use the
            // entry ranking. Any other job type returns an empty list without running a query.
            if (filterData.JobType.IsIn(-1, 1, 4, 7))
                lstEventsManager.AddRange(FindAllEventsManager(filterData, _subQueryActualStatus));
            else if (filterData.JobType.IsIn(6, 9, 10, 11, 12))
                lstEventsManager.AddRange(FindAllEventsManager(filterData, _subQueryActualStatusEntry));

            return lstEventsManager;
        }

        /// <summary>
        /// Builds one statement. The innermost select keeps, for each document, event type and
        /// sequence, the highest EVENTID that passes the filters. It then drops any group whose
        /// document already has an event of that type and sequence with CSTAT 135 or 136. What
        /// remains is joined back to the document and event rows, then sorted and paged.
        /// </summary>
        private List<UnauthorizedEventsManagerVO> FindAllEventsManager(UnauthorizedEventsManagerFilterVO filterData, string subQuery)
        {
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            string sorting = String.Empty;


            // MountWhereClause adds its parameters to this same collection, and its text carries
            // {0} placeholders that the outer Format resolves.
            string where = MountWhereClause(filterData, parameters, filterData.User.JobIdList);
            // The DOC join is needed by the filters and by the grouping. EDOC is a left join, so
            // documents with no entry row stay in the result; MountWhereClause filters on it when
            // JobType is 6.
            string join = @"INNER JOIN TBLOGDOCUMENT DOC ON EVT.LOGDOCID = DOC.LOGDOCID
                                    LEFT JOIN TBENTRYDOCUMENT EDOC ON EVT.LOGDOCID = EDOC.LOGDOCID";
            string paginationClause = string.Empty;
            string subQueryFinal = string.Empty;

            // The KIND column is built per provider so that each picks the document's status with
            // the lowest rank.
            if (DatabaseContext.Instance.Provider is ConnectorOracleProvider)
            {
                // First_Value over the rank order gives the lowest-ranked KIND on every row, and
                // DISTINCT collapses those rows to a single value.
                subQueryFinal =
                    ", (SELECT DISTINCT First_Value(KIND) OVER(ORDER BY(" + subQuery + ")) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = TABLETEMP2.LOGDOCID) KIND";
            }
            else if (DatabaseContext.Instance.Provider is ConnectorSqlServerProvider)
            {
                // TOP 1 after ordering by rank returns the lowest-ranked KIND.
                subQueryFinal =
                   ", (SELECT TOP 1 (KIND) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = TABLETEMP2.LOGDOCID ORDER BY ( " + subQuery +
                   " )) KIND";
            }
            else if (DatabaseContext.Instance.Provider is ConnectorMySqlProvider)
            {
                // MySQL: LIMIT 1 after the same rank.
                subQueryFinal =
                   ", (SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = TABLETEMP2.LOGDOCID ORDER BY ( " + subQuery +
                   " ) LIMIT 1) KIND";
            }

            string strQuery = string.Empty;
            string query = string.Empty;

            // Informix pages with SKIP and FIRST instead of ROW_NUMBER, so its sorting, paging and
            // KIND filter are placed differently.
            if (DatabaseContext.Instance.Provider is ConnectorInformixProvider)
            {
                sorting = SortingCommandInformix(filterData.ListSorting);

                // Example: CurrentPage 3 and PageSize 20 give SKIP 40 FIRST 20, which is rows 41
                // to 60. Page 1 skips 0.
                var skip = ((filterData.CurrentPage - 1) * filterData.PageSize).ToString();

                paginationClause = $" SKIP {skip} FIRST {filterData.PageSize.ToString()}";
                // On Informix the status is applied as a condition in the outer WHERE ({3}) rather
                // than as a select-list column.
                subQueryFinal = " AND TABLERESULT.KIND IN (SELECT KIND FROM (SELECT FIRST 1 KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = TABLERESULT.LOGDOCID)) ORDER BY ( " + subQuery + " )";

                // Placeholders: {0} paging, {1} joins, {2} filter, {3} status condition, {4}
                // sorting.
                strQuery = @"SELECT * 
                        FROM (
                            SELECT {0} TABLERESULT.* 
                            FROM ( 
    		                    SELECT DOC.LOGDOCID, DOC.JOBID, DOC.SERIE, DOC.DOCUMENTNUMBER, DOC.ACCESSKEY, DOC.DOCUMENTSTATUS, EV.EVENTID, 
                                    EV.EVENTDATE, EV.NSEQ, EV.TPEVENTO, EV.CSTAT, DS.KIND  
		                        FROM ( 
		                                SELECT *
                                        FROM (
		            	                        SELECT MAX(EVT.EVENTID) EVENTID, EVT.TPEVENTO, EVT.NSEQ, DOC.LOGDOCID
		                                        FROM    
                            	                    TBEVENT EVT 
                                                {1}
                                                INNER JOIN TBNDDJOB JOB on JOB.ID = DOC.JOBID 
		                                        WHERE (1=1)  {2} 
		                                        GROUP BY DOC.LOGDOCID, EVT.TPEVENTO, EVT.NSEQ
                                        ) TABLETEMP
                                        WHERE TABLETEMP.LOGDOCID NOT IN (SELECT LOGDOCID 
			                                                        FROM TBEVENT
			                                                        WHERE CSTAT IN (135, 136) AND TPEVENTO = TABLETEMP.TPEVENTO AND NSEQ = TABLETEMP.NSEQ)  
		                        )TABLETEMP2
		                        INNER JOIN TBLOGDOCUMENT DOC ON DOC.LOGDOCID = TABLETEMP2.LOGDOCID                                
                                INNER JOIN TBEVENT EV ON EV.LOGDOCID = TABLETEMP2.LOGDOCID AND EV.EVENTID = TABLETEMP2.EVENTID
                                INNER JOIN TBLOGDOCUMENTSTATUS DS ON DS.LOGDOCID = TABLETEMP2.LOGDOCID  	
	                        )TABLERESULT
	                        INNER JOIN TBLOGDOCUMENT DOC ON DOC.LOGDOCID = TABLERESULT.LOGDOCID
                            WHERE (1=1) {3}
                        ) ORDER BY {4}";

                // Two Format passes: the inner one inserts the fragments, and the outer one
                // replaces every {0} those fragments brought in with the provider prefix. A
                // literal brace in any fragment would break the outer pass.
                query = string.Format(string.Format(strQuery, paginationClause, join, where, subQueryFinal, sorting),
                    dbProvider.DBParameterPrefix());
            }
            else
            {
                // The sort text goes inside ROW_NUMBER() OVER, so LINHA numbers the rows 1..n in
                // the requested order before paging.
                sorting = SortingCommand(filterData.ListSorting);

                // Page number and size are sent as typed Int32 parameters, referenced by the
                // paging clause below.
                parameters.Add(dbProvider.CreateParameter("CURRENTPAGE", filterData.CurrentPage, ParameterDirection.Input, DbType.Int32));
                parameters.Add(dbProvider.CreateParameter("PAGESIZE", filterData.PageSize, ParameterDirection.Input, DbType.Int32));

                // Example: CurrentPage 3 and PageSize 20 give LINHA > 40 AND LINHA < 61, which is
                // rows 41 to 60.
                paginationClause =
                    " WHERE LINHA > (({0}CURRENTPAGE - 1) * {0}PAGESIZE) AND LINHA < (({0}CURRENTPAGE - 1) * {0}PAGESIZE + {0}PAGESIZE + 1) ";

                strQuery = @"SELECT * FROM ( 
                                SELECT ROW_NUMBER() OVER ( ORDER BY {0}) LINHA, DOC.LOGDOCID, DOC.JOBID, DOC.SERIE, DOC.DOCUMENTNUMBER, DOC.ACCESSKEY, DOC.DOCUMENTSTATUS, EV.EVENTID, EV.EVENTDATE, EV.NSEQ, EV.TPEVENTO, 
                                       EV.CSTAT {1}
                            FROM ( 
                                    SELECT *
                                    FROM (
		                                SELECT MAX(EVT.EVENTID) EVENTID, EVT.TPEVENTO, EVT.NSEQ, DOC.LOGDOCID
		                                FROM    
                                            TBEVENT EVT 
                                            {2}
                                            INNER JOIN TBNDDJOB JOB on JOB.ID = DOC.JOBID 
		                                WHERE (1=1) {3}
		                                GROUP BY DOC.LOGDOCID, EVT.TPEVENTO, EVT.NSEQ
                                    ) TABLETEMP
                                    WHERE TABLETEMP.LOGDOCID NOT IN (SELECT LOGDOCID 
						                                    FROM TBEVENT
						                                    WHERE CSTAT IN (135, 136) AND TPEVENTO = TABLETEMP.TPEVENTO AND NSEQ = TABLETEMP.NSEQ)
                                )TABLETEMP2                                   
                                INNER JOIN TBLOGDOCUMENT DOC ON DOC.LOGDOCID = TABLETEMP2.LOGDOCID                                
                                INNER JOIN TBEVENT EV ON EV.LOGDOCID = TABLETEMP2.LOGDOCID AND EV.EVENTID = TABLETEMP2.EVENTID
                                ) TABLERESULT {4}";

                // Placeholders: {0} sorting, {1} KIND subquery, {2} joins, {3} filter, {4} paging.
                // The paging text's {0} placeholders are resolved by the outer Format.
                query = string.Format(string.Format(strQuery, sorting, subQueryFinal, join, where, paginationClause),
                    dbProvider.DBParameterPrefix());
            }

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query,
                parameters);

            return FillUnauthorizedEventsManagerVO(ds);
        }

        /// <summary>
        /// Gives the total for paging, using the same joins, filter and grouping as the listing's
        /// inner select but with no paging, sorting or status subquery.
        /// </summary>
        public int CountAllEventsManager(UnauthorizedEventsManagerFilterVO filterData)
        {
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            List<int> jobsPermissioneds = filterData.User.JobIdList;

            string join = @"INNER JOIN TBLOGDOCUMENT DOC ON EVT.LOGDOCID = DOC.LOGDOCID
                                    LEFT JOIN TBENTRYDOCUMENT EDOC ON EVT.LOGDOCID = EDOC.LOGDOCID";

            var where = MountWhereClause(filterData, parameters, jobsPermissioneds);

            string query = @"SELECT COUNT(TABLERESULT.LOGDOCID)
                            FROM (
		                            SELECT MAX(EVT.EVENTID) EVENTID, EVT.TPEVENTO, EVT.NSEQ, DOC.LOGDOCID  
		                            FROM    
                                        TBEVENT EVT 
                                        {0}
                                        INNER JOIN TBNDDJOB JOB on JOB.ID = DOC.JOBID 
		                            WHERE (1=1) {1}
		                            GROUP BY DOC.LOGDOCID, EVT.TPEVENTO, EVT.NSEQ
                                ) TABLERESULT
                            WHERE TABLERESULT.LOGDOCID NOT IN (SELECT LOGDOCID 
						                            FROM TBEVENT
						                            WHERE CSTAT IN (135, 136) AND TPEVENTO = TABLERESULT.TPEVENTO AND NSEQ = TABLERESULT.NSEQ)";

            // The same two-pass formatting as the listing: fragments first, then the provider
            // prefix.
            query = string.Format(string.Format(query, join, where), dbProvider.DBParameterPrefix());

            var result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            // A null scalar result is counted as 0.
            return result != null ? Convert.ToInt32(result) : 0;
        }

        private string SortDirection(string direction)
        {
            // Only "DESC", trimmed and in any case, gives DESC; null, empty or any other text
            // gives ASC, so request text never reaches ORDER BY.
            return string.Equals((direction ?? string.Empty).Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
        }

        /// <summary>
        /// Maps sort keys, in any case, to columns with the DOC and EV aliases of the ROW_NUMBER
        /// query. Unknown keys are skipped, and entries follow the dictionary's enumeration order.
        /// With no sorting requested, the newest event comes first, then the higher LOGDOCID.
        /// </summary>
        private string SortingCommand(Dictionary<string, string> listSorting)
        {
            if (listSorting != null && listSorting.Count > 0)
            {
                List<string> lstSorting = new List<string>();
                foreach (KeyValuePair<string, string> item in listSorting)
                {
                    string direction = SortDirection(item.Value);
                    string field = string.Empty;
                    switch (item.Key.ToLower())
                    {
                        case "serie":
                            field = " DOC.SERIE ";
                            break;
                        case "docnumber":
                            field = " DOC.DOCUMENTNUMBER ";
                            break;
                        case "dest":
                            field = " DOC.DEST ";
                            break;
                        case "eventdate":
                            // The event-date entry adds LOGDOCID as a tie-breaker, and the
                            // direction is then appended to it. Example: "desc" gives "
                            // EV.EVENTDATE DESC, DOC.LOGDOCID DESC".
                            field = $" EV.EVENTDATE {direction}, DOC.LOGDOCID ";
                            break;
                    }
                    // Only recognised keys add an entry.
                    if (!string.IsNullOrEmpty(field)) lstSorting.Add(field + direction);
                }
                return string.Join(",", lstSorting);
            }
            else
                return " EV.EVENTDATE DESC, DOC.LOGDOCID DESC ";
        }

        /// <summary>
        /// Same mapping as SortingCommand, but with unqualified column names, because the Informix
        /// ORDER BY is applied to the outer SELECT * result.
        /// </summary>
        private string SortingCommandInformix(Dictionary<string, string> listSorting)
        {
            if (listSorting != null && listSorting.Count > 0)
            {
                List<string> lstSorting = new List<string>();
                foreach (KeyValuePair<string, string> item in listSorting)
                {
                    string direction = SortDirection(item.Value);
                    string field = string.Empty;
                    switch (item.Key.ToLower())
                    {
                        case "serie":
                            field = " SERIE ";
                            break;
                        case "docnumber":
                            field = " DOCUMENTNUMBER ";
                            break;
                        case "dest":
                            field = " DEST ";
                            break;
                        case "eventdate":
                            field = $" EVENTDATE {direction}, LOGDOCID ";
                            break;
                    }
                    if (!string.IsNullOrEmpty(field)) lstSorting.Add(field + direction);
                }
                return string.Join(",", lstSorting);
            }
            else
                return " EVENTDATE DESC, LOGDOCID DESC ";
        }

        /// <summary>
        /// Returns a chain of conditions, each starting with AND, and adds their parameters to the
        /// collection passed in. The {0} prefix placeholders are left for the caller's Format pass.
        /// </summary>
        private string MountWhereClause(UnauthorizedEventsManagerFilterVO filter, DataBaseParameters parameters,
            List<int> jobsPermissioneds)
        {
            string where = string.Empty;
            LogDocumentStatusEnum Status = (LogDocumentStatusEnum)filter.Status;
            where = where + " AND EVT.TPEVENTO IN (" + string.Join(",", _kindsAllowReprocessEventList) + ") ";

            if (!string.IsNullOrWhiteSpace(filter.DocKey))
            {
                where += GetFilterByDocumentKey(filter.DocKey, "DOC");
            }
            if (!string.IsNullOrWhiteSpace(filter.DocNumber))
            {
                // A colon means a range: the parts are parsed, sorted, and the first and last
                // become the bounds. Example: "50:10" gives 10 to 50. With more than two parts,
                // only the smallest and largest are used, and non-numeric parts throw.
                if (filter.DocNumber.Contains(':'))
                {
                    var list = filter.DocNumber.Split(':').Select(x => Convert.ToInt32(x)).OrderBy(x => x).ToList();
                    where += " and (DOC.DOCUMENTNUMBER >= {0}FIRSTDOCNUMBER AND DOC.DOCUMENTNUMBER <= {0}LASTDOCNUMBER) ";
                    parameters.Add(dbProvider.CreateParameter("FIRSTDOCNUMBER", list.First(), ParameterDirection.Input, DbType.Int32));
                    parameters.Add(dbProvider.CreateParameter("LASTDOCNUMBER", list.Last(), ParameterDirection.Input, DbType.Int32));
                }
                else
                {
                    // Otherwise the value is split on semicolons, and each part gets its own
                    // parameter (DOCNUMBER0, DOCNUMBER1...), joined with OR. Example: "10;12"
                    // gives DOCUMENTNUMBER = DOCNUMBER0 or DOCUMENTNUMBER = DOCNUMBER1.
                    List<string> splitDocNumber = new List<string>();

                    if (filter.DocNumber.Contains(";"))
                        splitDocNumber = filter.DocNumber.Split(';').ToList();
                    else
                        splitDocNumber.Add(filter.DocNumber);

                    var arraySplitDocNumber = splitDocNumber.ToArray();

                    if (arraySplitDocNumber.Length != 0)
                    {
                        where += " and ( ";

                        for (int i = 0; i < arraySplitDocNumber.Length; i++)
                        {
                            // Each part is passed as a string with DbType.Int32.
                            parameters.Add(dbProvider.CreateParameter("DOCNUMBER" + i.ToString(), arraySplitDocNumber[i], ParameterDirection.Input, DbType.Int32));
                            where += " DOC.DOCUMENTNUMBER = {0}DOCNUMBER" + i.ToString();
                            if (i < arraySplitDocNumber.Length - 1)
                                where += " or ";
                        }

                        where += " ) ";
                    }
                }
            }

            if (!string.IsNullOrEmpty(filter.Dest))
            {
                // With JobType 6 the text is matched as a CNPJ against EDOC. Otherwise it is a
                // substring match on DOC.DEST, with % on both sides.
                if (filter.JobType == 6) //Busca do CNPJ na aba Eventos
                    where += " AND " + CreateCNPJFilterWhere(filter.Dest, parameters, "EDOC");
                else
                {
                    parameters.Add(dbProvider.CreateParameter("DEST", "%" + filter.Dest + "%", ParameterDirection.Input, DbType.String));
                    where += " AND DOC.DEST LIKE {0}DEST ";
                }
            }
            // A blank Serie or "-1" adds no filter; other negative numbers are skipped by the >= 0
            // check, and non-numeric text throws in Convert.ToInt16.
            if (!string.IsNullOrWhiteSpace(filter.Serie) && filter.Serie != "-1")
            {
                if (Convert.ToInt16(filter.Serie) >= 0)
                {
                    parameters.Add(dbProvider.CreateParameter("SERIE",
                        filter.Serie,
                        ParameterDirection.Input,
                        DbType.Int16));
                    where += " and DOC.SERIE = {0}SERIE ";

                }
            }
            // ERPControl is compared upper-cased, for an exact match.
            if (!string.IsNullOrWhiteSpace(filter.ERPControl))
            {
                parameters.Add(dbProvider.CreateParameter("ERPCONTROL",
                    filter.ERPControl.ToUpper(),
                    ParameterDirection.Input,
                    DbType.String));
                where += " and DOC.ERPCONTROL = {0}ERPCONTROL ";
            }
            // A JobId of zero or less adds no job filter.
            if (filter.JobId > 0)
            {
                parameters.Add(dbProvider.CreateParameter("JOBID",
                    filter.JobId,
                    ParameterDirection.Input,
                    DbType.Int64));
                where += " and DOC.JOBID = {0}JOBID ";
            }
            // -1 excludes job kinds 6, 9, 10, 11 and 12, 6 includes all of them, and any other
            // value must match JOB.KIND exactly.
            switch (filter.JobType)
            {                    
                case -1:
                    where += " and JOB.KIND NOT IN (6, 9, 10, 11, 12) "; // Anula a consulta dos TIPOS Entradas
                    break;
                case 6:
                    where += " and JOB.KIND IN (6, 9, 10, 11, 12) "; //Busca qualquer tipo de Entradas
                    break;
                default:
                    parameters.Add(dbProvider.CreateParameter("JOBTYPE",
                       filter.JobType,
                       ParameterDirection.Input,
                       DbType.Int64));
                    where += " and JOB.KIND = {0}JOBTYPE ";
                    break;
            }
            //Filtra pelo JOBS que o usuario possui acesso.
            if (jobsPermissioneds.Count > 0)
            {
                // The job-access restriction is added only when the user has job ids; an empty
                // list adds none. The IN list text comes from uIO.ConcatJobIdIn.
                string createdJobs = uIO.ConcatJobIdIn(jobsPermissioneds, "JOB.ID");
                where += string.Format(" and (JOB.ID IN (" + createdJobs + ")) ");
            }

            // The date range is always applied, inclusive at both ends, so both dates must be set.
            parameters.Add(dbProvider.CreateParameter("STARTDATE",
                                                      filter.StartDate,
                                                      ParameterDirection.Input,
                                                      DbType.DateTime));
            parameters.Add(dbProvider.CreateParameter("ENDDATE",
                                                      filter.EndDate,
                                                      ParameterDirection.Input,
                                                      DbType.DateTime));
            where += " and EVT.EVENTDATE >= {0}STARTDATE AND EVT.EVENTDATE <= {0}ENDDATE ";

            // The parameters are prefixed "DOC", so they cannot clash with the "EDOC" ones the
            // Dest branch may have added to the same command.
            if (!string.IsNullOrEmpty(filter.CNPJ))
            {
                where += " AND " + CreateCNPJFilterWhere(filter.CNPJ, parameters, "DOC");
            }

            where += " AND HIDDEN = 0 ";

            // Status 21 keeps every allowed event type. Any other value narrows the result to that
            // one TPEVENTO and also excludes 30 to 33.
            if (filter.Status != 21)
            {
                parameters.Add(dbProvider.CreateParameter("TPEVENTO",
                                                       filter.Status,
                                                       ParameterDirection.Input,
                                                       DbType.Int16));
                where += " and EVT.TPEVENTO = {0}TPEVENTO ";

                #region [DANFSE]
                where += " and EVT.TPEVENTO NOT IN (30,31,32,33)"; //NFSe
                #endregion
            }
            // The same range and semicolon-list rules as DocNumber, applied to EVT.CSTAT with
            // parameters FIRSTCSTAT, LASTCSTAT and CSTAT0, CSTAT1 and so on.
            if (!string.IsNullOrWhiteSpace(filter.Cstat))
            {
                if (filter.Cstat.Contains(':'))
                {
                    var list = filter.Cstat.Split(':').Select(x => Convert.ToInt32(x)).OrderBy(x => x).ToList();
                    where += " and (EVT.CSTAT >= {0}FIRSTCSTAT AND EVT.CSTAT <= {0}LASTCSTAT) ";
                    parameters.Add(dbProvider.CreateParameter("FIRSTCSTAT", list.First(), ParameterDirection.Input, DbType.Int32));
                    parameters.Add(dbProvider.CreateParameter("LASTCSTAT", list.Last(), ParameterDirection.Input, DbType.Int32));
                }
                else
                {
                    List<string> cStatList = new List<string>();

                    if (filter.Cstat.Contains(";"))
                        cStatList = filter.Cstat.Split(';').ToList();
                    else
                        cStatList.Add(filter.Cstat);

                    var arrayCStatList = cStatList.ToArray();

                    if (arrayCStatList.Length != 0)
                    {
                        where += " and ( ";

                        for (int i = 0; i < arrayCStatList.Length; i++)
                        {
                            parameters.Add(dbProvider.CreateParameter("CSTAT" + i.ToString(), arrayCStatList[i], ParameterDirection.Input, DbType.Int32));
                            where += " EVT.CSTAT = {0}CSTAT" + i.ToString();
                            if (i < arrayCStatList.Length - 1)
                                where += " or ";
                        }

                        where += " ) ";
                    }
                }
            }

            return where;
        }

        /// <summary>
        /// Reads a KIND column, so the query must supply one through the status subquery.
        /// </summary>
        private List<UnauthorizedEventsManagerVO> FillUnauthorizedEventsManagerVO(DataSet ds)
        {
            List<UnauthorizedEventsManagerVO> list = new List<UnauthorizedEventsManagerVO>();

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                UnauthorizedEventsManagerVO unauthorizedEventsManagerVO = new UnauthorizedEventsManagerVO();
                unauthorizedEventsManagerVO.EventId = GetLong(row["EVENTID"]);
                unauthorizedEventsManagerVO.LogDocId = GetLong(row["LOGDOCID"]);
                unauthorizedEventsManagerVO.JobId = GetLong(row["JOBID"]);
                unauthorizedEventsManagerVO.Serie = Convert.ToString(row["SERIE"]);
                unauthorizedEventsManagerVO.Kind = (LogDocumentStatusEnum)Convert.ToInt32(row["KIND"]);
                unauthorizedEventsManagerVO.DocNumber = Convert.ToString(row["DOCUMENTNUMBER"]);
                // The document key is put together by HelperXml from the row's columns.
                unauthorizedEventsManagerVO.DocKey = HelperXml.GetCompleteDocumentKey(row);
                // A NULL EVENTDATE becomes DateTime.MinValue.
                unauthorizedEventsManagerVO.EventDate = row["EVENTDATE"] == null || (row["EVENTDATE"] is DBNull)
                    ? DateTime.MinValue : Convert.ToDateTime(row["EVENTDATE"]);
                unauthorizedEventsManagerVO.Sequence = Convert.ToInt16(row["NSEQ"]);
                unauthorizedEventsManagerVO.TypeEventEnum = (EventEnum)Convert.ToInt16(row["TPEVENTO"]);

                // The key's prefix chooses the message factory: "NFe" gives NFe, "CTe" gives CTe,
                // and anything else gives Geral.
                MessageFactoryType MessageFactoryType = unauthorizedEventsManagerVO.DocKey.StartsWith("NFe")
                     ? MessageFactoryType.NFe
                     : unauthorizedEventsManagerVO.DocKey.StartsWith("CTe") ? MessageFactoryType.CTe : MessageFactoryType.Geral;

                // Rejection is null when CSTAT is NULL, and otherwise "code - description". Each
                // row with a CSTAT costs one more query in FindMsgDescriptionByCode.
                unauthorizedEventsManagerVO.Rejection = row["CSTAT"] == null || (row["CSTAT"] is DBNull) ? null :
                    string.Format("{0} - {1}", row["CSTAT"], FindMsgDescriptionByCode(unauthorizedEventsManagerVO.LogDocId, GetInt(row["CSTAT"]), MessageFactoryType));
                list.Add(unauthorizedEventsManagerVO);
            }
            return list;
        }

        /// <summary>
        /// Returns the newest non-empty description (highest MSGID first) logged for this code on
        /// the document, and falls back to the factory's text for the code when there is none.
        /// </summary>
        public string FindMsgDescriptionByCode(long logDocId, int code, JalvaTec.eFormsMessages.MessageFactoryType messageType)
        {
            string strQuery = @"SELECT 
										MSGDESCRIPTION
						   FROM 
										TBLOGDOCMESSAGE
						   where 
										MSGCODE = {0}MSGCODE and LOGDOCID = {0}LOGDOCID
                           ORDER BY MSGID DESC";

            strQuery = String.Format(strQuery, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("MSGCODE", code);
            parameters.Add("LOGDOCID", logDocId);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strQuery, parameters);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (!string.IsNullOrEmpty(row["MSGDESCRIPTION"].ToString()))
                    return row["MSGDESCRIPTION"].ToString();                
            }

            // Reached only when no stored description exists, or all stored ones are empty.
            return MessageFactory.MessageFactories[messageType].GetMessage(code);
        }

        /// <summary>
        /// Traz os processos dos eventos informados
        /// </summary>
        /// <param name="documentIds">Ids dos eventos para fazer a consulta</param>
        public List<UnauthorizedEventsForActionVO> FindAllEventsForActions(long[] documentIds)
        {
            // Only TBPROCESS rows of these processor kinds are returned; an event whose process is
            // of another kind yields no row.
            List<int> processors = new List<int>();

            #region [ CTe ]
            processors.Add(ProcessorEnum.CTeCancEvent.GetHashCode());
            processors.Add(ProcessorEnum.CTeCCeEvent.GetHashCode());
            processors.Add(ProcessorEnum.CTeMultimodalEvent.GetHashCode());
            processors.Add(ProcessorEnum.CTeDeliveryReceiptEvent.GetHashCode());
            processors.Add(ProcessorEnum.CTeCancDeliveryReceiptEvent.GetHashCode());
            processors.Add(ProcessorEnum.CTeInsuccessEvent.GetHashCode());
            processors.Add(ProcessorEnum.CTeInsuccessEventLot.GetHashCode());
            processors.Add(ProcessorEnum.CTeCancelInsuccessEvent.GetHashCode());
            processors.Add(ProcessorEnum.CTeCancelInsuccessEventLot.GetHashCode());
            processors.Add(ProcessorEnum.CTeCancelServiceDeliveryInDisagreementEvent.GetHashCode());
            processors.Add(ProcessorEnum.CTeCancelServiceDeliveryInDisagreementEventLot.GetHashCode());
            processors.Add(ProcessorEnum.CTeServiceDeliveryInDisagreementEvent.GetHashCode());
            processors.Add(ProcessorEnum.CTeServiceDeliveryInDisagreementEventLot.GetHashCode());
            processors.Add(ProcessorEnum.CTePaymentLinkEvent.GetHashCode());
            processors.Add(ProcessorEnum.CTePaymentLinkEventLot.GetHashCode());
            processors.Add(ProcessorEnum.CTeCancelPaymentLinkEvent.GetHashCode());
            processors.Add(ProcessorEnum.CTeCancelPaymentLinkEventLot.GetHashCode());
            #endregion

            #region [ MDFe ]
            processors.Add(ProcessorEnum.MDFeCancelEvent.GetHashCode());
            processors.Add(ProcessorEnum.MDFeCancelEventLot.GetHashCode());
            processors.Add(ProcessorEnum.MDFeCloseEvent.GetHashCode());
            processors.Add(ProcessorEnum.MDFeCloseEventLot.GetHashCode());
            processors.Add(ProcessorEnum.MDFeConductorInclusionEvent.GetHashCode());
            processors.Add(ProcessorEnum.MDFeTransportPaymentEvent.GetHashCode());
            processors.Add(ProcessorEnum.MDFeOperationConfirmEvent.GetHashCode());
            processors.Add(ProcessorEnum.MDFePaymentAlterationEvent.GetHashCode());
            processors.Add(ProcessorEnum.MDFeDFeInclusionEvent.GetHashCode());
            processors.Add(ProcessorEnum.MDFeConductorInclusionEventLot.GetHashCode());
            #endregion

            #region [ NFe ]
            processors.Add(ProcessorEnum.NFeCCe.GetHashCode());
            processors.Add(ProcessorEnum.NFeCCeLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeCancelEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeCancelEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeRequestOfExtensionFirstTimeEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeRequestOfExtensionSecondTimeEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeResponseOfRequestOfExtensionFirstTimeEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeResponseOfRequestOfExtensionSecondTimeEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeResponseOfCancelOfRequestOfExtensionFirstTimeEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeResponseOfCancelOfRequestOfExtensionSecondTimeEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeOperationConfirmEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeOperationConfirmEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeOperationKnowledgeEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeOperationKnowledgeEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeOperationUnknownEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeOperationUnknownEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeOperationNotConfirmedEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeOperationNotConfirmedEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeInterestedPlayer.GetHashCode());
            processors.Add(ProcessorEnum.NFeDeliveryReceiptEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeCancelOfDeliveryReceiptEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeFinancialConciliationEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeFinancialConciliationEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeCancelFinancialConciliationEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeCancelFinancialConciliationEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeInsuccessEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeInsuccessEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeCancelInsuccessEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeCancelInsuccessEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeGenericCancellationEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeGenericCancellationEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeEffectivePaymentEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeEffectivePaymentEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeImportALCZFMEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeImportALCZFMEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeLossOrTheftBySupplierEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeLossOrTheftBySupplierEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeNoSupplyWithAdvancePaymentEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeNoSupplyWithAdvancePaymentEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFePresumedCreditAppropriationEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFePresumedCreditAppropriationEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeLossOrTheftByAcquirerEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeLossOrTheftByAcquirerEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeDebitAcceptanceByCreditNoteEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeDebitAcceptanceByCreditNoteEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeItemImmobilizationEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeItemImmobilizationEventLot.GetHashCode());

            processors.Add(ProcessorEnum.NFeFuelCreditAppropriationEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeFuelCreditAppropriationEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeDependentActivityCreditAppropriationEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeDependentActivityCreditAppropriationEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeIBSTransferEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeIBSTransferEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeCBSTransferEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeCBSTransferEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFeUpdateEstimatedDeliveryDateEvent.GetHashCode());
            processors.Add(ProcessorEnum.NFeUpdateEstimatedDeliveryDateEventLot.GetHashCode());
            processors.Add(ProcessorEnum.NFePaymentLinkEvent.GetHashCode());
            #endregion

            // documentIds are matched against EVT.EVENTID and written into the text as numbers.
            // One event can produce several rows if several matching processes share its
            // PROCESSDATAID.
            string strQuery = @"SELECT PRO.PROCESSID, PRO.LOGDOCID, PRO.JOBID, JOB.KIND JOBKIND, EVT.EVENTID
                           FROM 
                                TBPROCESS PRO 
                                INNER JOIN TBEVENT EVT ON EVT.PROCESSDATAID = PRO.PROCESSDATAID
                                INNER JOIN TBNDDJOB JOB ON JOB.ID = PRO.JOBID
                           WHERE 
                                EVT.EVENTID IN(" + string.Join(",", documentIds) + ") AND PRO.KIND IN (" + string.Join(",", processors) + ")";

            strQuery = string.Format(strQuery, dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strQuery);
            List<UnauthorizedEventsForActionVO> listaRetorno = new List<UnauthorizedEventsForActionVO>();

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                listaRetorno.Add(new UnauthorizedEventsForActionVO
                {
                    EventId = GetLong(row["EVENTID"]),
                    ProcessId = GetLong(row["PROCESSID"]),
                    LogodocID = GetLong(row["LOGDOCID"]),
                    JobId = GetLong(row["JOBID"]),
                    JobKind = (TorrelioJobType)Convert.ToInt32(row["JOBKIND"]),
                });
            }


            return listaRetorno;
        }

        /// <summary>
        /// Método para definir se a aba de Não autorizados da tela de Atividade Operacional será exibida.   
        /// </summary>
        public virtual bool AllowDisplayTabUnauthorizedEvents()
        {
            // Always true here; it is virtual so a subclass can return a different answer.
            return true;
        }

        /// <summary>
        /// True when the document identified by the key has an event of this type with CSTAT 135,
        /// 136 or 573.
        /// </summary>
        public bool HasStatus(string key, EventEnum eventType)
        {
            string empCod;
            string model;
            string serie;
            string docNumber;
            string emissionType;
            // HelperXml splits the key into these fields.
            HelperXml.GetDocumentNumberFields(key, out empCod, out model, out serie,
                out docNumber, out emissionType);
            var paramCnpjAlfa = HelperXml.GetParamsCNPJAlfa(empCod);
            string query = @"SELECT COUNT(*) 
                   FROM TBEVENT EV INNER JOIN TBLOGDOCUMENT DOC ON EV.LOGDOCID = DOC.LOGDOCID
                   WHERE DOC.MODEL = {0}MODEL AND
                         DOC.SERIE = {0}SERIE AND
                         DOC.DOCUMENTNUMBER = {0}DOCUMENTNUMBER AND
                         DOC.EMISSIONTYPE = {0}EMISSIONTYPE AND 
                         DOC.CNPJEMITBASE = {0}CNPJEMITBASE AND 
                         DOC.CNPJEMITORDEM = {0}CNPJEMITORDEM AND 
                         DOC.CNPJEMITDV = {0}CNPJEMITDV AND
                         EV.TPEVENTO = {0}TPEVENTO AND 
                         EV.CSTAT IN (135,136,573)";

            query = string.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // Blank model, serie or number is sent as 0.
            parameters.Add("MODEL", string.IsNullOrWhiteSpace(model) ? 0 : Convert.ToInt16(model));
            parameters.Add("SERIE", string.IsNullOrWhiteSpace(serie) ? 0 : Convert.ToInt16(serie));
            parameters.Add("DOCUMENTNUMBER", string.IsNullOrWhiteSpace(docNumber) ? 0 : Convert.ToInt64(docNumber));
            parameters.Add("EMISSIONTYPE", Convert.ToInt16(emissionType));
            parameters.Add("TPEVENTO", eventType.GetHashCode());
            // A missing CNPJ part is sent as NULL, and an equals comparison with NULL never
            // matches, so such a key returns false.
            parameters.Add("CNPJEMITBASE", paramCnpjAlfa == null || paramCnpjAlfa.CnpjBase == null ? (object)DBNull.Value : paramCnpjAlfa.CnpjBase.Value);
            parameters.Add("CNPJEMITORDEM", paramCnpjAlfa == null || paramCnpjAlfa.CnpjOrdem == null ? (object)DBNull.Value : paramCnpjAlfa.CnpjOrdem.Value);
            parameters.Add("CNPJEMITDV", paramCnpjAlfa == null || paramCnpjAlfa.CnpjDv == null ? (object)DBNull.Value : Convert.ToInt32(paramCnpjAlfa.CnpjDv.Value));

            var count = int.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, parameters).ToString());

            return count > 0;
        }

        /// <summary>
        /// Busca o evento para fazer o ajuste
        /// </summary>
        /// <param name="key">Chave do documento dos eventos</param>
        /// <param name="jobId">Id do job em que o evento esta</param>
        /// <param name="eventKind">Tipo do evento</param>
        public EventToAdjustVO FindEventToAdjust(string key, long jobId, EventEnum eventKind)
        {
            // Only these four kinds are mapped; any other kind leaves processKind at 0 for the
            // PROCESSID subquery.
            long processKind = 0;
            switch (eventKind)
            {
                case EventEnum.NFeOperationKnowledge:
                    processKind = ProcessorEnum.NFeOperationKnowledgeEvent.GetHashCode();
                    break;
                case EventEnum.NFeOperationConfirm:
                    processKind = ProcessorEnum.NFeOperationConfirmEvent.GetHashCode();
                    break;
                case EventEnum.NFeOperationUnknown:
                    processKind = ProcessorEnum.NFeOperationUnknownEvent.GetHashCode();
                    break;
                case EventEnum.NFeOperationNotConfirmed:
                    processKind = ProcessorEnum.NFeOperationNotConfirmedEvent.GetHashCode();
                    break;
            }

            // Finds events of this kind in the job, for the document the key identifies, whose
            // CSTAT is not 135 or 136. A NULL CSTAT also fails NOT IN. Each row's PROCESSID comes
            // from the TBPROCESS row of the mapped kind that shares its PROCESSDATAID.
            var query = @"SELECT 
	                        EVT.EVENTID,
	                        EVT.LOGDOCID,
	                        EVT.PROCESSDATAID,
	                        (SELECT PROCESSID FROM TBPROCESS WHERE PROCESSDATAID = EVT.PROCESSDATAID AND KIND = {0}PROCESSKIND) PROCESSID
                        FROM 
	                        TBLOGDOCUMENT LOGDOC
                        INNER JOIN 
	                        TBEVENT EVT ON EVT.LOGDOCID = LOGDOC.LOGDOCID
                        WHERE 
	                        JOBID = {0}JOBID" + GetFilterByDocumentKey(key, "LOGDOC") + @"AND EVT.TPEVENTO = {0}TPEVENTO
	                        AND CSTAT NOT IN (135, 136)
                            ORDER BY EVENTID DESC";

            query = string.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("PROCESSKIND", processKind);
            parameters.Add("JOBID", jobId);
            parameters.Add("TPEVENTO", eventKind.GetHashCode());

            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            // Returns null when no event is waiting for adjustment.
            if (ds.Tables[0].Rows.Count == 0)
                return null;
            // Row 0 is the newest, because the rows are ordered by EVENTID DESC.
            const int RegistroMaisRecente = 0;
            var dr = ds.Tables[0].Rows[RegistroMaisRecente];
            var eventToAdjust = new EventToAdjustVO
            {
                EventId = Convert.ToInt64(dr["EVENTID"]),
                LogDocId = Convert.ToInt64(dr["LOGDOCID"]),
                ProcessDataId = Convert.ToInt64(dr["PROCESSDATAID"]),
                ProcessId = Convert.ToInt64(dr["PROCESSID"]),
            };

            return eventToAdjust;
        }

        /// <summary>
        /// Returns AND conditions for the document a 44-character key identifies, with the values
        /// written in as literals. It returns an empty string when the key is empty, is not 44
        /// characters after its prefix is removed, or when the CNPJ cannot be parsed.
        /// </summary>
        protected string GetFilterByDocumentKey(string documentKey, string tableAlias)
        {
            if (string.IsNullOrEmpty(documentKey))
                return string.Empty;

            documentKey = documentKey.RemoveDocumentKeyPrefix();

            if (documentKey.Length != 44)
                return string.Empty;

            // Positions in the key: 6 to 19 (14 characters) for the CNPJ, 20 to 21 model, 22 to 24
            // serie, 25 to 33 number, 34 emission type. Non-digits in the numeric parts throw.
            var cnpj = HelperXml.GetParamsCNPJAlfa(documentKey.Substring(6, 14));
            var model = Convert.ToInt32(documentKey.Substring(20, 2));
            var serie = Convert.ToInt32(documentKey.Substring(22, 3));
            var docNumber = Convert.ToInt64(documentKey.Substring(25, 9));
            var emissionType = Convert.ToInt32(documentKey.Substring(34, 1));

            var sb = new StringBuilder();
            if (cnpj != null)
            {
                sb.AppendLine(string.Format(" AND {0}.CNPJEMITBASE = {1}", tableAlias, cnpj.CnpjBase));
                sb.AppendLine(string.Format(" AND {0}.CNPJEMITORDEM = {1}", tableAlias, cnpj.CnpjOrdem));
                sb.AppendLine(string.Format(" AND {0}.CNPJEMITDV = {1}", tableAlias, cnpj.CnpjDv));
            }
            else
                return string.Empty;

            // Each condition ends with a line break except the last, so text the caller appends
            // directly after it continues on the same line.
            sb.AppendLine(string.Format(" AND {0}.DOCUMENTNUMBER = {1}", tableAlias, docNumber));
            sb.AppendLine(string.Format(" AND {0}.SERIE = {1}", tableAlias, serie));
            sb.AppendLine(string.Format(" AND {0}.EMISSIONTYPE = {1}", tableAlias, emissionType));
            sb.Append(string.Format(" AND {0}.MODEL = {1}", tableAlias, model));

            return sb.ToString();
        }

        /// <summary>
        /// Atualiza o evento que foi ajustado para poder envia-lo
        /// </summary>
        public void UpdateEventAdjusted(EventToAdjustVO adjustedEvent)
        {
            // Overwrites these five columns on every call. Unlike UpdateEvent, it has no CSTAT
            // guard.
            var query = @"UPDATE TBEVENT SET NSEQ = {0}NSEQ, NPROT = {0}NPROT, EVENTDATE = {0}EVENTDATE, CSTAT = {0}CSTAT, DHREGEVENTO = {0}DHREGEVENTO WHERE EVENTID = {0}EVENTID";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            var param = new DataBaseParameters(DatabaseContext.Instance.Provider);

            param.Add("NSEQ", adjustedEvent.NSeq);
            param.Add("NPROT", adjustedEvent.NProt);
            param.Add("EVENTDATE", adjustedEvent.EventDate);
            param.Add("CSTAT", adjustedEvent.CStat);
            param.Add("DHREGEVENTO", adjustedEvent.DHRegEvento);
            param.Add("EVENTID", adjustedEvent.EventId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, param, false);
        }

        /// <summary>
        /// Returns three equality conditions with no leading AND, so callers add " AND "
        /// themselves; MountWhereClause only calls this with a non-empty CNPJ.
        /// </summary>
        protected string CreateCNPJFilterWhere(string cnpj, DataBaseParameters parameters, string alias = null)
        {
            if (string.IsNullOrEmpty(cnpj))
                return string.Empty;

            // The CNPJ is split into three nullable parts, which become the three parameters
            // below.
            var paramCnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);

            // Example: alias "EDOC" gives "EDOC.CNPJEMITBASE = {0}EDOCCNPJEMITBASE", and likewise
            // for the other two columns.
            var tableAlias = string.IsNullOrEmpty(alias) ? string.Empty : alias + ".";

            // The parameter names carry the alias, so a single command can hold one of these
            // filters per alias. A missing CNPJ part is sent as NULL.
            var paramPrefix = string.IsNullOrEmpty(alias) ? string.Empty : alias;
            parameters.Add(dbProvider.CreateParameter(paramPrefix + "CNPJEMITBASE",
                                    paramCnpjAlfa.CnpjBase.HasValue ? (object)paramCnpjAlfa.CnpjBase.Value : DBNull.Value,
                                    ParameterDirection.Input, DbType.Int64));
            parameters.Add(dbProvider.CreateParameter(paramPrefix + "CNPJEMITORDEM",
                                    paramCnpjAlfa.CnpjOrdem.HasValue ? (object)paramCnpjAlfa.CnpjOrdem.Value : DBNull.Value,
                                    ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter(paramPrefix + "CNPJEMITDV",
                                    paramCnpjAlfa.CnpjDv.HasValue ? (object)(int)paramCnpjAlfa.CnpjDv.Value : DBNull.Value,
                                    ParameterDirection.Input, DbType.Int16));

            string where = tableAlias + @"CNPJEMITBASE  = {0}" + paramPrefix + @"CNPJEMITBASE 
                            AND " + tableAlias + @"CNPJEMITORDEM = {0}" + paramPrefix + @"CNPJEMITORDEM 
                            AND " + tableAlias + @"CNPJEMITDV = {0}" + paramPrefix + @"CNPJEMITDV";

            return where;
        }

        /// <summary>
        /// The document's cancellation as its events tell it: a cancellation event SEFAZ registered (cStat 135, 136
        /// or 155) makes it cancelled, with that event's cStat. No event annuls a document (the annulment is a
        /// document of its own), so Annulment comes back inactive.
        /// </summary>
        public void FindEventVOStatusByLogDocID(long logDocId, out CStatStatus cancelled, out CStatStatus annulment)
        {
            // Both out values are set first, so they are assigned even when no cancellation is
            // found.
            cancelled = false;
            annulment = false;
            // FindEventByLog orders by DHREGEVENTO, so LastOrDefault takes the last matching
            // cancellation in that order.
            EventsVO cancelEvent = FindEventByLog(logDocId, 135, 136, 155)
                .LastOrDefault(e => ((EventEnum)e.TpEvento).IsEqualsAny(EventEnum.NFeCanc, EventEnum.NFCeCanc, EventEnum.CTeCanc, EventEnum.MDFeCancel));
            // CStat.Value cannot be null here, because the IN filter excludes rows with a NULL
            // CSTAT.
            if (cancelEvent != null)
                cancelled = new CStatStatus(true, cancelEvent.CStat.Value);
        }
    }
}
