/*
 * Oracle data access for the document log: it takes IDs from Oracle sequences, inserts or updates
 * TBLOGDOCUMENT rows, writes messages, prunes status rows, looks up records by fields cut from a
 * document key, and bulk-loads TempKeys. Every command goes through DataBaseHelper on the
 * inherited dbConnection and dbTransaction, so it joins the caller's open transaction. Each SQL
 * template holds {0} placeholders that are replaced by the provider's parameter prefix before
 * execution. Model, serie, number, emission type and the split CNPJ parts come from HelperXml, so
 * the stored columns and the lookups match on the same decomposition.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Processor;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Data;
using System.Data.OracleClient;
using System.Globalization;
using System.Text;

namespace JalvaTec.Services.DAO.Oracle
{
	/// <summary>
	/// Description: Camada de Acesso a Dados - Oracle
	/// </summary>
	public class OracleLogDocumentDAOImpl : AbstractLogDocumentDAOImpl
	{
		/// <summary>
		/// Reads the next TBLOGDOCUMENT_SEQ value through DUAL; each call consumes a sequence value
		/// even if the row using it is never committed.
		/// </summary>
		public override long GetNewLogDocID()
		{
			return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT TBLOGDOCUMENT_SEQ.NEXTVAL FROM DUAL"));
		}

		/// <summary>
		/// Same pattern as GetNewLogDocID, drawing from TBRELATEDDOCUMENT_SEQ.
		/// </summary>
		public override long GetNewRelatedDocumentID()
		{
			return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT TBRELATEDDOCUMENT_SEQ.NEXTVAL FROM DUAL"));
		}

		/// <summary>
		/// Chooses INSERT when DocumentId is zero or negative, otherwise UPDATE by LOGDOCID;
		/// EMISSIONDATE and DEST are only written on insert, so an update never changes them.
		/// </summary>
		public override void InsertorUpdateLogDocument(LogDocumentVO document)
		{
			string behavior = null;
			// Key with its prefix removed; despite the variable name it feeds the ACCESSKEY
			// column, falling back to the full key when blank.
			string pEmissionDate = document.DocumentKey.RemoveDocumentKeyPrefix();
			// Mutates the caller's object, so the default emission date is visible to the caller
			// after the call.
			if (document.EmissionDate == DateTime.MinValue)
				document.EmissionDate = DateTime.Now;
			DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
			bool insert = (document.DocumentId <= 0);
			if (insert)
			{
				behavior = @"INSERT INTO TBLOGDOCUMENT
                            (LOGDOCID, EMISSIONDATE, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, ALLOWDELETE, HIDDEN, SERIE,
                             DOCUMENTSTATUS, LASTINTERACTION, ERPCONTROL, DEST, TOTALVALUE, XPED, DESTNAME, TOTALVALUEDFE, ACCESSKEY, EMISSIONTYPE, MODEL, CNPJEMITSTR, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV)
                        VALUES
                            ({0}LOGDOCID, {0}EMISSIONDATE, {0}JOBID, {0}DOCUMENTNUMBER, {0}DOCUMENTDATE, {0}ALLOWDELETE, {0}HIDDEN, {0}SERIE, 
                             {0}DOCUMENTSTATUS, {0}LASTINTERACTION, {0}ERPCONTROL, {0}DEST, {0}TOTALVALUE, {0}XPED, {0}DESTNAME, {0}TOTALVALUEDFE, {0}ACCESSKEY, {0}EMISSIONTYPE, {0}MODEL, {0}CNPJEMITSTR, {0}CNPJEMITBASE, {0}CNPJEMITORDEM, {0}CNPJEMITDV)";
				// The new id is copied into the VO before the INSERT executes, so the caller sees
				// it on the passed object.
				long logDocId = GetNewLogDocID();
				param.Add("LOGDOCID", logDocId);
				param.Add("EMISSIONDATE", document.EmissionDate);
				param.Add("DEST", document.Dest);
				document.DocumentId = logDocId;
			}
			else
				behavior = @"UPDATE TBLOGDOCUMENT SET
                            JOBID = {0}JOBID,
                            DOCUMENTNUMBER = {0}DOCUMENTNUMBER,
                            DOCUMENTDATE = {0}DOCUMENTDATE,
                            ALLOWDELETE = {0}ALLOWDELETE,
                            HIDDEN = {0}HIDDEN,
                            SERIE = {0}SERIE,
                            DOCUMENTSTATUS = {0}DOCUMENTSTATUS,
                            LASTINTERACTION = {0}LASTINTERACTION,
                            ERPCONTROL = {0}ERPCONTROL,
                            TOTALVALUE = {0}TOTALVALUE,
                            XPED = {0}XPED,
                            DESTNAME = {0}DESTNAME,
                            TOTALVALUEDFE = {0}TOTALVALUEDFE,
                            ACCESSKEY = {0}ACCESSKEY,
                            EMISSIONTYPE = {0}EMISSIONTYPE,
                            MODEL = {0}MODEL,
                            CNPJEMITSTR = {0}CNPJEMITSTR,
                            CNPJEMITBASE = {0}CNPJEMITBASE,
                            CNPJEMITORDEM = {0}CNPJEMITORDEM,
                            CNPJEMITDV = {0}CNPJEMITDV
                        WHERE LOGDOCID = {0}LOGDOCID";

			// Both templates need the prefix substituted here, after the branch, since only one of
			// them is kept in behavior.
			behavior = string.Format(behavior, dbProvider.DBParameterPrefix());
			// Splits the document key into the emitter CNPJ text (numDocAux), model, serie, number
			// and emission type; empty outputs make the code below fall back to VO values or zero.
			HelperXml.GetDocumentNumberFields(document.DocumentKey, out string numDocAux, out string model, out string serie, out string documentNumber, out string typeEmitInvoice);
			// Pads to 14 characters with leading zeros, e.g. "1234" becomes "00000000001234"; a
			// null numDocAux stays null through the null-conditional calls.
			string cnpjStr = numDocAux?.ToString()?.PadLeft(14, '0');
			var cnpjAlfaParams = HelperXml.GetParamsCNPJAlfa(cnpjStr);
			// When the key yields no number, a non-numeric VO DocumentNumber is replaced by the
			// whole key; the Int32 conversion for DOCUMENTNUMBER then needs that value to parse.
			if (String.IsNullOrEmpty(documentNumber))
			{
				bool isNumber = Int32.TryParse(document.DocumentNumber, out int numberOut);
				if (!isNumber)
					document.DocumentNumber = document.DocumentKey;
			}
			param.Add("JOBID", document.JobId);
			// A number cut from the key takes priority over the VO's own DocumentNumber.
			param.Add("DOCUMENTNUMBER", String.IsNullOrEmpty(documentNumber) ? Convert.ToInt32(document.DocumentNumber) : Convert.ToInt32(documentNumber));
			param.Add("DOCUMENTDATE", document.DocumentDate);
			param.Add("ALLOWDELETE", document.AllowDelete ? 1 : 0);
			param.Add("HIDDEN", document.Hidden ? 1 : 0);
			// Serie from the key is narrowed to Int16; otherwise the VO's Serie is stored
			// unchanged.
			param.Add("SERIE", String.IsNullOrEmpty(serie) ? document.Serie : Convert.ToInt16(serie));
			param.Add("LASTINTERACTION", DateTime.Now);
			// Empty strings and non-positive totals in the following parameters are stored as NULL
			// rather than as empty text or zero.
			param.Add("ERPCONTROL", String.IsNullOrEmpty(document.ErpControl) ? null : document.ErpControl);
			param.Add("TOTALVALUE", document.TotalValue > 0 ? document.TotalValue : (double?)null);
			param.Add("XPED", string.IsNullOrEmpty(document.XPed) ? null : document.XPed);
			param.Add("DESTNAME", String.IsNullOrEmpty(document.DestName) ? null : document.DestName);
			param.Add("TOTALVALUEDFE", document.TotalValueDFe > 0 ? document.TotalValueDFe : (double?)null);
			// For an enum, GetHashCode returns its underlying integer value, so the status code
			// itself is stored.
			param.Add("DOCUMENTSTATUS", document.PendingStatus.GetHashCode());
			param.Add("ACCESSKEY", String.IsNullOrWhiteSpace(pEmissionDate) ? document.DocumentKey : Convert.ToString(pEmissionDate));
			// Missing emission type or model is stored as 0 instead of NULL.
			param.Add("EMISSIONTYPE", !string.IsNullOrWhiteSpace(typeEmitInvoice) ? Convert.ToInt16(typeEmitInvoice) : 0);
			param.Add("MODEL", !string.IsNullOrWhiteSpace(model) ? Convert.ToInt16(model) : 0);
			// Stores numDocAux as read from the key, not the padded cnpjStr from which the three
			// CNPJ part columns below are derived.
			param.Add("CNPJEMITSTR", String.IsNullOrWhiteSpace(cnpjAlfaParams?.CnpjStr) ? numDocAux : Convert.ToString(numDocAux));
			param.Add("CNPJEMITBASE", cnpjAlfaParams?.CnpjBase);
			param.Add("CNPJEMITORDEM", cnpjAlfaParams?.CnpjOrdem);
			param.Add("CNPJEMITDV", cnpjAlfaParams?.CnpjDv);
			// On insert LOGDOCID was already added with the sequence value, so it is only added
			// here for the UPDATE's WHERE clause.
			if (!insert)
				param.Add("LOGDOCID", document.DocumentId);
			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, behavior, param, false);
		}

		/// <summary>
		/// Appends one TBLOGDOCMESSAGE row; the enum fields are stored as their integer values.
		/// </summary>
		public override void InsertLogMessage(LogDocumentMessageVO message)
		{
			string behavior = @"INSERT INTO TBLOGDOCMESSAGE (LOGDOCID, PROCESSID, MSGDATE, MSGCODE, MSGSTATUSID, KIND, MSGDESCRIPTION, MSGTYPE)
						   VALUES ({0}LOGDOCID, {0}PROCESSID, {0}MSGDATE, {0}MSGCODE, {0}MSGSTATUSID, {0}KIND, {0}MSGDESCRIPTION, {0}MSGTYPE)";

			behavior = string.Format(behavior, dbProvider.DBParameterPrefix());
			DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
			param.Add("LOGDOCID", message.DocumentId);
			param.Add("PROCESSID", message.ProcessId);
			// The date is formatted and reparsed with "fffff", keeping five fractional digits,
			// e.g. 10:15:30.1234567 becomes 10:15:30.12345; the parameter is built by hand with a
			// ":" name so it can be typed as Timestamp.
			OracleParameter prm = new OracleParameter(":MSGDATE", DateTime.ParseExact(message.MessageDate.ToString("dd/MM/yyyy HH:mm:ss.fffff", CultureInfo.InvariantCulture), "dd/MM/yyyy HH:mm:ss.fffff", CultureInfo.InvariantCulture));
			// Oracle TIMESTAMP keeps fractional seconds, which a DATE-typed binding would drop.
			prm.OracleType = OracleType.Timestamp;
			param.Add(prm);
			param.Add("MSGCODE", message.MessageCode);
			param.Add("MSGSTATUSID", message.Status.GetHashCode());
			param.Add("KIND", message.Kind.GetHashCode());
			param.Add("MSGDESCRIPTION", message.MessageDesc);
			param.Add("MSGTYPE", (int)message.MessageType);

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, behavior, param, false);
		}

		/// <summary>
		/// Despite the name, only rows of the given kind whose DATESTATUS is earlier than the
		/// current time are deleted; rows stamped now or later remain.
		/// </summary>
		public override void RemoveAllLogStatusByLogDocId(long logDocId, LogDocumentStatusEnum kind)
		{
			string query = @"DELETE FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0}LOGDOCID  AND KIND = {0}KIND AND DATESTATUS < {0}DATESEARCH";

			query = string.Format(query, dbProvider.DBParameterPrefix());

			DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
			param.Add("LOGDOCID", logDocId);
			param.Add("KIND", kind.GetHashCode());
			param.Add("DATESEARCH", DateTime.Now);

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, param, false);
		}

		/// <summary>
		/// Returns the EXTRADOC with more than one character that has the lowest PROCESSDATAID
		/// among the processes of a log document matching the key fields and job; returns null for
		/// null input, no row, or a DB null.
		/// </summary>
		public override string FindExtraDocByDocumentNumberCutAndJobID(DocNumberFields docNumberCutParams, long jobId)
		{
			if (docNumberCutParams == null)
				return null;

			// The outer ROWNUM filter wraps the ordered query because Oracle assigns ROWNUM before
			// ORDER BY; the inner ROWNUM = 1 takes one arbitrary log document when several match.
			string behavior = @"SELECT EXTRADOC FROM (
                            SELECT DT.EXTRADOC
                            FROM TBPROCESSDATA DT
                            INNER JOIN TBPROCESS PR
                                ON DT.PROCESSDATAID = PR.PROCESSDATAID
                            WHERE PR.LOGDOCID = (
                                SELECT TL.LOGDOCID
                                FROM TBLOGDOCUMENT TL
                                WHERE TL.MODEL = {0}MODEL
                                    AND TL.SERIE = {0}SERIE
                                    AND TL.DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                    AND TL.CNPJEMITBASE = {0}CNPJEMITBASE
                                    AND TL.CNPJEMITORDEM = {0}CNPJEMITORDEM
                                    AND TL.CNPJEMITDV = {0}CNPJEMITDV
                                    AND TL.JOBID = {0}JOBID
                                    AND ROWNUM = 1
                            )
                            AND LENGTH(DT.EXTRADOC) > 1
                            ORDER BY DT.PROCESSDATAID ASC
                        ) WHERE ROWNUM = 1";

			behavior = string.Format(behavior, dbProvider.DBParameterPrefix());

			DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
			// Model, serie and number must be numeric strings; Convert throws otherwise.
			param.Add("MODEL", Convert.ToInt16(docNumberCutParams.Model));
			param.Add("SERIE", Convert.ToInt16(docNumberCutParams.Serie));
			param.Add("DOCUMENTNUMBER", Convert.ToInt32(docNumberCutParams.DocumentNumber));
			// A missing CNPJ part is bound as DBNull, and SQL equality with NULL is never true, so
			// such a document cannot match.
			param.Add("CNPJEMITBASE", docNumberCutParams.CnpjBase ?? (object)DBNull.Value);
			param.Add("CNPJEMITORDEM", docNumberCutParams.CnpjOrdem ?? (object)DBNull.Value);
			param.Add("CNPJEMITDV", docNumberCutParams.CnpjDv ?? (object)DBNull.Value);
			param.Add("JOBID", jobId);

			var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, behavior, param);
			if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
				return null;
			var extraDoc = ds.Tables[0].Rows[0][0];
			return extraDoc == DBNull.Value ? null : Convert.ToString(extraDoc);
		}

		/// <summary>
		/// Finds INSTANCEID in TBTHREADJOB for the thread running an EntryNFe-kind job that logged
		/// a document matching the key's fields; returns 0 when nothing matches or INSTANCEID is
		/// null.
		/// </summary>
		public override long GetInstanceId(string documentKey)
		{
			long instanceId = 0;

			//Montar numero do documento: model + serie + numero + emissao
			string cnpjStr, modelStr, serieStr, nDfStr, typeEmit;
			var isNfe = HelperXml.GetDocumentNumberFields(documentKey, out cnpjStr, out modelStr, out serieStr, out nDfStr, out typeEmit);

			var cnpjStrInt = HelperXml.GetParamsCNPJAlfa(cnpjStr);

			// The string values are given DbTypes here, and conversion to Int16/Int64 is left to
			// the provider.
			DataBaseParameters objparam = new DataBaseParameters
			{				
				dbProvider.CreateParameter("EMISSIONTYPE", (typeEmit), ParameterDirection.Input, DbType.Int16),
			    dbProvider.CreateParameter("MODEL", (modelStr), ParameterDirection.Input, DbType.Int16),
				dbProvider.CreateParameter("SERIE", (serieStr), ParameterDirection.Input, DbType.Int16),
				dbProvider.CreateParameter("DOCUMENTNUMBER", (nDfStr), ParameterDirection.Input, DbType.Int64),
				dbProvider.CreateParameter("CNPJEMITBASE", (cnpjStrInt?.CnpjBase), ParameterDirection.Input, DbType.Int64),
				dbProvider.CreateParameter("CNPJEMITORDEM", (cnpjStrInt?.CnpjOrdem), ParameterDirection.Input, DbType.Int32),
				dbProvider.CreateParameter("CNPJEMITDV", (cnpjStrInt?.CnpjDv), ParameterDirection.Input, DbType.Int16),
				dbProvider.CreateParameter("JOBKIND", ((int)JalvaTec.eForms.VO.Job.TorrelioJobType.EntryNFe).GetHashCode(), ParameterDirection.Input, DbType.Int16)
            };

			// Unlike FindExtraDocByDocumentNumberCutAndJobID, this lookup also filters on
			// EMISSIONTYPE and on the job kind instead of a job id.
			var sql = @"SELECT INSTANCEID AS INSTANCE FROM TBTHREADJOB WHERE ID IN
                                (SELECT THREADID FROM TBNDDJOB WHERE KIND IN({0}JOBKIND) AND ID IN
                                    (SELECT JOBID FROM TBLOGDOCUMENT TB WHERE EMISSIONTYPE = {0}EMISSIONTYPE
                                                                       AND MODEL = {0}MODEL
                                                                       AND SERIE = {0}SERIE
                                                                       AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                                                       AND CNPJEMITBASE = {0}CNPJEMITBASE
                                                                       AND CNPJEMITORDEM = {0}CNPJEMITORDEM
                                                                       AND CNPJEMITDV = {0}CNPJEMITDV)) AND ROWNUM = 1";

			sql = string.Format(sql, dbProvider.DBParameterPrefix());

			var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, objparam);

			// Only the row count is checked here, and the code assumes ExecuteDataSet returns at
			// least one table.
			if (ds.Tables[0].Rows.Count == 0)
				return 0;

			var row = ds.Tables[0].Rows[0];
			// A null INSTANCE column becomes 0 via GetLong.
			instanceId = GetLong(!row.IsNull("INSTANCE") ? row["INSTANCE"] : 0);

			return instanceId;
		}

		/// <summary>
		/// Builds one Oracle INSERT ALL statement with one INTO TempKeys clause per line and runs
		/// it once. Each line is read by fixed positions: CNPJ at 6 (14 chars), model at 20 (2),
		/// serie at 22 (3), number at 25 (9) and emission type at 34 (1); lines shorter than 35
		/// characters make Substring throw.
		/// </summary>
		public override void InsertDataTemporayTable(string[] lines)
		{
			// An empty array leaves isAll false, so no statement without any INTO clause is sent.
			bool isAll = false;
			var sbAll = new StringBuilder();
			sbAll.AppendLine("INSERT ALL");
			foreach (var el in lines)
			{
				var modelStr = Convert.ToInt32(el.Substring(20, 2)); //NFe = 55 / NFCE = 65
				var serieStr = Convert.ToInt32(el.Substring(22, 3));
				var nDfStr = Convert.ToInt64(el.Substring(25, 9));
				var emissionTypeStr = Convert.ToInt32(el.Substring(34, 1));

				var cnpjAlfaParams = HelperXml.GetParamsCNPJAlfa(el.Substring(6, 14));
				// Missing CNPJ parts are written as the literal NULL, because values are placed
				// directly in the SQL text rather than bound.
				var cnpjBaseStr = cnpjAlfaParams == null || !cnpjAlfaParams.CnpjBase.HasValue ? "NULL" : cnpjAlfaParams.CnpjBase.Value.ToString();
				var cnpjOrdemStr = cnpjAlfaParams == null || !cnpjAlfaParams.CnpjOrdem.HasValue ? "NULL" : cnpjAlfaParams.CnpjOrdem.Value.ToString();
				var cnpjDvStr = cnpjAlfaParams == null || !cnpjAlfaParams.CnpjDv.HasValue ? "NULL" : Convert.ToInt32(cnpjAlfaParams.CnpjDv.Value).ToString();

				// Each value written is either a number produced by the conversions above or NULL.
				sbAll.AppendLine("INTO TempKeys (DOCUMENTNUMBER, SERIE, EMISSIONTYPE, MODEL, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV) VALUES " +
								 String.Format("({0}, {1}, {2}, {3}, {4}, {5}, {6})", nDfStr, serieStr, emissionTypeStr, modelStr, cnpjBaseStr, cnpjOrdemStr, cnpjDvStr));
				isAll = true;
			}

			// INSERT ALL needs a source query; the single DUAL row makes each INTO clause insert
			// exactly once.
			sbAll.AppendLine("SELECT * FROM dual");
			//Executar apenas uma vez após terminar de inserir as informações
			if (isAll)
			{
				string sqlAll = sbAll.ToString();
				DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlAll);
			}
		}
	}
}
