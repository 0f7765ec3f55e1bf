/*
 * Reads the log-document, status, process, event and process-data tables to find the documents and
 * events that a cold sync run must send, and loads their stored XML. GetInputDocumentsToSync and
 * GetEventsToSync fill a dictionary the caller owns, keyed by document key or by event id
 * attribute, so repeated rows and repeated calls merge into one ColdSyncItemVO per key. Those
 * items are later passed to GetColdSyncItemDocument or GetColdSyncItemEventDocument, which fetch
 * the compressed XML through the ProcessIds or ProcessDataId set during collection, so collection
 * must run first. GetOutputDocumentsToSync builds its own list per job, and every query runs on
 * the inherited connection and transaction.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Util;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.Core
{
    /// <summary>
    /// Holds no state of its own: each method builds SQL, runs it through DataBaseHelper on the
    /// base class's dbConnection and dbTransaction, and maps the rows onto value objects.
    /// </summary>
    public class AbstractColdSyncDAOImpl : JalvaTec.Services.DAO.AbstractDAOImpl, IColdSyncDAO, JalvaTec.Core.DAO.IDatabaseDAO
    {

        /// <summary>
        /// MIN over an empty table returns NULL, which arrives as DBNull; that case maps to 1 Jan
        /// of year 1 so callers get a sentinel date instead of a Convert exception.
        /// </summary>
        public DateTime GetMinDocumentDate()
        {
            string cmdText = "SELECT MIN(EMISSIONDATE) FROM TBLOGDOCUMENT";

            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, cmdText);

            return result == DBNull.Value ?
                new DateTime(1, 1, 1) :
                Convert.ToDateTime(result);
        }

        /// <summary>
        /// Same empty-table rule as the document query: no events gives 1 Jan of year 1.
        /// </summary>
        public DateTime GetMinEventDate()
        {
            string cmdText = "SELECT MIN(EVENTDATE) FROM TBEVENT";

            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, cmdText);

            return result == DBNull.Value ?
                new DateTime(1, 1, 1) :
                Convert.ToDateTime(result);
        }

        /// <summary>
        /// Obtém os documentos autorizados/cancelados do Job no período informado
        /// </summary>
        /// <param name="filter">O filtro.</param>
        public void GetInputDocumentsToSync(int jobID, ColdSyncFilter filter, IDictionary<String, ColdSyncItemVO> documentsToSync)
        {
            // Each status is written into the SQL as its GetHashCode value, comma-joined; two
            // statuses hashing to 3 and 5 give "3,5" inside the IN list.
            var strStatus = string.Join(",", filter.StatusToSearch.Select(x => x.GetHashCode()));

            // The TS1 join yields one row per matching status, so a document can appear several
            // times; the LEFT JOIN on TS2 with "IS NULL" drops any document that has a status row
            // of kind 140. Ordering by LOGDOCID and then TP.KIND keeps a document's rows together
            // in process-kind order, which the cancelled branch below depends on when it reads an
            // OperationType left by an earlier row.
            string cmdText = string.Format(@"SELECT TL.LOGDOCID, TS1.KIND, TS1.PROCESSID, TL.ACCESSKEY, TP.PROCESSDATAID, TP.KIND AS KINDPROCESS
	                                     FROM TBLOGDOCUMENT TL
	                                     INNER JOIN TBLOGDOCUMENTSTATUS TS1 ON TS1.LOGDOCID = TL.LOGDOCID AND TS1.KIND IN (" + strStatus + @")
                                         LEFT JOIN TBLOGDOCUMENTSTATUS TS2 ON TS2.LOGDOCID = TL.LOGDOCID AND TS2.KIND = 140
	                                     INNER JOIN TBPROCESS TP ON TP.PROCESSID = TS1.PROCESSID
	                                     WHERE TL.JOBID = {0}JOBID AND
	                                           TL.EMISSIONDATE BETWEEN {0}DATEINI AND {0}DATEEND AND 
                                               TL.ALLOWDELETE = 0 AND
                                               TS2.LOGDOCID IS NULL
                                        ORDER BY TL.LOGDOCID, TP.KIND", dbProvider.DBParameterPrefix());

            // Parameter names are added without the prefix; the {0} placeholders in the SQL
            // receive the provider's prefix through string.Format.
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("JOBID", jobID);
            parameters.Add("DATEINI", filter.StartDate);
            parameters.Add("DATEEND", filter.EndDate);
            
            DataSet docsEntrada = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText, parameters);

            // Caso o resultado seja vazio... Já retorna
            if (docsEntrada.Tables[0].Rows.Count == 0)
                return;

            foreach (DataRow row in docsEntrada.Tables[0].Rows)
            {
                // The same key can come back for several rows of one document, and it can match an
                // item left by an earlier call, so the dictionary lookup decides whether to extend
                // or create.
                string key = HelperXml.GetCompleteDocumentKey(row);
                ColdSyncItemVO item;

                // Caso não tenha sido retorna o Item é nulo (retorna falso)
                if (!documentsToSync.TryGetValue(key, out item))
                {
                    // The new item reaches the dictionary only at the assignment after the switch.
                    item = new ColdSyncItemVO();
                    item.DocumentKey = key;
                    item.LogDocId = Convert.ToInt64(row["LOGDOCID"]);
                }

                // ProcessIds grows with every row for the key, while Status is overwritten, so the
                // last row in query order decides the status and operation.
                item.ProcessIds.Add(Convert.ToInt64(row["PROCESSID"]));
                item.Status = (LogDocumentStatusEnum)Convert.ToInt32(row["KIND"]);

                // Statuses other than the two handled cases leave OperationType, cStat and
                // EventType as they were.
                switch (item.Status)
                {
                    case LogDocumentStatusEnum.EntryAuthorized:
                        item.OperationType = ColdSyncOperation.SendAuth;
                        item.cStat = 100;
                        break;

                    case LogDocumentStatusEnum.EntryCancelled:
                        ProcessorEnum kindProcess = (ProcessorEnum)Convert.ToInt32(row["KINDPROCESS"]);
                        // A cancellation recorded by one of the three event-processor kinds means
                        // the cancel exists as a separate event document, so its ProcessDataId is
                        // kept for GetColdSyncItemEventDocument.
                        if (kindProcess.IsEqualsAny(ProcessorEnum.EntryProcEventoNFe, ProcessorEnum.EntryProcEventoCTe, ProcessorEnum.EntryProcEventoMDFe))
                        {
                            item.OperationType = ColdSyncOperation.SendAuthAndCancEvent;
                            // The prefix test lowercases the key: any key starting with "cte" gets
                            // CTeCanc, and every other key gets NFeCanc.
                            item.EventType = (item.DocumentKey.ToLower().StartsWith("cte")) ? EventEnum.CTeCanc : EventEnum.NFeCanc;
                            item.ProcessDataId = Convert.ToInt64(row["PROCESSDATAID"]);
                        }
                        else
                        {
                            // Trace: an earlier row from an event processor set
                            // SendAuthAndCancEvent, so a later cancelled row from another
                            // processor turns the item into SendEvent. With neither a registry
                            // event nor that earlier value, the result is SendAuthAndCanc.
                            item.OperationType = (kindProcess == ProcessorEnum.RegistryEvent ||
                                              item.OperationType == ColdSyncOperation.SendAuthAndCancEvent) ?
                                               ColdSyncOperation.SendEvent : ColdSyncOperation.SendAuthAndCanc;

                            // Only registry-event rows carry an event type and process data; other
                            // cancelled rows leave both unchanged.
                            if (kindProcess == ProcessorEnum.RegistryEvent)
                            {
                                item.EventType = (item.DocumentKey.ToLower().StartsWith("cte")) ? EventEnum.CTeCanc : EventEnum.NFeCanc;
                                item.ProcessDataId = Convert.ToInt64(row["PROCESSDATAID"]);
                            }
                        }
                        // cStat 100 goes with authorized entries and 101 with cancelled ones.
                        item.cStat = 101;
                        break;
                }

                // The indexer inserts or replaces, so writing back an item that was already
                // present does no harm.
                documentsToSync[key] = item;
            }
        }

        /// <summary>
        /// Obtém os documentos autorizados/cancelados dos Jobs informados
        /// </summary>
        /// <param name="filter">O filtro.</param>
        public List<ColdSyncOutputDocumentsVO> GetOutputDocumentsToSync(ColdSyncFilter filter)
        {
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            // The first branch takes documents with a TBPROCESS row of the listed kinds. The
            // second takes documents whose events have the listed CSTAT values, are outside the
            // listed TPEVENTO values, and are either not colded or lack any listed type-1 message.
            // Both tag rows with 12, and UNION merges rows that are identical across the branches.
            string cmdText = @"SELECT DISTINCT TLD.LOGDOCID, TLD.JOBID, TLD.ACCESSKEY, TLC.OUTPUTID, TJ.KIND, 12 AS SYNCTYPE
                FROM TBLOGDOCUMENT TLD
				INNER JOIN TBPROCESS TP ON TP.LOGDOCID = TLD.LOGDOCID AND TP.KIND IN (2,5,13,16,239,241)
                INNER JOIN TBNDDJOB TJ ON TLD.JOBID = TJ.ID
                INNER JOIN TBNDDLINKCOMPONENT TLC ON TJ.NDDLINKCOMPONENTID = TLC.ID
                WHERE TLD.JOBID IN (" + string.Join(",", filter.JobIdList) + @") 
                AND TLD.EMISSIONDATE BETWEEN {0}BEGINDATE AND {0}ENDDATE
                AND TLD.ALLOWDELETE = 0 AND HIDDEN = 0
                UNION
                SELECT DISTINCT TLD.LOGDOCID, TLD.JOBID, TLD.ACCESSKEY, TLC.OUTPUTID, TJ.KIND, 12 AS SYNCTYPE
                FROM TBLOGDOCUMENT TLD
                INNER JOIN TBNDDJOB TJ ON TLD.JOBID = TJ.ID
                INNER JOIN TBNDDLINKCOMPONENT TLC ON TJ.NDDLINKCOMPONENTID = TLC.ID
                INNER JOIN TBEVENT TE ON TLD.LOGDOCID = TE.LOGDOCID
                WHERE TLD.JOBID IN (" + string.Join(",", filter.JobIdList) + @") 
                AND TLD.EMISSIONDATE BETWEEN {0}BEGINDATEAUX AND {0}ENDDATEAUX
                AND TE.CSTAT IN (135, 136) AND TE.TPEVENTO NOT IN (2, 3, 4, 5, 15, 16, 17, 18) AND (TE.COLDED = 0 OR NOT EXISTS (SELECT 1 FROM TBLOGDOCMESSAGE MSG WHERE MSG.LOGDOCID = TLD.LOGDOCID 
                AND MSGCODE IN (198, 221, 262, 263, 267, 277, 278, 279, 281, 302, 323, 324, 325, 326) AND MSGTYPE = 1))";

            // Each placeholder occurrence gets its own parameter name, but all of them are bound
            // to the same StartDate and EndDate.
            parameters.Add("BEGINDATE", filter.StartDate);
            parameters.Add("ENDDATE", filter.EndDate);
            parameters.Add("BEGINDATEAUX", filter.StartDate);
            parameters.Add("ENDDATEAUX", filter.EndDate);

            // The third branch is added only when there are nullify jobs, and it tags its rows
            // with 13. Because SYNCTYPE differs, a document found here and in the first two
            // branches yields two rows.
            if (filter.NulllifyJobIdList.Any())
            {
                // A document qualifies when it has a process of the listed kinds, has a status of
                // kind 7 tied to such a process, and has no status of kind 6 tied to one.
                cmdText += @" UNION
                    SELECT DISTINCT TLD.LOGDOCID, TLD.JOBID, TLD.ACCESSKEY, TLC.OUTPUTID, TJ.KIND, 13 AS SYNCTYPE
                    FROM TBLOGDOCUMENT TLD
                    INNER JOIN TBNDDJOB TJ ON TLD.JOBID = TJ.ID
                    INNER JOIN TBNDDLINKCOMPONENT TLC ON TJ.NDDLINKCOMPONENTID = TLC.ID
                    WHERE TLD.JOBID IN (" + string.Join(",", filter.NulllifyJobIdList) + @") 
                    AND TLD.EMISSIONDATE BETWEEN {0}BEGINDATEINU AND {0}ENDDATEINU
                    AND TLD.LOGDOCID IN (
                        SELECT DISTINCT LOGDOCID FROM TBPROCESS
                        WHERE KIND IN (6,17,24, 34, 143)
                        AND LOGDOCID IN (SELECT LOGDOCID FROM TBLOGDOCUMENTSTATUS WHERE KIND = 7 AND PROCESSID IN (SELECT PROCESSID FROM TBPROCESS WHERE KIND IN (6,17,24, 34, 143)))
                        AND LOGDOCID NOT IN (SELECT LOGDOCID FROM TBLOGDOCUMENTSTATUS WHERE KIND = 6 AND PROCESSID IN (SELECT PROCESSID FROM TBPROCESS WHERE KIND IN (6,17,24, 34, 143)))
                    )";

                parameters.Add("BEGINDATEINU", filter.StartDate);
                parameters.Add("ENDDATEINU", filter.EndDate);
            }

            // The ORDER BY sorts the whole union. Format runs only after all appending, so
            // placeholders in the optional branch are replaced too; the job id lists hold only
            // digits and commas, so Format leaves them intact.
            cmdText += " ORDER BY LOGDOCID";
            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            DataSet outputDocs = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText, parameters);

            // Caso o resultado seja vazio... Já retorna
            if (outputDocs.Tables[0].Rows.Count == 0)
                return null;

            List<ColdSyncOutputDocumentsVO> outputDocsList = new List<ColdSyncOutputDocumentsVO>();

            foreach (DataRow row in outputDocs.Tables[0].Rows)
            {
                // SYNCTYPE is cast straight to ColdSyncOperation, and KIND from TBNDDJOB to
                // TorrelioJobType.
                outputDocsList.Add(new ColdSyncOutputDocumentsVO()
                {
                    JobId = Convert.ToInt64(row["JOBID"]),
                    LogDocId = Convert.ToInt64(row["LOGDOCID"]),
                    DocumentKey = Convert.ToString(row["ACCESSKEY"]),
                    OutputConnectionId = Convert.ToInt64(row["OUTPUTID"]),
                    JobType = (TorrelioJobType)Convert.ToInt32(row["KIND"]),
                    SyncOperation = (ColdSyncOperation)Convert.ToInt32(row["SYNCTYPE"]),
                });
            }

            return outputDocsList;
        }

        /// <summary>
        /// Obtém os eventos que não foram enviados para a nuvem
        /// </summary>
        /// <param name="filter">O filtro.</param>
        public void GetEventsToSync(int jobID, ColdSyncFilter filter, IDictionary<String, ColdSyncItemVO> documentsToSync)
        {
            // Selects events with CSTAT 135 or 136 that are not colded or lack a listed type-1
            // message. Documents already carrying the ColdSyncPendingCorrected status are
            // excluded, and results are ordered by EVENTID.
            string cmdText = string.Format(@"SELECT E.EVENTID, E.TPEVENTO, E.NSEQ, E.LOGDOCID, E.PROCESSDATAID, L.ACCESSKEY
                                         FROM TBEVENT E, TBLOGDOCUMENT L
                                         WHERE E.LOGDOCID = L.LOGDOCID AND
                                               L.JOBID = {0}JOBID AND
                                               E.EVENTDATE BETWEEN {0}STARTDATE AND {0}ENDDATE AND
                                               E.CSTAT IN (135, 136) AND
                                               (E.COLDED = 0 OR NOT EXISTS (SELECT 1 FROM TBLOGDOCMESSAGE MSG WHERE MSG.LOGDOCID = L.LOGDOCID 
											   AND MSGCODE IN (198, 221, 231, 232, 233, 234, 262, 263, 267, 277, 278, 279, 281, 302, 323, 324, 325, 326, 332, 336, 346) AND MSGTYPE = 1))
                                               AND NOT EXISTS (SELECT 1 FROM TBLOGDOCUMENTSTATUS TS WHERE TS.LOGDOCID = L.LOGDOCID AND KIND = " + LogDocumentStatusEnum.ColdSyncPendingCorrected.GetHashCode() + @")
                                         ORDER BY E.EVENTID", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("JOBID", jobID);
            parameters.Add("STARTDATE", filter.StartDate);
            parameters.Add("ENDDATE", filter.EndDate);

            DataSet eventsNReceived = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText, parameters);

            // With no rows the loop does nothing, so no early return is needed.
            foreach (DataRow row in eventsNReceived.Tables[0].Rows)
            {
                string key = HelperXml.GetCompleteDocumentKey(row);
                // Convert.ToInt16 throws OverflowException for TPEVENTO or NSEQ values outside the
                // Int16 range.
                EventEnum eventType = (EventEnum)Convert.ToInt16(row["TPEVENTO"]);
                Int16 nSeq = Convert.ToInt16(row["NSEQ"]);
                // Events are keyed by their id attribute, built from type, document key and
                // sequence, so several events of one document stay separate entries in the shared
                // dictionary.
                string eventKey = EventsHelper.GetEventIdAttribute(eventType, key, nSeq);

                ColdSyncItemVO item;

                // Caso não tenha sido retorna o Item é nulo (retorna falso)
                if (!documentsToSync.TryGetValue(eventKey, out item))
                {
                    item = new ColdSyncItemVO();
                    item.EventIdAttribute = eventKey;
                    item.DocumentKey = key;
                    item.LogDocId = Convert.ToInt64(row["LOGDOCID"]);
                    item.EventType = eventType;
                    item.EventSequentialNumber = nSeq;
                    item.OperationType = ColdSyncOperation.SendEvent;
                }

                // Rows come in EVENTID order, so when two rows map to one key, the later row's
                // EVENTID and PROCESSDATAID win.
                item.ProcessDataId = Convert.ToInt64(row["PROCESSDATAID"]);
                item.EventId = Convert.ToInt64(row["EVENTID"]);

                documentsToSync[eventKey] = item;
            }
        }

        /// <summary>
        /// Loads one event's XML by ProcessDataId and stores it as a wrapped procEvento document on
        /// the item.
        /// </summary>
        public void GetColdSyncItemEventDocument(ColdSyncItemVO eventItem)
        {
            string cmdText = @"SELECT DOCUMENTLEGACY, RETXML FROM TBPROCESSDATA WHERE PROCESSDATAID = " + eventItem.ProcessDataId;
            
            DataSet processDados = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText);

            // With no matching row, ProcEventoXML is left untouched; with rows, only the first is
            // read.
            if (processDados.Tables[0].Rows.Count > 0)
            {
                // DataRow column lookup falls back to a case-insensitive match, so "retxml" below
                // finds the RETXML column.
                string xml = Compression.DeCompress(Convert.ToString(processDados.Tables[0].Rows[0]["DOCUMENTLEGACY"]));

                // Se já está no formato B2B, não precisa fazer a troca
                if (!xml.Contains("<procEventoNFe") && !xml.Contains("<procEventoCTe"))
                {
                    // The return XML is read and decompressed only when wrapping is needed;
                    // B2BHelper combines it with the event XML.
                    string xmlRetorno = Compression.DeCompress(Convert.ToString(processDados.Tables[0].Rows[0]["retxml"]));

                    // Definido evento de MDFe
                    if (xml.Contains("eventoMDFe"))
                    {
                        xml = B2BHelper.GetXmlEventB2BMDFe(xml, xmlRetorno, string.Empty);
                    }
                    // Definido evento de CTe
                    else if (xml.Contains("eventoCTe"))
                    {
                        xml = B2BHelper.GetXmlEventB2BCTe(xml, xmlRetorno, string.Empty);
                    }
                    // Definido como NFe
                    else
                    {
                        xml = B2BHelper.GetXmlEventB2BNFe(xml, xmlRetorno, string.Empty);
                    }
                }

                // Whether converted or already wrapped, the resulting XML replaces ProcEventoXML.
                eventItem.ProcEventoXML = xml;
            }
        }

        /// <summary>
        /// Loads the document XML for every process collected in ProcessIds and fills Path,
        /// ProcCancXML, RetXML and eXml on the item.
        /// </summary>
        public void GetColdSyncItemDocument(ColdSyncItemVO item)
        {
            string cmdText = string.Format(@"SELECT PROCESSFILENAME, DOCUMENTLEGACY, RETXML, EXTRADOC FROM TBPROCESSDATA
                                         WHERE PROCESSDATAID IN (SELECT PROCESSDATAID FROM TBPROCESS WHERE PROCESSID IN ({0}))
                                         ORDER BY PROCESSDATAID", string.Join(",", item.ProcessIds));

            DataSet processDados = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText);

            XmlManipulation xmlManip = new XmlManipulation();

            // Rows are ordered by PROCESSDATAID, and every row assigns these fields again, so for
            // each field the last qualifying row wins.
            foreach (DataRow row in processDados.Tables[0].Rows)
            {
                string xml = Compression.DeCompress(Convert.ToString(row["documentlegacy"]));

                // Eventos são ignorados aqui
                if (xml.Contains("<procEvento"))
                {
                    // Event rows are skipped before Path is set, so Path always comes from a
                    // non-event row.
                    continue;
                }

                item.Path = Convert.ToString(row["processfilename"]);

                // Only authorized or cancelled items get their XML filled; any other status just
                // updates Path.
                if (item.Status.IsEqualsAny(LogDocumentStatusEnum.EntryAuthorized, LogDocumentStatusEnum.EntryCancelled))
                {
                    if (xml.Contains("<procCanc"))
                    {
                        // A cancellation document is stored whole; RetXML and eXml are left from
                        // earlier rows.
                        item.ProcCancXML = xml;
                    }
                    else
                    {
                        // Pega o conteúdo de dentro do infProt (o XML de autorização)
                        xmlManip.ExecuteXMLReader(xml, "infProt", "infProt", true);
                        // Every fragment the reader yields is concatenated, so several infProt
                        // blocks would end up joined in RetXML.
                        string xmlResult = string.Empty;
                        while (xmlManip.Read())
                            xmlResult += xmlManip.XMLResult;
                        item.RetXML = xmlResult;

                        // This prefix test ignores case and any key starting with neither "NFe"
                        // nor "MDFe" is read as CTe. The check at 107 also lowercases the key.
                        bool isNFe = item.DocumentKey.ToLower().StartsWith("nfe");
                        string docTag = isNFe ? "NFe" : (item.DocumentKey.ToLower().StartsWith("mdfe") ? "MDFe" : "CTe");
                        // The same XmlManipulation instance is reused for the document tag once
                        // the infProt loop has finished reading.
                        xmlManip.ExecuteXMLReader(xml, docTag, docTag, true);
                        xmlResult = string.Empty;
                        while (xmlManip.Read())
                            xmlResult += xmlManip.XMLResult;

                        // RetXML is assigned before this check, so a rejected row still leaves its
                        // RetXML on the item, while eXml keeps any value set by an earlier row.
                        if (!IsProcessValid(xmlResult, item.RetXML))
                        {
                            // eXml não contém Digest Signature Autorização e não bate com o Digest Signature de Autorização
                            continue;
                        }

                        item.eXml = xmlResult;
                    }
                }
            }
        }

        /// <summary>
        /// Matches the document's DigestValue against the digVal in the authorization XML. It
        /// returns true only when both inputs are non-empty and the two extracted strings are equal
        /// under ordinal ==.
        /// </summary>
        private bool IsProcessValid(string eXml, string autXml)
        {
            if (!string.IsNullOrEmpty(eXml) && !string.IsNullOrEmpty(autXml))
            {
                XmlManipulation xmlManip = new XmlManipulation();
                string eSignature = xmlManip.TagSeek(eXml, "DigestValue");
                string aSignature = xmlManip.TagSeek(autXml, "digVal");

                if (eSignature == aSignature)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns documents that have any of the three ColdSync "not found" statuses and lack
        /// ColdSyncPendingCorrected. The implicit join gives one row per matching status, so a
        /// document with two such statuses appears twice.
        /// </summary>
        public DataSet GetPendingCorrectionDocuments()
        {
            string query = @"SELECT LD.LOGDOCID, LD.JOBID, LD.DOCUMENTNUMBER, LD.SERIE, LD.EMISSIONDATE, LDS.KIND
			               FROM TBLOGDOCUMENT LD, TBLOGDOCUMENTSTATUS LDS
			               WHERE LD.ALLOWDELETE = 0 AND
				                 LDS.KIND IN ({0},{1},{2}) AND
				                 LD.LOGDOCID = LDS.LOGDOCID AND
				                 LD.LOGDOCID NOT IN (select LOGDOCID FROM TBLOGDOCUMENTSTATUS WHERE KIND = {3})";

            // The placeholders are filled with each enum's GetHashCode value as literals, not as
            // parameters, so the query takes no parameter collection.
            query = string.Format(query, LogDocumentStatusEnum.ColdSyncAuthNotFound.GetHashCode(), LogDocumentStatusEnum.ColdSyncCancNotFound.GetHashCode(), LogDocumentStatusEnum.ColdSyncAuthAndCancNotFound.GetHashCode(), LogDocumentStatusEnum.ColdSyncPendingCorrected.GetHashCode());

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
        }
    }
}
