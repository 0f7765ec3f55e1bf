/*
 * Reads and writes the request bookkeeping tables (TBREQUEST, TBREQUESTINSTANCE,
 * TBREQUESTDOCUMENT) and the archived document tables, along with their sibling tables named with
 * the _EVT, _COMP and _INUT suffixes. Every method runs on the inherited dbConnection and
 * dbTransaction, so its work joins whatever transaction the caller has open. Most statements place
 * the provider's parameter prefix into the SQL with string.Format before the values are bound
 * through DataBaseParameters; the rest build the statement by concatenation. Event reads from
 * FindEventsByOid and FindEventById pass through FillColdNFeEvent, which makes a further query per
 * delivery-receipt event through GetDeliveryReceiptDataByEventId.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.Events;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Collections;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.Util;
using System.Data.Common;
using System.Data.OracleClient;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractColdDAOImpl : AbstractDAOImpl, IColdDAO
    {
        /// <summary>
        /// Returns every instance id recorded for the request, in the order the database returns
        /// them, and an empty list when there are none.
        /// </summary>
        public List<long> FindRequestInstanceIdByRequestId(long requestId)
        {
            string query = string.Format("SELECT REQUESTINSTANCEID FROM tbRequestInstance WHERE REQUESTID = {0}", requestId);
            // This overload takes no parameter collection, so the request id is embedded in the
            // SQL text.
            DataSet ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query, this.dbProvider);

            List<long> rInsIDs = new List<long>();

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                rInsIDs.Add(Convert.ToInt64(row["REQUESTINSTANCEID"]));
            }

            // The DataSet is disposed here because only the copied longs leave the method.
            ds.Dispose();
            return rInsIDs;
        }


        /// <summary>
        /// Changes the status and the file name of one instance row in a single statement, so the
        /// two values are always written together.
        /// </summary>
        public void UpdateRequestInstanceStatusAndFileName(long requestInstanceId, RequestInstanceStatus newStatus, string newFileName)
        {
            string sql = @"UPDATE TBREQUESTINSTANCE SET REQUESTINSTANCESTATUS = {0}NEWSTATUS, FILENAME = {0}FILENAME WHERE REQUESTINSTANCEID = {0}REQUESTINSTANCEID";
            // Each {0} becomes the provider's prefix, giving for example NEWSTATUS the same name
            // that the parameter added below carries.
            sql = string.Format(sql, this.dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);
            // The status is stored as the integer that GetHashCode returns for the enum value, and
            // HasRequestStatus reads it back by the same rule.
            parameters.Add("NEWSTATUS", newStatus.GetHashCode());
            parameters.Add("FILENAME", newFileName);
            parameters.Add("REQUESTINSTANCEID", requestInstanceId);

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Removes all document rows of the instance. The instance row itself and its request are
        /// left in place.
        /// </summary>
        public void DeleteRequestDocuments(long requestInstanceId)
        {
            string sql = "DELETE FROM TBREQUESTDOCUMENT WHERE REQUESTINSTANCEID = " + requestInstanceId.ToString();
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Reports whether the request currently holds the given status. When no TBREQUEST row
        /// matches the id, the method returns true without comparing anything.
        /// </summary>
        public bool HasRequestStatus(long requestId, RequestStatus status)
        {
            string sql = "SELECT REQUESTSTATUS FROM TBREQUEST WHERE REQUESTID = " + requestId.ToString();
            DataSet dsRequest = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, this.dbProvider);

            // The match is checked against the first row only, comparing the stored integer with
            // the status's GetHashCode value.
            if (dsRequest.Tables[0].Rows.Count == 0)
                return true;
            else
                return (status.GetHashCode() == Convert.ToInt32(dsRequest.Tables[0].Rows[0]["REQUESTSTATUS"]));
        }

        /// <summary>
        /// Stores one document under the instance id taken from its Package, so Package must be set
        /// before the call or the access throws a NullReferenceException.
        /// </summary>
        public void InsertRequestDocument(ColdRequestDocumentVO document)
        {
            string sql = @"INSERT INTO TBREQUESTDOCUMENT (REQUESTINSTANCEID, DOCUMENTDATA, DOCUMENTID, FILENAME)
                            VALUES ({0}REQUESTINSTANCEID, {0}DOCUMENTDATA, {0}DOCUMENTID, {0}FILENAME)";
            sql = string.Format(sql, this.dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);
            parameters.Add("REQUESTINSTANCEID", document.Package.RequestInstanceId);
            parameters.Add("DOCUMENTDATA", document.DocumentData);
            parameters.Add("DOCUMENTID", document.OID);
            parameters.Add("FILENAME", document.FileName);

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Selects the named columns of one row, found by OID, from a table chosen at run time.
        /// Column and table names go into the SQL as given; only the OID is bound.
        /// </summary>
        public DataSet GetColdRegisterValues(string tableName, long OID, List<string> columnsToRetrieve)
        {
            string query = "SELECT ";
            foreach (string column in columnsToRetrieve)
                query += column + ",";
            // Drops the trailing comma, so ["A","B"] gives "SELECT A,B". With an empty list it
            // drops the space after SELECT instead, which leaves no column list.
            query = query.Remove(query.Length - 1);
            query += " FROM " + tableName + " WHERE OID = {0}OID";

            query = string.Format(query, this.dbProvider.DBParameterPrefix());
            DataBaseParameters dataParameters = new DataBaseParameters(this.dbProvider);
            dataParameters.Add("OID", OID);

            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query, dataParameters, this.dbProvider);
        }
        /// <summary>
        /// Loads every page of the document that the row OID belongs to. Pages are matched on
        /// series, document number and IDE_ID, are returned in DocSequence order, and each keeps
        /// its content and MascaraID.
        /// </summary>
        public virtual List<DocumentPage> RetrieveAllDocumentPages(long OID, string fdfColumn, string tableName)
        {
            List<DocumentPage> result = new List<DocumentPage>();
            string numIdeColumn = "";

            // The first matching marker wins, tested in the order MDFE, NFE, CTE and ignoring
            // case. For example "XML_CTE" matches none of the first two, so it is tagged CTE.
            if (fdfColumn.IndexOf("MDFE", StringComparison.OrdinalIgnoreCase) >= 0)
                numIdeColumn = "MDFE";
            else if (fdfColumn.IndexOf("NFE", StringComparison.OrdinalIgnoreCase) >= 0)
                numIdeColumn = "NFE";
            else if (fdfColumn.IndexOf("CTE", StringComparison.OrdinalIgnoreCase) >= 0)
                numIdeColumn = "CTE";
            else
                numIdeColumn = "UNKNOWN";

            string columnName = "IDE_ID";
            // Maps the tag to the column holding the document number; "XML_CTE" leads to IDE_NCT.
            // When nothing matches, IDE_ID is used, and the second condition then repeats the
            // third.
            switch (numIdeColumn)
            {
                case "NFE":
                    columnName = "IDE_NNF";
                    break;
                case "CTE":
                    columnName = "IDE_NCT";
                    break;
                case "MDFE":
                    columnName = "IDE_NMDF";
                    break;
                default:
                    columnName = "IDE_ID";
                    break;
            }
            string providerParam = this.dbProvider.DBParameterPrefix();
            // Each subquery reads its column from the row with the given OID, so every row sharing
            // those three values is returned as a page, the given row among them.
            string query = "\r\n        SELECT " + fdfColumn + " AS Content, MascaraID" +
                "\r\n        FROM " + tableName +
                "\r\n        WHERE" +
                "\r\n            IDE_SERIE = (SELECT IDE_SERIE FROM " + tableName + " WHERE OID = " + providerParam + "OID)" +
                "\r\n            AND " + columnName + " = (SELECT " + columnName + " FROM " + tableName + " WHERE OID = " + providerParam + "OID)" +
                "\r\n            AND IDE_ID = (SELECT IDE_ID FROM " + tableName + " WHERE OID = " + providerParam + "OID)" +
                "\r\n        ORDER BY DocSequence ASC";

            // One OID parameter serves all three subqueries because they share the same name.
            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);
            parameters.Add("OID", OID);

            DataSet dsData;
            // Any exception from the first query sends control to the catch, which retries with a
            // filter on IDE_ID alone; an exception from the retry propagates to the caller.
            try
            {
                dsData = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query, parameters, this.dbProvider);
            }
            catch
            {
                //Para os CTe's de Complemento de Valores o SQL anterior pode falhar na busca. 
                //Neste caso, podemos executar um SQL mais leve para buscar as informações.
                string aux_query = "\r\n            SELECT " + fdfColumn + " AS Content, MascaraID" +
                    "\r\n            FROM " + tableName +
                    "\r\n            WHERE IDE_ID = (SELECT IDE_ID FROM " + tableName + " WHERE OID = " + providerParam + "OID)" +
                    "\r\n            ORDER BY DocSequence ASC";

                dsData = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, aux_query, parameters, this.dbProvider);
            }

            // Only the first table of the result is read, and both fields are turned into strings
            // with ToString.
            foreach (DataRow row in dsData.Tables[0].Rows)
            {
                DocumentPage newRowData = new DocumentPage();
                newRowData.MaskId = row["MascaraID"].ToString();
                newRowData.Content = row["Content"].ToString();
                result.Add(newRowData);
            }
            return result;
        }

        /// <summary>
        /// Deletes only the TBREQUEST row; its instances and documents are not touched by this
        /// statement.
        /// </summary>
        public void DeleteDownloadRequest(long requestId)
        {
            string sql = "DELETE FROM TBREQUEST WHERE REQUESTID = " + requestId.ToString();
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Lists the OIDs of rows in the given table with DOCSEQUENCE 1, the first value of the
        /// sequence that RetrieveAllDocumentPages orders by, whose IDE_DEMI is on or after the
        /// given date.
        /// </summary>
        public DataSet GetOIDs(string tableName, DateTime minEmissionDate)
        {
            string sql = @"select OID from {0} WHERE DOCSEQUENCE = 1 AND IDE_DEMI >= {1}EMISDATE";
            sql = string.Format(sql, tableName, this.dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);
            parameters.Add("EMISDATE", minEmissionDate);
            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, this.dbProvider);
        }

        /// <summary>
        /// Reads a caller-supplied column list, for example "A, B", from the row with the given
        /// OID; the list goes into the SQL text as given.
        /// </summary>
        public DataSet GetExtraFields(long oid, string fields, string tableName)
        {
            string sql = String.Format(@"SELECT {0} FROM {1} WHERE OID = {2}OID", fields, tableName, this.dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);
            parameters.Add("OID", oid);
            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, this.dbProvider);
        }

        /// <summary>
        /// Runs caller-built SQL unchanged, so any placeholders in it must already carry the
        /// provider prefix and match the names in the parameters.
        /// </summary>
        public DataSet ExecuteSelectQueryWithParameters(string query, DataBaseParameters parameters)
        {
            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query, parameters, this.dbProvider);
        }


        /// <summary>
        /// Reads XML_DADOSADIC for the document identified by the access key, matching on series,
        /// document number and IDE_ID, much as RetrieveAllDocumentPages does.
        /// </summary>
        public DataSet GetXmlAdditionalData(string documentKey, string tableName)
        {
            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);

            string serie, ide_id, psideserie, psideiddoc, mydocnumber;
            //Obtem e separa os campos que formam a chave de acesso
            HelperXml.GetDocumentNumberFields(documentKey, out serie, out ide_id, out psideserie, out psideiddoc, out mydocnumber);
            // The document-number column depends on the IDE_ID part of the key, so the parameter
            // name built from it changes with the document kind as well.
            string docColumn = HelperXml.GetColumnName(ide_id);
            // The key is reassigned to its prefixed form here, and that form is the value compared
            // with IDE_ID.
            documentKey = HelperXml.MountDocumentKeyWithPrefix(documentKey);

            // docColumn fills {2} both as the column name and as the parameter name after the
            // prefix, so both sides of that condition share one identifier.
            string query = string.Format(@"SELECT XML_DADOSADIC FROM {0} WHERE IDE_SERIE = {1}IDE_SERIE AND {2} = {1}{2} AND IDE_ID = {1}IDE_ID", tableName, this.dbProvider.DBParameterPrefix(), docColumn);

            parameters.Add(this.dbProvider.CreateParameter("IDE_SERIE", psideserie, ParameterDirection.Input, DbType.Int32));
            parameters.Add(this.dbProvider.CreateParameter(docColumn ?? "", psideiddoc, ParameterDirection.Input, DbType.Int32));
            parameters.Add(this.dbProvider.CreateParameter("IDE_ID", documentKey, ParameterDirection.Input, DbType.AnsiString));

            DataSet data = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query, parameters, this.dbProvider);

            // Returns null rather than an empty DataSet when there is no row, so callers test for
            // null.
            return ((data != null) && (data.Tables != null) && (data.Tables.Count > 0) && (data.Tables[0].Rows.Count > 0)) ? data : null;
        }

        /// <summary>
        /// Returns the events of one document row from the table with the _EVT suffix, newest
        /// registration first and highest NSEQ first within equal times.
        /// </summary>
        public IList<ColdNFeEventVO> FindEventsByOid(long oId, string coldTableName)
        {
            string sqlParameterPrefix = this.dbProvider.DBParameterPrefix();
            string eventTableName = coldTableName + "_EVT";
            string eventCompTableName = coldTableName + "_COMP";
            bool hasTableCOMP = this.FindTable(eventCompTableName);

            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT TE.EVENTID, TE.OID, TE.XML_PROCEVENTO, TE.TPEVENTO, TE.NSEQ, TE.NPROT, TE.DHREGEVENTO ");
            sb.Append("FROM " + eventTableName + " TE ");            
            sb.Append("WHERE TE.OID = " + sqlParameterPrefix + "OID ");
            sb.Append("ORDER BY TE.DHREGEVENTO DESC, TE.NSEQ DESC");            

            string sql = sb.ToString();

            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);
            parameters.Add("OID", oId);

            // The rows are turned into value objects by FillColdNFeEvent, which may make one more
            // query per row.
            DataSet dsColdNFeEvent = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, this.dbProvider);            

            if (dsColdNFeEvent != null && dsColdNFeEvent.Tables.Count > 0)
                return this.FillColdNFeEvent(dsColdNFeEvent.Tables[0], coldTableName);
            else
                return null;
        }

        /// <summary>
        /// Returns the raw COMP bytes stored for one event in the table with the _COMP suffix.
        /// FindTable is checked first, so a base table with no _COMP companion yields null rather
        /// than a query against a missing name.
        /// </summary>
        public byte[] GetDeliveryReceiptDataByEventId(long eventId, string coldTableName)
        {
            string sqlParameterPrefix = this.dbProvider.DBParameterPrefix();
            string eventCompTableName = coldTableName + "_COMP";
            string sql = "SELECT COMP FROM " + eventCompTableName + " WHERE EVENTID = " + sqlParameterPrefix + "EVENTID";

            if (this.FindTable(eventCompTableName))
            {
                DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);
                parameters.Add("EVENTID", eventId);
                DataSet _dtSet = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, this.dbProvider);

                // Only the first row is used. The direct cast to byte[] throws if COMP holds
                // DBNull.
                if (_dtSet.Tables[0].Rows.Count == 0)
                    return null;
                else
                    return (byte[])_dtSet.Tables[0].Rows[0]["COMP"];
            }
            else
                return null;
        }
        /// <summary>
        /// Reports whether any _COMP row exists for the event. Any exception during the query is
        /// caught, and the method then returns false.
        /// </summary>
        public bool EVTHasImgCom(long EventId, string tableName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT COUNT(*) ");
            sb.Append("FROM {1} ");
            sb.Append("WHERE {1}.EVENTID = {0}EVENTID");
            // Only {0} and {1} appear in the format; EventId is passed as a third argument but not
            // used in the text.
            string sql = string.Format(sb.ToString(), this.dbProvider.DBParameterPrefix(), tableName + "_COMP", EventId);
            try
            {
                DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);
                parameters.Add("EVENTID", EventId);
                DataSet dsCount = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, this.dbProvider);
                if (dsCount != null && dsCount.Tables.Count > 0 && dsCount.Tables[0].Rows.Count > 0)
                    return Convert.ToInt64(dsCount.Tables[0].Rows[0][0]) > 0;
            }
            catch (Exception)
            {
                //eating the exception
            }
            return false;
        }
        /// <summary>
        /// Fetches the COMP image for the event of a document chosen by its type and sequence
        /// number, by joining the base table, its _EVT table and its _COMP table.
        /// </summary>
        public byte[] GetImgFromDeliveryReceiptEvent(long oId, string coldTableName, int tpEvento, int nSeq)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select comp from {1} cte");
            sb.Append(" inner join {1}_EVT evt on cte.OID = evt.OID");
            sb.Append(" inner join {1}_COMP comp on comp.EVENTID = evt.EVENTID");
            sb.Append(" where cte.OID = {0}OID and evt.TPEVENTO = {0}TPEVENTO and evt.NSEQ = {0}NSEQ");

            // {1} is used three times, so a base name T becomes T, T_EVT and T_COMP in the joins.
            string sql = string.Format(sb.ToString(), this.dbProvider.DBParameterPrefix(), coldTableName);

            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);
            parameters.Add("OID", oId);
            parameters.Add("TPEVENTO", tpEvento);
            parameters.Add("NSEQ", nSeq);
            DataSet dsColdCTeEventImg = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, this.dbProvider);

            // Only the first joined row's bytes are returned; null means no matching event or no
            // image.
            if (dsColdCTeEventImg != null && dsColdCTeEventImg.Tables[0].Rows.Count > 0)
                return (byte[])dsColdCTeEventImg.Tables[0].Rows[0]["comp"];
            else
                return null;
        }

        /// <summary>
        /// Counts the rows in the _EVT table for one OID and returns true when the count is above
        /// zero.
        /// </summary>
        public bool HaveEventsByOid(long oId, string coldTableName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT COUNT(*) ");
            sb.Append("FROM {1} ");
            sb.Append("WHERE {1}.OID = {0}OID ");
            string sql = string.Format(sb.ToString(), this.dbProvider.DBParameterPrefix(), coldTableName + "_EVT");

            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);
            parameters.Add("OID", oId);
            DataSet dsCount = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, this.dbProvider);

            // COUNT(*) comes back as a single row with a single column, which Convert.ToInt64
            // reads whatever numeric type the provider returns.
            if (dsCount != null && dsCount.Tables.Count > 0 && dsCount.Tables[0].Rows.Count > 0)
                return Convert.ToInt64(dsCount.Tables[0].Rows[0][0]) > 0;
            else
                return false;
        }

        public ColdNFeEventVO FindEventById(long eventId, string coldTableName)
        {
            string sqlParameterPrefix = this.dbProvider.DBParameterPrefix();
            string eventTableName = coldTableName + "_EVT";

            // Only the event table is read, so an event with no _COMP row is found too.
            // FillColdNFeEvent loads the image by event id.
            string sql = "SELECT TE.EVENTID, TE.OID, TE.XML_PROCEVENTO, TE.TPEVENTO, TE.NSEQ, TE.NPROT, TE.DHREGEVENTO " +
                            "FROM " + eventTableName + " TE " +
                            "WHERE TE.EVENTID = " + sqlParameterPrefix + "EVENTID";

            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);
            parameters.Add("EVENTID", eventId);
            DataSet dsColdNFeEvent = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, this.dbProvider);

            if (dsColdNFeEvent != null && dsColdNFeEvent.Tables[0].Rows.Count > 0)
                return this.FillColdNFeEvent(dsColdNFeEvent.Tables[0], coldTableName)[0];
            else
                return null;
        }

        /// <summary>
        /// Multi-id form of HaveEventsByOid: true when any of the given OIDs has at least one
        /// event. At least one id is required, since oId[0] is read without a check.
        /// </summary>
        public bool HaveEventsByOid(string coldTableName, params long[] oId)
        {
            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);

            string where = "({0}.OID = {1}OID1";
            parameters.Add("OID1", oId[0]);
            // Parameters are numbered from 1, so {5, 9} gives "(T_EVT.OID = pOID1 OR T_EVT.OID =
            // pOID2)", where p stands for the provider prefix.
            for (int i = 1; i < oId.Length; i++)
            {
                where += " OR {0}.OID = {1}OID" + (i + 1);
                parameters.Add("OID" + (i + 1), oId[i]);
            }
            where += ")";

            where = string.Format(where, coldTableName + "_EVT", this.dbProvider.DBParameterPrefix());

            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT COUNT(*) ");
            sb.Append("FROM {1} ");
            sb.Append("WHERE {0} ");
            // The finished filter is passed as a format argument, not as format text, so nothing
            // in it is parsed again.
            string sql = string.Format(sb.ToString(), where, coldTableName + "_EVT");

            DataSet dsCount = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, this.dbProvider);

            if (dsCount != null && dsCount.Tables.Count > 0 && dsCount.Tables[0].Rows.Count > 0)
                return Convert.ToInt32(dsCount.Tables[0].Rows[0][0]) > 0;
            else
                return false;
        }
        /// <summary>
        /// Converts each event row into a ColdNFeEventVO, keeping row order. An empty table gives
        /// an empty list, not null.
        /// </summary>
        public IList<ColdNFeEventVO> FillColdNFeEvent(DataTable dtColdNFeEvent, string coldTableName)
        {
            IList<ColdNFeEventVO> colNFeEvent = new List<ColdNFeEventVO>();

            if (dtColdNFeEvent.Rows.Count > 0)
            {
                ColdNFeEventVO ownerVO;

                for (int i = 0; i < dtColdNFeEvent.Rows.Count; i++)
                {
                    ownerVO = new ColdNFeEventVO();
                    // DHREGEVENTO is cast directly, so DBNull there throws an
                    // InvalidCastException.
                    ownerVO.DhRegEvento = (DateTime)dtColdNFeEvent.Rows[i]["DHREGEVENTO"];
                    ownerVO.EventId = Convert.ToInt64(dtColdNFeEvent.Rows[i]["EVENTID"]);
                    ownerVO.NProt = Convert.ToInt64(dtColdNFeEvent.Rows[i]["NPROT"]);
                    // NSEQ and TPEVENTO are narrowed to byte; a stored value above 255 makes
                    // Convert.ToByte throw an OverflowException.
                    ownerVO.NSeq = Convert.ToByte(dtColdNFeEvent.Rows[i]["NSEQ"]);
                    ownerVO.OId = Convert.ToInt64(dtColdNFeEvent.Rows[i]["OID"]);
                    ownerVO.TpEvento = Convert.ToByte(dtColdNFeEvent.Rows[i]["TPEVENTO"]);
                    // The stored XML is decompressed, parsed and written back without indentation.
                    // A value that does not parse as XML makes XDocument.Parse throw.
                    ownerVO.XmlProcEvento = XDocument.Parse(Compression.DeCompress((string)dtColdNFeEvent.Rows[i]["XML_PROCEVENTO"])).ToString(SaveOptions.DisableFormatting);

                    // Only delivery-receipt events get an attachment, which costs one extra query
                    // per such row.
                    if (ownerVO.TpEvento == EventEnum.NFeDeliveryReceipt.GetHashCode())
                    {
                        byte[] imgProtocolo = this.GetDeliveryReceiptDataByEventId(ownerVO.EventId, coldTableName);

                        if (imgProtocolo != null)
                        {
                            // The image is sent as Base64 with a fixed jpg extension; for event 42
                            // the file name is "Comprovante_42".
                            ownerVO.EventExtraDoc = new EventExtraDocVO()
                            {
                                FileBase64 = Convert.ToBase64String(imgProtocolo),
                                FileExtension = "jpg",
                                FileName = string.Format("Comprovante_{0}", ownerVO.EventId),
                            };
                        }
                    }

                    colNFeEvent.Add(ownerVO);
                }
            }

            return colNFeEvent;
        }
        /// <summary>
        /// Busca Event Summary filtrando pelas chaves passadas no parametro
        /// </summary>
        /// <param name="coldTableName">Nome da tabela sem os sufixos. Ex: Passar CTE para pegar a tabela CTE e a CTE_EVT</param>
        /// <param name="docKeys">SerieDocNumber</param>
        /// <returns>Dataset contendo apenas a chave BR e o tipo de evento</returns>
        public DataSet GetEventsSummary(string coldTableName, List<string> docKeys)
        {
            // The format keeps {0} for the base table name and {1} for the prefix; both are filled
            // only once, after the loop, on the finished text.
            StringBuilder whereFiltro = new StringBuilder("SELECT C.IDE_ID, E.TPEVENTO, E.NSEQ\r\n"
                                                        + "                  FROM {0} C, {0}_EVT E\r\n"
                                                        + "                  WHERE C.DOCSEQUENCE = 1 AND\r\n"
                                                        + "                        C.OID = E.OID AND (");
            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);

            // Each key adds one parenthesised group joined with OR, and its parameter names end in
            // the key's index. Two keys give "(... _0) OR (... _1)", so no two names collide.
            for (int i = 0; i < docKeys.Count; i++)
            {
                string docKey = docKeys[i];
                string serie, ide_id, psideserie, psideiddoc, mydocnumber;
                //Obtem e separa os campos que formam a chave de acesso
                HelperXml.GetDocumentNumberFields(docKey, out serie, out ide_id, out psideserie, out psideiddoc, out mydocnumber);
                // The document-number column is worked out per key, so one call can mix kinds of
                // keys, each group naming its own column.
                string docColumn = HelperXml.GetColumnName(ide_id);
                docKey = HelperXml.MountDocumentKeyWithPrefix(docKey);

                if (i > 0) whereFiltro.Append(" OR ");

                whereFiltro.Append("(C.IDE_SERIE = {1}IDE_SERIE_" + i + " AND ");
                whereFiltro.Append("C." + docColumn + " = {1}" + docColumn + "_" + i + " AND ");
                whereFiltro.Append("C.IDE_ID = {1}IDE_ID_" + i + ")");

                parameters.Add(this.dbProvider.CreateParameter("IDE_SERIE_" + i, psideserie, ParameterDirection.Input, DbType.Int32));
                parameters.Add(this.dbProvider.CreateParameter(docColumn + "_" + i, psideiddoc, ParameterDirection.Input, DbType.Int32));
                parameters.Add(this.dbProvider.CreateParameter("IDE_ID_" + i, docKey, ParameterDirection.Input, DbType.AnsiString));
            }

            // Closes the parenthesis opened after "C.OID = E.OID AND", which keeps the OR groups
            // from weakening the join condition.
            whereFiltro.Append(")");

            string sqlEventsSummary = string.Format(whereFiltro.ToString(), coldTableName, this.dbProvider.DBParameterPrefix());
            return DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sqlEventsSummary, parameters, this.dbProvider);
        }
        /// <summary>
        /// Stamps the row with DateTime.Now, the local clock of the process running this code, not
        /// the database server's time.
        /// </summary>
        public void UpdateLastInteraction(long documentOID, string tableName)
        {
            string sql = "UPDATE {0} SET LASTINTERACTION = {1}LASTINTERACTION WHERE OID = {1}OID";

            sql = string.Format(sql, tableName, this.dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);
            parameters.Add("LASTINTERACTION", DateTime.Now);
            parameters.Add("OID", documentOID);

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, false);
        }
        /// <summary>
        /// Looks up the record matching the issuer's CNPJ_STR, number range, series and model.
        /// Returns -1 when nothing matches; otherwise returns the first row's ID.
        /// </summary>
        public long GetNullifyID(string tableName, string emitCnpj, int initialDocNum, int finalDocNum, short serie, short model)
        {
            string sql = string.Format(@"SELECT ID FROM {0} WHERE CNPJ_STR = {1}CNPJ_STR AND NNFINI = {1}NNFINI AND NNFFIN = {1}NNFFIN AND SERIE = {1}SERIE AND MODEL = {1}MODEL", tableName, this.dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);
            parameters.Add("CNPJ_STR", emitCnpj);
            parameters.Add("NNFINI", initialDocNum);
            parameters.Add("NNFFIN", finalDocNum);
            parameters.Add("SERIE", serie);
            parameters.Add("MODEL", model);

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, this.dbProvider);

            if (dsResult.Tables[0].Rows.Count == 0)
                return -1;
            else
                return Convert.ToInt32(dsResult.Tables[0].Rows[0]["ID"]);
        }
        /// <summary>
        /// Reads XML_INUT from the table with the _INUT suffix, by id; the first column of the
        /// first row is returned as a string, or an empty string when there is no row.
        /// </summary>
        public string GetProcInutByID(string tableName, long id)
        {
            string sql = string.Format(@"SELECT XML_INUT FROM {0}_INUT WHERE ID = {1}ID", tableName, this.dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);
            parameters.Add("ID", id);

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, this.dbProvider);

            if (dsResult.Tables[0].Rows.Count == 0)
                return string.Empty;
            else
                return dsResult.Tables[0].Rows[0][0].ToString();
        }
        /// <summary>
        /// Returns the ID of the first row in the given table linked to the event, or -1 when none
        /// is linked; callers compare the result with -1.
        /// </summary>
        public long GetDeliveryReceiptID(long eventId, string tableName)
        {
            string sql = string.Format(@"SELECT ID FROM {0} WHERE EVENTID = {1}EVENTID", tableName, this.dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);
            parameters.Add("EVENTID", eventId);

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters, this.dbProvider);

            if (dsResult.Tables[0].Rows.Count == 0)
                return -1;
            else
                return Convert.ToInt32(dsResult.Tables[0].Rows[0]["ID"]);
        }
    }
}
