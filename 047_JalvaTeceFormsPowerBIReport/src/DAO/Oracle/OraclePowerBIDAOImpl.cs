/*
 * Reads and writes reprocessing data in an Oracle database. The GetAll methods read the first rows
 * of a staging table in ID order, up to a requested quantity. GetPendingReprocessPowerBI returns
 * one pending reprocess request. The Process methods rebuild document and event records from the
 * log tables for a list of log document ids and add them to containers the caller passes in. The
 * Insert methods write those records back to the staging tables with REPROCESS set to 1. Every
 * query runs on the inherited dbConnection and dbTransaction, so all calls share the caller's
 * transaction. For reception, ProcessDocuments must run before ProcessEvents with the same
 * dictionary, so events can pick up the document XML.
 */
namespace JalvaTec.eForms.PowerBIReport.DAO.Oracle
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Newtonsoft.Json;
    using JalvaTec.eForms.PowerBIReport.Context;
    using JalvaTec.eForms.PowerBIReport.Core.DAL;
    using JalvaTec.eForms.PowerBIReport.DAO.Core;
    using JalvaTec.eForms.PowerBIReport.Domain.CTe;
    using JalvaTec.eForms.PowerBIReport.Domain.NFe;
    using JalvaTec.eForms.PowerBIReport.Domain.Shared;
    using JalvaTec.eForms.PowerBIReport.Helper;

    /// <summary>
    /// PowerBIDAO for Oracle Database.
    /// </summary>
    internal class OraclePowerBIDAOImpl : AbstractPowerBIDAOImpl
    {
        /// <summary>
        /// Gets all NFe Emission by quantity.
        /// </summary>
        /// <param name="quantity">Quantity of documents.</param>
        /// <returns>List of NFe Emission Documents.</returns>
        public override List<NFeEmissionPowerBI> GetAllNFeEmissionPowerBI(int quantity)
        {
            // The list stays empty when the query returns no rows, so callers get an empty list
            // rather than null.
            List<NFeEmissionPowerBI> nfeEmissionPowerBIList = new List<NFeEmissionPowerBI>();

            // The ordering is inside the subquery because Oracle assigns ROWNUM before an ORDER BY
            // at the same level; filtering outside keeps the lowest IDs. Example: quantity 50
            // gives ROWNUM < 51, so at most 50 rows. A quantity of 0 or less gives ROWNUM < 1 and
            // no rows. In the default unchecked context, int.MaxValue + 1 wraps to a negative
            // number, which also yields no rows.
            var sqlString = $@"SELECT * FROM (SELECT
                                ID,
                                JOBID,
                                DOCUMENTKEY,
                                DOCUMENTLEGACY,
                                RETXML,
                                EMISSIONDATE,
                                EVENTTYPE,
                                DOCUMENTTYPE,
                                CLIENTID,
                                CLIENTSECRET,
                                REPROCESS
                            FROM
                                TBNFEEMISSIONPOWERBI
                            ORDER BY 
                                ID ASC)
                            WHERE 
                                ROWNUM < {quantity + 1}";
            // Runs on the inherited connection and transaction, so rows inserted earlier in the
            // same transaction are visible. Only the first table of the returned DataSet is read,
            // because the statement yields a single result set.
            var dataSet = DataBaseHelper.ExecuteDataSet(
                                            dbConnection,
                                            dbTransaction,
                                            CommandType.Text,
                                            sqlString);
            // Each row becomes an NFeEmissionPowerBI through the base class's FillNFeEmission. The
            // list keeps the ID order set by the query.
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                nfeEmissionPowerBIList.Add(FillNFeEmission(dataRow));
            }

            // Returns the rows in ascending ID order, one item per row read.
            return nfeEmissionPowerBIList;
        }

        /// <summary>
        /// Gets all NFe Reception by quantity.
        /// </summary>
        /// <param name="quantity">Quantity of documents.</param>
        /// <returns>List of NFe Reception Documents.</returns>
        public override List<NFeReceptionPowerBI> GetAllNFeReceptionPowerBI(int quantity)
        {
            // Empty when nothing matches, as in GetAllNFeEmissionPowerBI.
            List<NFeReceptionPowerBI> nfeReceptionPowerBIList = new List<NFeReceptionPowerBI>();

            // The PROCNFE IS NOT NULL filter sits inside the subquery, before ROWNUM is applied.
            // Rows without PROCNFE are skipped without counting toward quantity. Example: with
            // quantity 10 and the three lowest IDs null, IDs four to thirteen come back.
            var sqlString = $@"SELECT * FROM (SELECT
                                ID,
                                JOBID,
                                DOCUMENTKEY,
                                PROCNFE,
                                PROCEVENTONFE,
                                EMISSIONDATE,
                                ENTRYDATE,
                                ORIGIN,
                                EVENTTYPE,
                                DOCUMENTTYPE,
                                CLIENTID,
                                CLIENTSECRET,
                                REPROCESS
                             FROM
                                TBNFERECEPTIONPOWERBI
                            WHERE 
                                PROCNFE IS NOT NULL
                            ORDER BY 
                                ID ASC)
                            WHERE 
                                ROWNUM < {quantity + 1}";
            // Same shared connection and transaction as the other reads; only the first result
            // table is used.
            var dataSet = DataBaseHelper.ExecuteDataSet(
                                            dbConnection,
                                            dbTransaction,
                                            CommandType.Text,
                                            sqlString);
            // Each row is mapped by the base class's FillNFeReception, in ascending ID order.
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                nfeReceptionPowerBIList.Add(FillNFeReception(dataRow));
            }

            // Returns up to quantity rows, all with PROCNFE set.
            return nfeReceptionPowerBIList;
        }

        /// <summary>
        /// Gets all CTe Emission by quantity.
        /// </summary>
        /// <param name="quantity">Quantity of documents.</param>
        /// <returns>List of CTe Emission Documents.</returns>
        public override List<CTeEmissionPowerBI> GetAllCTeEmissionPowerBI(int quantity)
        {
            // Empty when the table has no rows or quantity is zero or less.
            List<CTeEmissionPowerBI> cteEmissionPowerBIList = new List<CTeEmissionPowerBI>();

            // Same ROWNUM pattern as the NFe emission read: order by ID inside, limit outside.
            // Example: quantity 1 gives ROWNUM < 2, so only the lowest ID.
            var sqlString = $@"SELECT * FROM (SELECT
                                ID,
                                JOBID,
                                DOCUMENTKEY,
                                DOCUMENTLEGACY,
                                RETXML,
                                EMISSIONDATE,
                                EVENTTYPE,
                                DOCUMENTTYPE,
                                CLIENTID,
                                CLIENTSECRET,
                                REPROCESS
                            FROM
                                TBCTEEMISSIONPOWERBI
                            ORDER BY 
                                ID ASC)
                            WHERE 
                                ROWNUM < {quantity + 1}";
            // Executes inside the caller's transaction through the inherited fields.
            var dataSet = DataBaseHelper.ExecuteDataSet(
                                           dbConnection,
                                           dbTransaction,
                                           CommandType.Text,
                                           sqlString);
            // Rows are mapped by FillCTeEmission from the base class.
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                cteEmissionPowerBIList.Add(FillCTeEmission(dataRow));
            }

            // Returns the CTe emission rows in ascending ID order.
            return cteEmissionPowerBIList;
        }

        /// <summary>
        /// Gets all CTe Reception by quantity.
        /// </summary>
        /// <param name="quantity">Quantity of documents.</param>
        /// <returns>List of CTe Reception Documents.</returns>
        public override List<CTeReceptionPowerBI> GetAllCTeReceptionPowerBI(int quantity)
        {
            // Empty when no row has PROCCTE or quantity is zero or less.
            List<CTeReceptionPowerBI> cteReceptionPowerBIList = new List<CTeReceptionPowerBI>();

            // As with NFe reception, rows with a null PROCCTE are dropped inside the subquery, so
            // they do not use up the quantity.
            var sqlString = $@"SELECT * FROM (SELECT
                                ID,
                                JOBID,
                                DOCUMENTKEY,
                                PROCCTE,
                                PROCEVENTOCTE,
                                EMISSIONDATE,
                                ENTRYDATE,
                                ORIGIN,
                                EVENTTYPE,
                                DOCUMENTTYPE,
                                CLIENTID,
                                CLIENTSECRET,
                                REPROCESS
                             FROM
                                TBCTERECEPTIONPOWERBI
                            WHERE 
                                PROCCTE IS NOT NULL
                            ORDER BY 
                                ID ASC)
                            WHERE 
                                ROWNUM < {quantity + 1}";
            // Uses the shared connection and transaction; only the first result table is read.
            var dataSet = DataBaseHelper.ExecuteDataSet(
                                            dbConnection,
                                            dbTransaction,
                                            CommandType.Text,
                                            sqlString);
            // Each row is mapped through FillCTeReception.
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                cteReceptionPowerBIList.Add(FillCTeReception(dataRow));
            }

            // Returns up to quantity rows, ordered by ID.
            return cteReceptionPowerBIList;
        }

        /// <summary>
        /// Gets all CFF NFe Emission by quantity.
        /// </summary>
        /// <param name="quantity">Quantity of documents.</param>
        /// <returns>List of CFF NFe Emission Documents.</returns>
        public override List<NFeEmissionCFF> GetAllNFeEmissionCFF(int quantity)
        {
            // Empty result when nothing is selected.
            List<NFeEmissionCFF> nfeEmissionList = new List<NFeEmissionCFF>();

            // Reads a different table, with DOCKEY, DOCXML and INSERTDATE columns instead of the
            // columns of the other emission tables. The ordering and the ROWNUM limit follow the
            // same rule as the other GetAll methods.
            var sqlString = $@"SELECT * FROM (SELECT
                                 ID,
                                JOBID,
                                DOCKEY,
                                DOCXML,
                                RETXML,
                                DOCTYPE,
                                CLIENTID,
                                CLIENTSECRET,
                                INSERTDATE
                            FROM
                                TBNDDSPACENFEEMISSION
                            ORDER BY 
                                ID ASC)
                            WHERE 
                                ROWNUM < {quantity + 1}";
            // Executes on the inherited connection and transaction.
            var dataSet = DataBaseHelper.ExecuteDataSet(
                                            dbConnection,
                                            dbTransaction,
                                            CommandType.Text,
                                            sqlString);
            // FillNFeEmissionCFF maps this table's column set, which differs from
            // FillNFeEmission's.
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                nfeEmissionList.Add(FillNFeEmissionCFF(dataRow));
            }

            // Returns up to quantity rows in ID order.
            return nfeEmissionList;
        }

        /// <summary>
        /// Gets all CFF NFe Reception by quantity.
        /// </summary>
        /// <param name="quantity">Quantity of documents.</param>
        /// <returns>List of CFF NFe Reception Documents.</returns>
        public override List<NFeReceptionCFF> GetAllNFeReceptionCFF(int quantity)
        {
            // Empty when nothing is selected.
            List<NFeReceptionCFF> nfeReceptionList = new List<NFeReceptionCFF>();

            // Like the emission variant, but reads EVENTXML in place of RETXML. Ordering by ID and
            // the limit of quantity rows work as in the other GetAll methods.
            var sqlString = $@"SELECT * FROM (SELECT
                                 ID,
                                JOBID,
                                DOCKEY,
                                DOCXML,
                                EVENTXML,
                                DOCTYPE,
                                CLIENTID,
                                CLIENTSECRET,
                                INSERTDATE
                            FROM
                                TBNDDSPACENFERECEPTION
                            ORDER BY 
                                ID ASC)
                            WHERE 
                                ROWNUM < {quantity + 1}";
            // Runs in the caller's transaction.
            var dataSet = DataBaseHelper.ExecuteDataSet(
                                            dbConnection,
                                            dbTransaction,
                                            CommandType.Text,
                                            sqlString);
            // Rows are mapped by FillNFeReceptionCFF.
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                nfeReceptionList.Add(FillNFeReceptionCFF(dataRow));
            }

            // Returns up to quantity rows in ID order.
            return nfeReceptionList;
        }

        /// <summary>
        /// Gets the Pending PowerBI Reprocess.
        /// </summary>
        /// <returns>RequestReprocessPowerBI.</returns>
        public override RequestReprocessPowerBI GetPendingReprocessPowerBI()
        {
            // This instance is filled only when a pending row exists; otherwise the method returns
            // null and this object is dropped.
            RequestReprocessPowerBI requestReprocess = new RequestReprocessPowerBI();

            // Takes one request with SITUACAO 0 and joins its job to get KIND and the stored
            // configuration JSON. The inner query has no ORDER BY, so when several requests are
            // pending, the one returned is whichever Oracle yields first. The inner join leaves
            // out any request whose JOBID has no matching job row.
            string sqlString = $@"SELECT * FROM (
                                SELECT 
                                REPROCESS.ID,
                                REPROCESS.JOBID,
                                REPROCESS.DataCriacao,
                                REPROCESS.DataInicial,
                                REPROCESS.DataFinal,
                                REPROCESS.Situacao,
                                JOB.KIND,
                                JOB.POWERBICONFIG
                                FROM TBREPROCESSPOWERBI REPROCESS
                                INNER JOIN TBNDDJOB JOB ON JOB.ID = REPROCESS.JOBID
                                WHERE REPROCESS.SITUACAO = 0) 
                            WHERE ROWNUM = 1";

            // Executed without parameters, in the caller's transaction.
            var dataSet = DataBaseHelper.ExecuteDataSet(
                                           dbConnection,
                                           dbTransaction,
                                           CommandType.Text,
                                           sqlString);

            // Callers must handle null: it means no pending request with a matching job exists.
            if (dataSet.Tables[0].Rows.Count == 0)
            {
                return null;
            }

            // ROWNUM = 1 limits the result to one row, so this loop runs at most once.
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                // Oracle stores unquoted identifiers in upper case, so the mixed-case column names
                // in the SQL are read back by upper-case keys such as DATACRIACAO.
                requestReprocess.Id = Convert.ToInt64(dataRow["ID"]);
                requestReprocess.JobId = Convert.ToInt64(dataRow["JOBID"]);
                // A NULL value in any of the three date columns makes Convert.ToDateTime throw, so
                // the request is not returned.
                requestReprocess.DataCriacao = Convert.ToDateTime(dataRow["DATACRIACAO"]);
                requestReprocess.DataInicial = Convert.ToDateTime(dataRow["DATAINICIAL"]);
                requestReprocess.DataFinal = Convert.ToDateTime(dataRow["DATAFINAL"]);
                // KIND comes from the joined job row, not from the reprocess row. It is narrowed
                // to Int16, which throws OverflowException above 32767.
                requestReprocess.TipoJob = Convert.ToInt16(dataRow["KIND"]);
                // Newtonsoft.Json parses the job's configuration text into a PowerBIConfig.
                // Malformed JSON throws a reader exception, and the whole call fails.
                requestReprocess.PowerBIConfig = JsonConvert.DeserializeObject<PowerBIConfig>(Convert.ToString(dataRow["POWERBICONFIG"]));
                // SITUACAO is read back even though the query already requires it to be 0.
                requestReprocess.Situacao = Convert.ToInt16(dataRow["SITUACAO"]);
            }

            return requestReprocess;
        }

        /// <summary>
        /// Gets the documents (NFe Emission) by logDocId and process them.
        /// </summary>
        /// <param name="logDocIds">List of logDocIds to be processed.</param>
        /// <param name="reprocessNFeEmission">Object model for reprocess.</param>
        /// <param name="requestReprocess">Object return reprocess power bi.</param>
        public override void ProcessDocumentsNFeEmission(List<long> logDocIds, ReprocessNFeEmissionPowerBI reprocessNFeEmission, RequestReprocessPowerBI requestReprocess)
        {
            // The ids are written into the SQL as a comma list. Example: [10, 11, 12] becomes
            // "10,11,12". The list must hold at least one id, since "IN ()" is not valid SQL, and
            // at most 1000, which is Oracle's limit for an IN list.
            string logDocIdsJoin = string.Join(",", logDocIds);

            // Walks from log document to status to process to process data, keeping only statuses
            // whose KIND is in the listed set. A document with several matching statuses yields
            // one row per status, and each row is processed separately below.
            var sqlString = $@"SELECT 
                                LD.ACCESSKEY,
                                LD.EMISSIONDATE,
                                S.KIND,
                                S.CSTAT,
                                S.DATESTATUS,
                                PD.DOCUMENTLEGACY,
                                PD.RETXML
                            FROM 
                                TBLOGDOCUMENT LD 
                            INNER JOIN 
                                TBLOGDOCUMENTSTATUS S ON LD.LOGDOCID = S.LOGDOCID
                            INNER JOIN 
                                TBPROCESS P  ON S.PROCESSID = P.PROCESSID
                            INNER JOIN 
                                TBPROCESSDATA PD ON P.PROCESSDATAID = PD.PROCESSDATAID
                            WHERE 
                                LD.LOGDOCID IN (" + logDocIdsJoin + @") AND
                                S.KIND IN (0, 2, 7, 9, 26)";
            // Executes in the caller's transaction; the result rows are not ordered.
            var dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString);

            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                // The base class builds the common record from this row and the request. The code
                // below reads its DocumentLegacy.
                NFeEmissionPowerBI nfeEmissionPowerBI = CreateNFeEmissionPowerBIBase(dataRow, requestReprocess);

                // Checks whether the document text begins with the literal "<inutNFe". This
                // decides whether the non-7 branches skip the row.
                bool isInutEvent = nfeEmissionPowerBI.DocumentLegacy.StartsWith("<inutNFe");

                // KIND is compared as text. Example: a numeric 9 becomes "9" and takes the
                // rejected branch. KIND 7 always goes to ProcessInut. KIND 2, 9 and 26 go to
                // ProcessRejectedDocument unless the prefix matched. The remaining kind, 0, goes
                // to ProcessAuthorizedDocument under the same condition. Rows with the prefix and
                // a KIND other than 7 add nothing.
                switch (dataRow["KIND"].ToString())
                {
                    case "2":
                    case "9":
                    case "26":
                        if (!isInutEvent)
                            ProcessRejectedDocument(nfeEmissionPowerBI, dataRow, reprocessNFeEmission);
                        break;

                    // Unlike the other branches, this one ignores isInutEvent and always hands the
                    // row to ProcessInut.
                    case "7":
                        ProcessInut(nfeEmissionPowerBI, dataRow, reprocessNFeEmission);
                        break;

                    // Given the query's filter, only KIND 0 reaches this branch.
                    default:
                        if (!isInutEvent)
                            ProcessAuthorizedDocument(nfeEmissionPowerBI, dataRow, reprocessNFeEmission);
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the documents(CTe Emission) by logDocId and process them.
        /// </summary>
        /// <param name="logDocIds">List of logDocIds to be processed.</param>
        /// <param name="reprocessCTeEmission">Object model for reprocess.</param>
        /// <param name="requestReprocess">Object return reprocess power bi.</param>
        public override void ProcessDocumentsCTeEmission(List<long> logDocIds, ReprocessCTeEmissionPowerBI reprocessCTeEmission, RequestReprocessPowerBI requestReprocess)
        {
            // Builds the same comma list as the NFe version, with the same rules: the list must
            // not be empty and may hold at most 1000 ids.
            string logDocIdsJoin = string.Join(",", logDocIds);

            // Same join chain as the NFe document query, but KIND 7 is not in the filter. Each
            // matching status produces its own row.
            var sqlString = $@"SELECT 
                                LD.ACCESSKEY,
                                LD.EMISSIONDATE,
                                S.KIND,
                                S.CSTAT,
                                S.DATESTATUS,
                                PD.DOCUMENTLEGACY,
                                PD.RETXML
                            FROM 
                                TBLOGDOCUMENT LD 
                            INNER JOIN 
                                TBLOGDOCUMENTSTATUS S ON LD.LOGDOCID = S.LOGDOCID
                            INNER JOIN 
                                TBPROCESS P  ON S.PROCESSID = P.PROCESSID
                            INNER JOIN 
                                TBPROCESSDATA PD ON P.PROCESSDATAID = PD.PROCESSDATAID
                            WHERE 
                                LD.LOGDOCID IN (" + logDocIdsJoin + @") AND
                                S.KIND IN (0, 2, 9, 26)";
            // Runs in the shared transaction.
            var dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString);

            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                // The base record is created per row; there is no check on the document's prefix
                // here.
                CTeEmissionPowerBI cteEmissionPowerBI = CreateCTeEmissionPowerBIBase(dataRow, requestReprocess);

                // KIND 2, 9 and 26 (compared as text) go to the rejected handler; KIND 0 falls to
                // the authorized handler. Every selected row is passed to one of the two handlers.
                switch (dataRow["KIND"].ToString())
                {
                    case "2":
                    case "9":
                    case "26":
                        ProcessRejectedCTeDocument(cteEmissionPowerBI, dataRow, reprocessCTeEmission);
                        break;
                    default:
                        ProcessAuthorizedCTeDocument(cteEmissionPowerBI, dataRow, reprocessCTeEmission);
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the events (NFe Emission) by logDocId and process them.
        /// </summary>
        /// <param name="logDocIds">List of logDocIds to be processed.</param>
        /// <param name="reprocessNFeEmission">Object model for reprocess.</param>
        /// <param name="requestReprocess">Object return reprocess power bi.</param>
        public override void ProcessEventsNFeEmission(List<long> logDocIds, ReprocessNFeEmissionPowerBI reprocessNFeEmission, RequestReprocessPowerBI requestReprocess)
        {
            // Comma list of ids for the IN clause. It must contain between one and 1000 ids.
            string logDocIdsJoin = string.Join(",", logDocIds);

            // Reaches the events directly from the log document, with no status join. It keeps
            // TPEVENTO 0 to 5 with CSTAT 135 or 136. The process data row linked to each event
            // supplies both XML columns.
            var sqlString = $@"SELECT 
                                LD.ACCESSKEY,
                                EVT.TPEVENTO,
                                EVT.EVENTDATE,
                                PD.DOCUMENTLEGACY,
                                PD.RETXML
                                FROM TBLOGDOCUMENT LD
                                INNER JOIN TBEVENT EVT ON EVT.LOGDOCID = LD.LOGDOCID
                                INNER JOIN TBPROCESSDATA PD ON PD.PROCESSDATAID = EVT.PROCESSDATAID
                            WHERE 
                                LD.LOGDOCID IN (" + logDocIdsJoin + @") AND
                                EVT.TPEVENTO IN (0,1,2,3,4,5) AND 
                                EVT.CSTAT IN (135, 136)";
            // Executes in the caller's transaction.
            var dataSet = DataBaseHelper.ExecuteDataSet(
                                            dbConnection,
                                            dbTransaction,
                                            CommandType.Text,
                                            sqlString);
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                // The base record is built first; the next lines overwrite its type, return XML,
                // date and event type with event values.
                NFeEmissionPowerBI nfeEmissionPowerBI = CreateNFeEmissionPowerBIBase(dataRow, requestReprocess);

                nfeEmissionPowerBI.DocumentType = DocumentTypeEnum.Evento;
                // RETXML is stored compressed and is decompressed before assignment. For
                // manifestation events, this value is replaced below.
                nfeEmissionPowerBI.RetXml = Compression.DeCompress(dataRow["RETXML"].ToString());
                // For events, EmissionDate holds the event's date, not the document's emission
                // date.
                nfeEmissionPowerBI.EmissionDate = Convert.ToDateTime(dataRow["EVENTDATE"]);
                // The numeric TPEVENTO is narrowed to Int16 and mapped by the base class's
                // GetEventTypeNFe.
                nfeEmissionPowerBI.EventType = GetEventTypeNFe(Convert.ToInt16(dataRow["TPEVENTO"]));

                // For manifestation events, the stored DocumentLegacy XML is split: the first
                // evento element becomes DocumentLegacy, and the infEvento inside retEvento
                // becomes RetXml. XDocument.Parse throws on text that is not well-formed XML. Both
                // values are read from the parsed copy before DocumentLegacy is overwritten.
                if (IsManifestationEvent(nfeEmissionPowerBI.EventType))
                {
                    System.Xml.Linq.XDocument xDoc = System.Xml.Linq.XDocument.Parse(nfeEmissionPowerBI.DocumentLegacy);
                    var procEvento = xDoc.FindElement("evento").ToString();
                    var evento = xDoc.FindElement("retEvento").FindChild("infEvento").ToString();

                    nfeEmissionPowerBI.DocumentLegacy = procEvento;
                    nfeEmissionPowerBI.RetXml = evento;
                }

                // Each event row is appended to the caller's Eventos list. Nothing is returned.
                reprocessNFeEmission.Eventos.Add(nfeEmissionPowerBI);
            }
        }

        /// <summary>
        /// Gets the events (CTe Emission) by logDocId and process them.
        /// </summary>
        /// <param name="logDocIds">List of logDocIds to be processed.</param>
        /// <param name="reprocessCTeEmission">Object model for reprocess.</param>
        /// <param name="requestReprocess">Object return reprocess power bi.</param>
        public override void ProcessEventsCTeEmission(List<long> logDocIds, ReprocessCTeEmissionPowerBI reprocessCTeEmission, RequestReprocessPowerBI requestReprocess)
        {
            // Comma list for the IN clause, with the same one-to-1000 rule.
            string logDocIdsJoin = string.Join(",", logDocIds);

            // Same event query as the NFe variant, but only TPEVENTO 8 with CSTAT 135 or 136 is
            // kept.
            var sqlString = $@"SELECT 
                                LD.ACCESSKEY,
                                EVT.TPEVENTO,
                                EVT.EVENTDATE,
                                PD.DOCUMENTLEGACY,
                                PD.RETXML
                                FROM TBLOGDOCUMENT LD
                                INNER JOIN TBEVENT EVT ON EVT.LOGDOCID = LD.LOGDOCID
                                INNER JOIN TBPROCESSDATA PD ON PD.PROCESSDATAID = EVT.PROCESSDATAID
                            WHERE 
                                LD.LOGDOCID IN (" + logDocIdsJoin + @") AND
                                EVT.TPEVENTO = 8 AND 
                                EVT.CSTAT IN (135, 136)";
            // Executes in the caller's transaction.
            var dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlString);

            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                // The base record is then turned into an event record by the assignments below.
                CTeEmissionPowerBI cteEmissionPowerBI = CreateCTeEmissionPowerBIBase(dataRow, requestReprocess);

                cteEmissionPowerBI.DocumentType = DocumentTypeEnum.Evento;
                // Decompresses RETXML. There is no manifestation-specific split for CTe, so this
                // value is always kept.
                cteEmissionPowerBI.RetXml = Compression.DeCompress(dataRow["RETXML"].ToString());
                // As for NFe events, EmissionDate holds the event date.
                cteEmissionPowerBI.EmissionDate = Convert.ToDateTime(dataRow["EVENTDATE"]);
                // TPEVENTO is narrowed to Int16 and mapped by GetEventTypeCTe.
                cteEmissionPowerBI.EventType = GetEventTypeCTe(Convert.ToInt16(dataRow["TPEVENTO"]));

                // Appends each event to the caller's Eventos list.
                reprocessCTeEmission.Eventos.Add(cteEmissionPowerBI);
            }
        }

        /// <summary>
        /// Inserts NFe Emission To Reprocess.
        /// </summary>
        /// <param name="nfeList">List of NFe.</param>
        public override void InsertNFeEmissionPowerBI(List<NFeEmissionPowerBI> nfeList)
        {
            // A null or empty list returns at once, without touching the database.
            if (nfeList == null || nfeList.Count == 0)
                return;

            // The command text is built once and reused for every item. Each placeholder uses the
            // provider's parameter prefix followed by a name, and that name must match a parameter
            // added below.
            string insertCommandText = $@"INSERT INTO TBNFEEMISSIONPOWERBI (JOBID, DOCUMENTKEY, DOCUMENTLEGACY, RETXML, EMISSIONDATE, EVENTTYPE, DOCUMENTTYPE, CLIENTID, CLIENTSECRET, REPROCESS) 
                             VALUES ({dbProvider.DBParameterPrefix()}JOBID, {dbProvider.DBParameterPrefix()}DOCUMENTKEY, {dbProvider.DBParameterPrefix()}DOCUMENTLEGACY, {dbProvider.DBParameterPrefix()}RETXML, {dbProvider.DBParameterPrefix()}EMISSIONDATE, {dbProvider.DBParameterPrefix()}EVENTTYPE, {dbProvider.DBParameterPrefix()}DOCUMENTTYPE, {dbProvider.DBParameterPrefix()}CLIENTID, {dbProvider.DBParameterPrefix()}CLIENTSECRET, {dbProvider.DBParameterPrefix()}REPROCESS)";

            foreach (var nfe in nfeList)
            {
                // A new parameter set is created per item, so values from one row never carry into
                // the next.
                DataBaseParameters parameters = new DataBaseParameters(dbProvider);
                parameters.Add("JOBID", nfe.JobId);
                parameters.Add("DOCUMENTKEY", nfe.DocumentKey);
                parameters.Add("DOCUMENTLEGACY", nfe.DocumentLegacy);
                parameters.Add("RETXML", nfe.RetXml);
                // The date is bound with an explicit DbType.DateTime; the other values rely on
                // DataBaseParameters.Add to infer their types.
                parameters.Add(dbProvider.CreateParameter("EMISSIONDATE", nfe.EmissionDate, ParameterDirection.Input, DbType.DateTime));
                parameters.Add("EVENTTYPE", nfe.EventType);
                // The enum is stored through GetHashCode, which for an int-backed enum returns its
                // numeric value.
                parameters.Add("DOCUMENTTYPE", nfe.DocumentType.GetHashCode());
                parameters.Add("CLIENTID", nfe.ClientId);
                parameters.Add("CLIENTSECRET", nfe.ClientSecret);
                // Every row written here is marked REPROCESS = 1, which sets reprocessed rows
                // apart from others in the same table.
                parameters.Add("REPROCESS", 1);

                // Each insert is attempted on its own. A failure is logged and the loop continues,
                // so no exception reaches the caller. Oracle rolls back only the failed statement,
                // so earlier inserts in the shared transaction remain.
                try
                {
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, insertCommandText, parameters, false);
                }
                catch (Exception ex)
                {
                    // Logged only at debug level with the key, document type, event type and
                    // exception. The failed row is otherwise dropped.
                    log.DebugFormat("Falha ao inserir para reprocessamento a NFe Emissão {0}, TipoDocumento: {1}, Evento: {2}. Detalhes: {3}", nfe.DocumentKey, nfe.DocumentType, nfe.EventType, ex);
                }
            }
        }

        /// <summary>
        /// Inserts CTe Emission To Reprocess.
        /// </summary>
        /// <param name="cteList">List of CTe.</param>
        public override void InsertCTeEmissionPowerBI(List<CTeEmissionPowerBI> cteList)
        {
            // A null or empty list means nothing is written.
            if (cteList == null || cteList.Count == 0)
                return;

            // Same statement shape as the NFe emission insert, aimed at the CTe table; it is built
            // once and reused.
            string insertCommandText = $@"INSERT INTO TBCTEEMISSIONPOWERBI (JOBID, DOCUMENTKEY, DOCUMENTLEGACY, RETXML, EMISSIONDATE, EVENTTYPE, DOCUMENTTYPE, CLIENTID, CLIENTSECRET, REPROCESS) 
                             VALUES ({dbProvider.DBParameterPrefix()}JOBID, {dbProvider.DBParameterPrefix()}DOCUMENTKEY, {dbProvider.DBParameterPrefix()}DOCUMENTLEGACY, {dbProvider.DBParameterPrefix()}RETXML, {dbProvider.DBParameterPrefix()}EMISSIONDATE, {dbProvider.DBParameterPrefix()}EVENTTYPE, {dbProvider.DBParameterPrefix()}DOCUMENTTYPE, {dbProvider.DBParameterPrefix()}CLIENTID, {dbProvider.DBParameterPrefix()}CLIENTSECRET, {dbProvider.DBParameterPrefix()}REPROCESS)";

            foreach (var cte in cteList)
            {
                // New parameters per item, so no values leak between rows.
                DataBaseParameters parameters = new DataBaseParameters(dbProvider);
                parameters.Add("JOBID", cte.JobId);
                parameters.Add("DOCUMENTKEY", cte.DocumentKey);
                parameters.Add("DOCUMENTLEGACY", cte.DocumentLegacy);
                parameters.Add("RETXML", cte.RetXml);
                // EMISSIONDATE is typed explicitly as DateTime.
                parameters.Add(dbProvider.CreateParameter("EMISSIONDATE", cte.EmissionDate, ParameterDirection.Input, DbType.DateTime));
                parameters.Add("EVENTTYPE", cte.EventType);
                // GetHashCode yields the enum's numeric value when the enum is int-backed, and
                // that number is stored.
                parameters.Add("DOCUMENTTYPE", cte.DocumentType.GetHashCode());
                parameters.Add("CLIENTID", cte.ClientId);
                parameters.Add("CLIENTSECRET", cte.ClientSecret);
                // Reprocessed rows are flagged with 1.
                parameters.Add("REPROCESS", 1);

                // Per-row error isolation: a failed insert is logged and the rest of the list is
                // still attempted.
                try
                {
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, insertCommandText, parameters, false);
                }
                catch (Exception ex)
                {
                    // Failures are recorded only at debug level.
                    log.DebugFormat("Falha ao inserir para reprocessamento a CTe Emissão {0}, TipoDocumento: {1}, Evento: {2}. Detalhes: {3}", cte.DocumentKey, cte.DocumentType, cte.EventType, ex);
                }
            }
        }

        /// <summary>
        /// Gets the documents (NFe Reception) by logDocId and process them.
        /// </summary>
        /// <param name="logDocIds">List of logDocIds to be processed.</param>
        /// <param name="reprocessNFeReception">Object model for reprocess.</param>
        /// <param name="requestReprocess">Object return reprocess power bi.</param>
        /// <param name="procNFeDictionary">Dictionary contains the PROCNFE for reprocessing events.</param>
        public override void ProcessDocumentsNFeReception(List<long> logDocIds, ReprocessNFeReceptionPowerBI reprocessNFeReception, RequestReprocessPowerBI requestReprocess, Dictionary<long, string> procNFeDictionary)
        {
            // Comma list for the IN clause, which must hold between one and 1000 ids.
            string logDocIdsJoin = string.Join(",", logDocIds);

            // Keeps only status rows with KIND 42, joined down to their process data. LOGDOCID is
            // selected so each document can be stored in the dictionary.
            var sqlString = $@"SELECT 
                                  LD.LOGDOCID,
                                  LD.ACCESSKEY,
                                  LD.EMISSIONDATE,
                                  S.DATESTATUS, 
                                  PD.DOCUMENTLEGACY
                                FROM 
                                    TBLOGDOCUMENT LD
                                INNER JOIN 
                                    TBLOGDOCUMENTSTATUS S ON LD.LOGDOCID = S.LOGDOCID
                                INNER JOIN 
                                    TBPROCESS P ON S.PROCESSID = P.PROCESSID
                                INNER JOIN 
                                    TBPROCESSDATA PD ON P.PROCESSDATAID = PD.PROCESSDATAID
                                WHERE 
                                    LD.LOGDOCID IN (" + logDocIdsJoin + @") AND
                                    S.KIND = 42";
            // Executes in the caller's transaction.
            var dataSet = DataBaseHelper.ExecuteDataSet(
                                            dbConnection,
                                            dbTransaction,
                                            CommandType.Text,
                                            sqlString);
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                NFeReceptionPowerBI nfeReceptionPowerBI = CreateNFeReceptionPowerBIBase(dataRow, requestReprocess);

                // The stored document XML is decompressed into ProcNFe. The same string is also
                // stored in the dictionary below.
                nfeReceptionPowerBI.ProcNFe = Compression.DeCompress(dataRow["DOCUMENTLEGACY"].ToString());
                nfeReceptionPowerBI.EmissionDate = Convert.ToDateTime(dataRow["EMISSIONDATE"]);
                // EntryDate is the status row's date, while EmissionDate comes from the log
                // document.
                nfeReceptionPowerBI.EntryDate = Convert.ToDateTime(dataRow["DATESTATUS"]);
                nfeReceptionPowerBI.DocumentType = DocumentTypeEnum.Documento;
                // Each document is appended to the caller's Documentos list before the dictionary
                // entry is added.
                reprocessNFeReception.Documentos.Add(nfeReceptionPowerBI);

                // Records the decompressed document under its LOGDOCID so that
                // ProcessEventsNFeReception can attach it to that document's events.
                // Dictionary.Add throws ArgumentException for a repeated id. That happens if one
                // document has two KIND 42 status rows, or if the dictionary already holds the id
                // from an earlier call. The record appended just above then stays in Documentos.
                procNFeDictionary.Add(Convert.ToInt64(dataRow["LOGDOCID"]), nfeReceptionPowerBI.ProcNFe);
            }
        }

        /// <summary>
        /// Gets the documents(CTe Reception) by logDocId and process them.
        /// </summary>
        /// <param name="logDocIds">List of logDocIds to be processed.</param>
        /// <param name="reprocessCTeReception">Object model for reprocess.</param>
        /// <param name="requestReprocess">Object return reprocess power bi.</param>
        /// <param name="procCTeDictionary">Dictionary contains the PROCCTE for reprocessing events.</param>
        public override void ProcessDocumentsCTeReception(List<long> logDocIds, ReprocessCTeReceptionPowerBI reprocessCTeReception, RequestReprocessPowerBI requestReprocess, Dictionary<long, string> procCTeDictionary)
        {
            // Comma list for the IN clause, with the same one-to-1000 rule as the NFe variant.
            string logDocIdsJoin = string.Join(",", logDocIds);

            // Same KIND 42 status query as the NFe reception documents.
            var sqlString = $@"SELECT 
                                  LD.LOGDOCID,
                                  LD.ACCESSKEY,
                                  LD.EMISSIONDATE,
                                  S.DATESTATUS, 
                                  PD.DOCUMENTLEGACY
                                FROM 
                                    TBLOGDOCUMENT LD
                                INNER JOIN 
                                    TBLOGDOCUMENTSTATUS S ON LD.LOGDOCID = S.LOGDOCID
                                INNER JOIN 
                                    TBPROCESS P ON S.PROCESSID = P.PROCESSID
                                INNER JOIN 
                                    TBPROCESSDATA PD ON P.PROCESSDATAID = PD.PROCESSDATAID
                                WHERE 
                                    LD.LOGDOCID IN (" + logDocIdsJoin + @") AND
                                    S.KIND = 42";
            // Runs in the shared transaction.
            var dataSet = DataBaseHelper.ExecuteDataSet(
                                            dbConnection,
                                            dbTransaction,
                                            CommandType.Text,
                                            sqlString);
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                CTeReceptionPowerBI cteReceptionPowerBI = CreateCTeReceptionPowerBIBase(dataRow, requestReprocess);

                // Decompresses the stored document into ProcCTe, which is also stored in the
                // dictionary.
                cteReceptionPowerBI.ProcCTe = Compression.DeCompress(dataRow["DOCUMENTLEGACY"].ToString());
                cteReceptionPowerBI.EmissionDate = Convert.ToDateTime(dataRow["EMISSIONDATE"]);
                // EntryDate comes from the status date; EmissionDate comes from the log document.
                cteReceptionPowerBI.EntryDate = Convert.ToDateTime(dataRow["DATESTATUS"]);
                cteReceptionPowerBI.DocumentType = DocumentTypeEnum.Documento;
                // Appended to Documentos before the dictionary insert.
                reprocessCTeReception.Documentos.Add(cteReceptionPowerBI);

                // Feeds ProcessEventsCTeReception with the document XML by LOGDOCID. A duplicate
                // id makes Dictionary.Add throw ArgumentException.
                procCTeDictionary.Add(Convert.ToInt64(dataRow["LOGDOCID"]), cteReceptionPowerBI.ProcCTe);
            }
        }

        /// <summary>
        /// Gets the events(NFe Reception) by logDocId and process them.
        /// </summary>
        /// <param name="logDocIds">List of logDocIds to be processed.</param>
        /// <param name="reprocessNFeReception">Object model for reprocess.</param>
        /// <param name="requestReprocess">Object return reprocess power bi.</param>
        /// <param name="procNFeDictionary">Dictionary contains the PROCNFE for reprocessing events.</param>
        public override void ProcessEventsNFeReception(List<long> logDocIds, ReprocessNFeReceptionPowerBI reprocessNFeReception, RequestReprocessPowerBI requestReprocess, Dictionary<long, string> procNFeDictionary)
        {
            // Comma list for the IN clause; it must hold between one and 1000 ids.
            string logDocIdsJoin = string.Join(",", logDocIds);

            // Also joins TBPROCESS on the process data id to read STARTDATE and filter by process
            // KIND. If several matching process rows share one process data row, the same event
            // appears once for each of them.
            var sqlString = $@"SELECT 
                                LD.LOGDOCID,
                                LD.ACCESSKEY,
                                EVT.TPEVENTO,
                                EVT.EVENTDATE,
                                PD.DOCUMENTLEGACY,
                                PD.RETXML,
                                P.STARTDATE
                                FROM TBLOGDOCUMENT LD 
                                INNER JOIN TBEVENT EVT ON EVT.LOGDOCID = LD.LOGDOCID
                                INNER JOIN TBPROCESSDATA PD ON PD.PROCESSDATAID = EVT.PROCESSDATAID
                                INNER JOIN TBPROCESS P ON P.PROCESSDATAID = PD.PROCESSDATAID							
                            WHERE 
                                LD.LOGDOCID IN (" + logDocIdsJoin + @") AND
                                EVT.TPEVENTO IN (0,1,2,3,4,5) AND 
                                EVT.CSTAT IN (135, 136) AND
                                P.KIND IN (199,211,213,215,217)";
            // Executes in the caller's transaction.
            var dataSet = DataBaseHelper.ExecuteDataSet(
                                            dbConnection,
                                            dbTransaction,
                                            CommandType.Text,
                                            sqlString);
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                // LOGDOCID is the key into the dictionary filled by ProcessDocumentsNFeReception.
                long logDocId = Convert.ToInt64(dataRow["LOGDOCID"]);
                // Both XML columns are decompressed up front. procNFe and eventoNFe are used only
                // in the manifestation branch.
                string procNFe = Compression.DeCompress(dataRow["DOCUMENTLEGACY"].ToString());
                string eventoNFe = Compression.DeCompress(dataRow["RETXML"].ToString());

                NFeReceptionPowerBI nfeReceptionPowerBI = CreateNFeReceptionPowerBIBase(dataRow, requestReprocess);

                nfeReceptionPowerBI.DocumentType = DocumentTypeEnum.Evento;
                // Holds the decompressed DOCUMENTLEGACY, which is the same text as procNFe.
                // Manifestation events replace it below.
                nfeReceptionPowerBI.ProcEventoNFe = Compression.DeCompress(dataRow["DOCUMENTLEGACY"].ToString());
                // EmissionDate takes the event date, EntryDate the process start date.
                nfeReceptionPowerBI.EmissionDate = Convert.ToDateTime(dataRow["EVENTDATE"]);
                nfeReceptionPowerBI.EventType = GetEventTypeNFe(Convert.ToInt16(dataRow["TPEVENTO"]));
                nfeReceptionPowerBI.EntryDate = Convert.ToDateTime(dataRow["STARTDATE"]);

                // For manifestation events, ProcEventoNFe is rebuilt by
                // HelperPowerBI.MontarProcEventoNFe from the decompressed DOCUMENTLEGACY and
                // RETXML.
                if (IsManifestationEvent(nfeReceptionPowerBI.EventType))
                    nfeReceptionPowerBI.ProcEventoNFe = HelperPowerBI.MontarProcEventoNFe(procNFe, eventoNFe);

                string procNfe;
                // If ProcessDocumentsNFeReception stored this document, its XML is copied onto the
                // event. Otherwise ProcNFe keeps whatever the base record set. Calling this method
                // first therefore leaves events without the document XML.
                if (procNFeDictionary.TryGetValue(logDocId, out procNfe))
                {
                    nfeReceptionPowerBI.ProcNFe = procNfe;
                }

                // Each event row is appended to the caller's Eventos list.
                reprocessNFeReception.Eventos.Add(nfeReceptionPowerBI);
            }
        }

        /// <summary>
        /// Gets the events(CTe Reception) by logDocId and process them.
        /// </summary>
        /// <param name="logDocIds">List of logDocIds to be processed.</param>
        /// <param name="reprocessCTeReception">Object model for reprocess.</param>
        /// <param name="requestReprocess">Object return reprocess power bi.</param>
        /// <param name="procCTeDictionary">Dictionary contains the PROCCTE for reprocessing events.</param>
        public override void ProcessEventsCTeReception(List<long> logDocIds, ReprocessCTeReceptionPowerBI reprocessCTeReception, RequestReprocessPowerBI requestReprocess, Dictionary<long, string> procCTeDictionary)
        {
            // Comma list for the IN clause, with the same one-to-1000 rule.
            string logDocIdsJoin = string.Join(",", logDocIds);

            // Same structure as the NFe reception event query, with CTe's own TPEVENTO and process
            // KIND sets. The TBPROCESS join can repeat an event once per matching process row.
            var sqlString = $@"SELECT 
                                LD.LOGDOCID,
                                LD.ACCESSKEY,
                                EVT.TPEVENTO,
                                EVT.EVENTDATE,
                                PD.DOCUMENTLEGACY,
                                PD.RETXML,
                                P.STARTDATE
                                FROM TBLOGDOCUMENT LD 
                                INNER JOIN TBEVENT EVT ON EVT.LOGDOCID = LD.LOGDOCID
                                INNER JOIN TBPROCESSDATA PD ON PD.PROCESSDATAID = EVT.PROCESSDATAID
                                INNER JOIN TBPROCESS P ON P.PROCESSDATAID = PD.PROCESSDATAID							
                            WHERE 
                                LD.LOGDOCID IN (" + logDocIdsJoin + @") AND
                                EVT.TPEVENTO IN (8, 23, 58) AND 
                                EVT.CSTAT IN (135, 136) AND
                                P.KIND IN (15, 192, 291)";
            // Executes in the caller's transaction.
            var dataSet = DataBaseHelper.ExecuteDataSet(
                                            dbConnection,
                                            dbTransaction,
                                            CommandType.Text,
                                            sqlString);
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                // Key for the lookup in the dictionary filled by ProcessDocumentsCTeReception.
                long logDocId = Convert.ToInt64(dataRow["LOGDOCID"]);

                CTeReceptionPowerBI cteReceptionPowerBI = CreateCTeReceptionPowerBIBase(dataRow, requestReprocess);

                cteReceptionPowerBI.DocumentType = DocumentTypeEnum.Evento;
                // The decompressed DOCUMENTLEGACY is always used as the event XML; there is no
                // manifestation rebuild for CTe.
                cteReceptionPowerBI.ProcEventoCTe = Compression.DeCompress(dataRow["DOCUMENTLEGACY"].ToString());
                cteReceptionPowerBI.EmissionDate = Convert.ToDateTime(dataRow["EVENTDATE"]);
                cteReceptionPowerBI.EventType = GetEventTypeCTe(Convert.ToInt16(dataRow["TPEVENTO"]));
                // EntryDate comes from the process start date.
                cteReceptionPowerBI.EntryDate = Convert.ToDateTime(dataRow["STARTDATE"]);

                string procCte;
                // The document XML is copied only when the documents pass already stored it under
                // this id.
                if (procCTeDictionary.TryGetValue(logDocId, out procCte))
                {
                    cteReceptionPowerBI.ProcCTe = procCte;
                }

                // Appended to the caller's Eventos list.
                reprocessCTeReception.Eventos.Add(cteReceptionPowerBI);
            }
        }

        /// <summary>
        /// Inserts the NFe Reception To Reprocess.
        /// </summary>
        /// <param name="nfeList">List of NFe.</param>
        public override void InsertNFeReceptionPowerBI(List<NFeReceptionPowerBI> nfeList)
        {
            // Nothing is written for a null or empty list.
            if (nfeList == null || nfeList.Count == 0)
                return;

            // Reception rows add PROCNFE, PROCEVENTONFE, ENTRYDATE and ORIGIN to the columns of
            // the emission insert. The text is built once and shared by every item.
            string insertCommandText = $@"INSERT INTO TBNFERECEPTIONPOWERBI (JOBID, DOCUMENTKEY, PROCNFE, PROCEVENTONFE, EMISSIONDATE, ENTRYDATE, ORIGIN, EVENTTYPE, DOCUMENTTYPE, CLIENTID, CLIENTSECRET, REPROCESS) 
                               VALUES ({dbProvider.DBParameterPrefix()}JOBID, {dbProvider.DBParameterPrefix()}DOCUMENTKEY, {dbProvider.DBParameterPrefix()}PROCNFE, {dbProvider.DBParameterPrefix()}PROCEVENTONFE, {dbProvider.DBParameterPrefix()}EMISSIONDATE, {dbProvider.DBParameterPrefix()}ENTRYDATE, {dbProvider.DBParameterPrefix()}ORIGIN, {dbProvider.DBParameterPrefix()}EVENTTYPE, {dbProvider.DBParameterPrefix()}DOCUMENTTYPE, {dbProvider.DBParameterPrefix()}CLIENTID, {dbProvider.DBParameterPrefix()}CLIENTSECRET, {dbProvider.DBParameterPrefix()}REPROCESS)";

            foreach (var nfe in nfeList)
            {
                // Fresh parameters per item keep each row's values separate.
                DataBaseParameters parameters = new DataBaseParameters(dbProvider);
                parameters.Add("JOBID", nfe.JobId);
                parameters.Add("DOCUMENTKEY", nfe.DocumentKey);
                parameters.Add("PROCNFE", nfe.ProcNFe);
                parameters.Add("PROCEVENTONFE", nfe.ProcEventoNFe);
                // Both dates are bound with an explicit DbType.DateTime.
                parameters.Add(dbProvider.CreateParameter("EMISSIONDATE", nfe.EmissionDate, ParameterDirection.Input, DbType.DateTime));
                parameters.Add(dbProvider.CreateParameter("ENTRYDATE", nfe.EntryDate, ParameterDirection.Input, DbType.DateTime));
                // ORIGIN and DOCUMENTTYPE are stored as the numbers GetHashCode returns, which for
                // int-backed enums are their values.
                parameters.Add("ORIGIN", nfe.Origin.GetHashCode());
                parameters.Add("EVENTTYPE", nfe.EventType);
                parameters.Add("DOCUMENTTYPE", nfe.DocumentType.GetHashCode());
                parameters.Add("CLIENTID", nfe.ClientId);
                parameters.Add("CLIENTSECRET", nfe.ClientSecret);
                // Marks the row as reprocessed.
                parameters.Add("REPROCESS", 1);

                // A failed insert is logged and skipped; the remaining items are still inserted in
                // the shared transaction.
                try
                {
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, insertCommandText, parameters, false);
                }
                catch (Exception ex)
                {
                    // Failure details go only to the debug log.
                    log.DebugFormat("Falha ao inserir para reprocessamento a NFe Recepção {0}, TipoDocumento: {1}, Evento: {2}. Detalhes: {3}", nfe.DocumentKey, nfe.DocumentType, nfe.EventType, ex);
                }
            }
        }

        /// <summary>
        /// Inserts the CTe Reception To Reprocess.
        /// </summary>
        /// <param name="cteList">List of CTe.</param>
        public override void InsertCTeReceptionPowerBI(List<CTeReceptionPowerBI> cteList)
        {
            // A null or empty list returns at once.
            if (cteList == null || cteList.Count == 0)
                return;

            // Mirrors the NFe reception insert for the CTe table, using the PROCCTE and
            // PROCEVENTOCTE columns.
            string insertCommandText = $@"INSERT INTO TBCTERECEPTIONPOWERBI (JOBID, DOCUMENTKEY, PROCCTE, PROCEVENTOCTE, EMISSIONDATE, ENTRYDATE, ORIGIN, EVENTTYPE, DOCUMENTTYPE, CLIENTID, CLIENTSECRET, REPROCESS) 
                               VALUES ({dbProvider.DBParameterPrefix()}JOBID, {dbProvider.DBParameterPrefix()}DOCUMENTKEY, {dbProvider.DBParameterPrefix()}PROCCTE, {dbProvider.DBParameterPrefix()}PROCEVENTOCTE, {dbProvider.DBParameterPrefix()}EMISSIONDATE, {dbProvider.DBParameterPrefix()}ENTRYDATE, {dbProvider.DBParameterPrefix()}ORIGIN, {dbProvider.DBParameterPrefix()}EVENTTYPE, {dbProvider.DBParameterPrefix()}DOCUMENTTYPE, {dbProvider.DBParameterPrefix()}CLIENTID, {dbProvider.DBParameterPrefix()}CLIENTSECRET, {dbProvider.DBParameterPrefix()}REPROCESS)";

            foreach (var cte in cteList)
            {
                // A new parameter set per item.
                DataBaseParameters parameters = new DataBaseParameters(dbProvider);
                parameters.Add("JOBID", cte.JobId);
                parameters.Add("DOCUMENTKEY", cte.DocumentKey);
                parameters.Add("PROCCTE", cte.ProcCTe);
                parameters.Add("PROCEVENTOCTE", cte.ProcEventoCTe);
                // EMISSIONDATE and ENTRYDATE are explicitly typed as DateTime.
                parameters.Add(dbProvider.CreateParameter("EMISSIONDATE", cte.EmissionDate, ParameterDirection.Input, DbType.DateTime));
                parameters.Add(dbProvider.CreateParameter("ENTRYDATE", cte.EntryDate, ParameterDirection.Input, DbType.DateTime));
                // ORIGIN and DOCUMENTTYPE are stored through GetHashCode, which gives an
                // int-backed enum's numeric value.
                parameters.Add("ORIGIN", cte.Origin.GetHashCode());
                parameters.Add("EVENTTYPE", cte.EventType);
                parameters.Add("DOCUMENTTYPE", cte.DocumentType.GetHashCode());
                parameters.Add("CLIENTID", cte.ClientId);
                parameters.Add("CLIENTSECRET", cte.ClientSecret);
                // Marks the row as reprocessed.
                parameters.Add("REPROCESS", 1);

                // Per-item failures are logged and skipped, so one bad row does not stop the
                // others.
                try
                {
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, insertCommandText, parameters, false);
                }
                catch (Exception ex)
                {
                    // Logged only at debug level.
                    log.DebugFormat("Falha ao inserir para reprocessamento a CTe Recepção {0}, TipoDocumento: {1}, Evento: {2}. Detalhes: {3}", cte.DocumentKey, cte.DocumentType, cte.EventType, ex);
                }
            }
        }

        /// <summary>
        /// Gets the reprocess by origin and period.
        /// </summary>
        /// <param name="jobIds">Job ID.</param>
        /// <param name="filter"><see cref="DataAnalysisFilter"/>The filter by jobId and Date range.</param>
        /// <returns>List of documents that needs to be reprocessed.</returns>
        public override List<ReprocessPowerBI> GetReprocessPowerBIByJobIdList(List<long> jobIds, DataAnalysisFilter filter)
        {
            // Empty when the requested page holds no rows.
            List<ReprocessPowerBI> powerBiList = new List<ReprocessPowerBI>();

            // The base class builds the ORDER BY expression used by ROW_NUMBER, so the sort
            // decides which rows fall on each page.
            string sortingCommand = SortingCommand(filter.ListSorting);
            // A positive filter.JobId replaces the list entirely. Example: JobId 7 gives "7";
            // JobId 0 with [3, 5] gives "3,5". With JobId 0 or less, the list must not be empty,
            // or the query gets "IN ()".
            string jobIdList = filter.JobId > 0 ? filter.JobId.ToString() : string.Join(",", jobIds);

            // The rows for page p of size s have LINHA from (p-1)*s+1 to p*s. Example: page 3,
            // size 20 keeps LINHA > 40 and < 61, which is rows 41 to 60. Pages start at 1: page 0
            // gives LINHA < 1 and no rows.
            var paginationClause = @" WHERE LINHA > (({0}CURRENTPAGE - 1) * {0}PAGESIZE) AND LINHA < (({0}CURRENTPAGE - 1) * {0}PAGESIZE + {0}PAGESIZE + 1) ";

            // ROW_NUMBER numbers every matching row in sort order before paging. The outer ORDER
            // BY LINHA keeps the page in that order. BETWEEN includes both ends of the
            // creation-date range.
            var sqlString = @"SELECT * FROM (
                                    SELECT 
                                        ROW_NUMBER() OVER (ORDER BY " + sortingCommand + @") AS LINHA, 
                                        REPROCESS.*, 
                                        JOB.JOBNAME 
                                    FROM TBREPROCESSPOWERBI REPROCESS
                                    INNER JOIN TBNDDJOB JOB ON REPROCESS.JOBID = JOB.ID 
                                    WHERE 
                                        JOB.KIND = {0}TIPODOJOB AND
                                        REPROCESS.JOBID IN (" + jobIdList + @") AND
                                        REPROCESS.DATACRIACAO BETWEEN {0}DATACRIACAOINICIAL AND {0}DATACRIACAOFINAL
                                ) TABLERESULTIN
                                " + paginationClause + @"
                                ORDER BY LINHA";
            // string.Format replaces every {0} with the provider's parameter prefix. The sort text
            // and the job id list are already part of the string at this point, so a brace inside
            // them would make Format throw.
            sqlString = string.Format(sqlString, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DataBaseContext.Instance.Provider);
            // CURRENTPAGE and PAGESIZE each appear several times in the SQL but are added once, by
            // name.
            parameters.Add(dbProvider.CreateParameter("CURRENTPAGE", filter.CurrentPage, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("PAGESIZE", filter.PageSize, ParameterDirection.Input, DbType.Int32));
            // Only requests whose job KIND equals filter.TipoJob are listed.
            parameters.Add(dbProvider.CreateParameter("TIPODOJOB", filter.TipoJob, ParameterDirection.Input, DbType.Int32));
            // The two bounds limit DATACRIACAO; both are inclusive under BETWEEN.
            parameters.Add(dbProvider.CreateParameter("DATACRIACAOINICIAL", filter.DataInicial, ParameterDirection.Input, DbType.DateTime));
            parameters.Add(dbProvider.CreateParameter("DATACRIACAOFINAL", filter.DataFinal, ParameterDirection.Input, DbType.DateTime));

            // Unlike the other reads, this query passes bound parameters.
            var dataSet = DataBaseHelper.ExecuteDataSet(
                                            dbConnection,
                                            dbTransaction,
                                            CommandType.Text,
                                            sqlString,
                                            parameters);

            // Each row becomes a ReprocessPowerBI through FillReprocessPowerBI, in LINHA order.
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                powerBiList.Add(FillReprocessPowerBI(dataRow));
            }

            // Returns at most PageSize requests for the requested page.
            return powerBiList;
        }
    }
}
