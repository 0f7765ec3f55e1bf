/*
 * Stores and reads DFe query results, manifestations and raw query returns in the TBDFERESULT,
 * TBDFEMANIFESTATION and TBDFERETURNS tables, and leaves FindResults and
 * FindNFeManifestationResults to derived classes. Each method builds SQL text with the provider's
 * parameter prefix put in for {0}, fills a DataBaseParameters list and runs it through
 * DataBaseHelper. The inherited dbConnection and dbTransaction are passed to every call, so all of
 * them share whatever transaction the DAO holds. Inserts and filtered deletes and lookups split
 * the CNPJ through HelperXml.GetParamsCNPJAlfa into base, order and check-digit columns. Result
 * documents are compressed on insert and decompressed in FillDFeResult, which both result reads
 * here use.
 */
using System.Collections.Generic;
using System;
using System.Data;
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Util;
using JalvaTec.Services.Util;
using System.Linq;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public abstract class AbstractDFeResultDAOImpl : AbstractDAOImpl, IDFeResultDAO
    {
        public abstract List<DFeResultVO> FindResults(string CNPJ, long NSU, DFeConsultTypeEnum consultType, bool utilizeManualDFe, params DFeReturnKindEnum[] returnKinds);

        public abstract List<DFeManifestationResultVO> FindNFeManifestationResults(long instanceId);

        /// <summary>
        /// Este método deve ser sobreposto em cada banco de dados sempre que forem realizadas adaptações. 
        /// O parâmetro docQtd seria a quantidade de registros que ele irá remover por execução.
        /// O parâmetro limitDays seria o período máximo para o registro ser removido.
        /// OBS.: este método faz parte do core do cliente.
        /// </summary>
        public virtual int RemoveDocumentsByLimitTime(int docQtd, int limitDays)
        {
            // docQtd and limitDays go straight into the T-SQL text, so TOP caps one call at docQtd
            // rows and the server works out the cutoff from GETDATE(). For example, docQtd 500 and
            // limitDays 30 delete at most 500 rows dated more than 30 days ago. A caller that
            // wants every old row gone has to call again until the count returned is below docQtd.
            // @@ROWCOUNT is read right after the DELETE, so the final SELECT returns exactly the
            // number of rows that statement removed.
            string sql = $@"
            DECLARE @deletedCount INT;
            DELETE TOP ({docQtd}) FROM TBDFERESULT WITH (ROWLOCK) 
            WHERE DATERESULT < DATEADD(day, -{limitDays}, GETDATE());
            SET @deletedCount = @@ROWCOUNT;
            SELECT @deletedCount;";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters param = new DataBaseParameters(dbProvider);
         
            DateTime expirationDate = DateTime.Now.AddDays(-limitDays);
            param.Add(dbProvider.CreateParameter("DATERESULT", expirationDate, ParameterDirection.Input, DbType.DateTime));

            // ExecuteScalar yields the single value of the last SELECT, which is the deleted-row
            // count.
            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, param);

            // Convert.ToInt32 turns a null scalar into 0, so a batch that returns nothing reads as
            // no rows deleted.
            int deletedCount = Convert.ToInt32(result);
            return deletedCount;
        }

        #region Métodos DFeResult

        /// <summary>
        /// Reads the whole table with no filter and decompresses every document, so time and memory
        /// grow with the table. Documents come back as plain text because compressGzip is left
        /// false.
        /// </summary>
        public List<DFeResultVO> FindAllResults()
        {
            string sql = "SELECT * FROM TBDFERESULT";
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            List<DFeResultVO> result = new List<DFeResultVO>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                result.Add(FillDFeResult(row));
            }

            return result;
        }

        public void AddDFeResult(DFeResultVO dfeResult, bool recapNsu = false)
        {
            // The prefix is stripped once, and the stripped key is used both for parsing the
            // number fields and for the ACCESSKEY column, so the stored key and its parsed fields
            // always describe the same text.
            var documentKey = dfeResult.DocumentKey.RemoveDocumentKeyPrefix();

            string model, serie, docNumber, emissionType, docType;
            HelperXml.GetDocumentNumberFields(documentKey, out docType, out model, out serie, out docNumber, out emissionType);

            // Any CNPJ part that GetParamsCNPJAlfa returns without a value is stored as DBNull
            // below.
            CNPJCPFAlfanumerico cnpjAlfanumerico = HelperXml.GetParamsCNPJAlfa(dfeResult.Cnpj);

            string sql = @"INSERT INTO TBDFERESULT (NSU, DOCTYPE, DATERESULT, DOCUMENT, REPROCESS,
                                                      ACCESSKEY, EMISSIONTYPE, MODEL, DOCNUMBER, SERIE,
                                                      CNPJSTR, CNPJBASE, CNPJORDEM, CNPJDV) 
                            VALUES ({0}NSU, {0}DOCTYPE, {0}DATERESULT, {0}DOCUMENT, {0}REPROCESS,
                                    {0}ACCESSKEY, {0}EMISSIONTYPE, {0}MODEL, {0}DOCNUMBER, {0}SERIE,
                                    {0}CNPJSTR, {0}CNPJBASE, {0}CNPJORDEM, {0}CNPJDV)";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("NSU", dfeResult.NSU);
            // GetHashCode on an int-based enum returns its underlying value, which FillDFeResult
            // casts back from DOCTYPE.
            parameters.Add("DOCTYPE", dfeResult.DocumentKind.GetHashCode());
            parameters.Add(dbProvider.CreateParameter("DATERESULT", dfeResult.ReceiveDate, ParameterDirection.Input, DbType.DateTime));
            // Stored as a compressed string built from UTF-8 bytes, and FillDFeResult's DeCompress
            // reverses it. Rows written any other way would not decode there.
            parameters.Add("DOCUMENT", Compression.Compress(dfeResult.Document, Encoding.UTF8));
            // true is stored as 1 and false as 0. FillDFeResult reads this column back as
            // Reprocess and treats NULL as 0.
            parameters.Add("REPROCESS", Convert.ToInt32(recapNsu));
            parameters.Add("ACCESSKEY", documentKey);
            // A blank parsed field is stored as 0, for example an empty serie becomes SERIE 0. A
            // non-blank field that is not numeric makes Convert throw a FormatException, and then
            // no row is inserted. FindResultsByDockey relies on the same 0 default when it
            // matches.
            parameters.Add("EMISSIONTYPE", !string.IsNullOrWhiteSpace(emissionType) ? Convert.ToInt16(emissionType) : 0);
            parameters.Add("MODEL", !string.IsNullOrWhiteSpace(model) ? Convert.ToInt16(model) : 0);
            parameters.Add("DOCNUMBER", string.IsNullOrWhiteSpace(docNumber) ? 0 : Convert.ToInt64(docNumber));
            parameters.Add("SERIE", !string.IsNullOrWhiteSpace(serie) ? Convert.ToInt16(serie) : 0);
            parameters.Add("CNPJSTR", dfeResult.Cnpj);
            parameters.Add("CNPJBASE", cnpjAlfanumerico.CnpjBase.HasValue ? cnpjAlfanumerico.CnpjBase.Value : (object)DBNull.Value);
            parameters.Add("CNPJORDEM", cnpjAlfanumerico.CnpjOrdem.HasValue ? cnpjAlfanumerico.CnpjOrdem.Value : (object)DBNull.Value);
            parameters.Add("CNPJDV", cnpjAlfanumerico.CnpjDv.HasValue ? Convert.ToInt32(cnpjAlfanumerico.CnpjDv.Value) : (object)DBNull.Value);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// compressGzip true decompresses the stored text and then GZip-compresses it again, so
        /// Document holds GZip data instead of the XML text. A NULL DATERESULT becomes
        /// DateTime.MinValue and a NULL REPROCESS becomes 0.
        /// </summary>
        protected DFeResultVO FillDFeResult(DataRow row, bool compressGzip = false)
        {
            var result = new DFeResultVO();
            result.Id = Convert.ToInt64(row["ID"]);
            result.Cnpj = Convert.ToString(row["CNPJSTR"]);
            result.DocumentKey = Convert.ToString(row["ACCESSKEY"]);
            result.NSU = Convert.ToInt64(row["NSU"]);
            result.DocumentKind = (DFeReturnKindEnum)Convert.ToInt32(row["DOCTYPE"]);
            result.ReceiveDate = row["DATERESULT"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(row["DATERESULT"]);
            result.Document = compressGzip ? Compression.CompressGZip(Compression.DeCompress(Convert.ToString(row["DOCUMENT"]))) : Compression.DeCompress(Convert.ToString(row["DOCUMENT"]));
            result.Reprocess = row["REPROCESS"] == DBNull.Value ? 0 : Convert.ToInt32(row["REPROCESS"]);
            return result;
        }

        #endregion

        #region Métodos DFeManifestation

        /// <summary>
        /// DOCUMENT is copied without decompression, which matches AddDFeManifestationResult
        /// storing it as given. INTEGRATE holds the 0 or 1 written at insert, and Convert.ToBoolean
        /// maps any nonzero value to true. A NULL INSTANCEID maps to a null InstanceId.
        /// </summary>
        protected DFeManifestationResultVO FillDFeManifestationResult(DataRow row)
        {
            var result = new DFeManifestationResultVO();
            result.Id = Convert.ToInt64(row["ID"]);
            result.Cnpj = Convert.ToString(row["CNPJSTR"]);
            result.Kind = (DFeReturnKindEnum)Convert.ToInt32(row["KIND"]);
            result.Date = row["DATE"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(row["DATE"]);
            result.Status = (DFeManifestationStatusEnum)Convert.ToInt32(row["STATUS"]);
            result.InstanceId = row["INSTANCEID"] != DBNull.Value ? Convert.ToInt64(row["INSTANCEID"]) : (long?)null;
            result.DocumentKey = Convert.ToString(row["DOCUMENTKEY"]);
            result.Document = Convert.ToString(row["DOCUMENT"]);
            result.Integrate = Convert.ToBoolean(row["INTEGRATE"]);

            return result;
        }

        /// <summary>
        /// Deletes the CNPJ's rows whose NSU is at or above the given value, so the given NSU
        /// itself is included. For example, NSU 100 removes 100, 101 and so on, but not 99. The
        /// return kinds become literal integers in the IN list, so an empty returnKinds leaves "IN
        /// ()", which the database rejects.
        /// </summary>
        public void RemoveDocumentsByCNPJAndReturnKind(string CNPJ, long NSU, params DFeReturnKindEnum[] returnKinds)
        {
            CNPJCPFAlfanumerico cnpjAlfanumerico = HelperXml.GetParamsCNPJAlfa(CNPJ);

            string sql = @"DELETE FROM TBDFERESULT WHERE CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND NSU >= {0}NSU AND DOCTYPE IN ({1})";

            sql = string.Format(sql, dbProvider.DBParameterPrefix(), string.Join(",", returnKinds.Select(x => x.GetHashCode())));

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            // A CNPJ part passed as DBNull compares as "= NULL", which matches no row under
            // standard SQL null rules, and then nothing is deleted.
            parameters.Add("CNPJBASE", cnpjAlfanumerico.CnpjBase.HasValue ? cnpjAlfanumerico.CnpjBase.Value : (object)DBNull.Value);
            parameters.Add("CNPJORDEM", cnpjAlfanumerico.CnpjOrdem.HasValue ? cnpjAlfanumerico.CnpjOrdem.Value : (object)DBNull.Value);
            parameters.Add("CNPJDV", cnpjAlfanumerico.CnpjDv.HasValue ? Convert.ToInt32(cnpjAlfanumerico.CnpjDv.Value) : (object)DBNull.Value);
            parameters.Add("NSU", NSU);
            
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Every manifestation of the instance is put back to Pending, whatever its current
        /// status.
        /// </summary>
        public void ResetPendingDFeManifestations(long instanceId)
        {
            string parameterPrefix = dbProvider.DBParameterPrefix();
            // Only INSTANCEID is filtered, so manifestations stored with a NULL INSTANCEID are
            // never reset here.
            string sql = "UPDATE TBDFEMANIFESTATION SET STATUS = " + parameterPrefix + "STATUS WHERE INSTANCEID = " + parameterPrefix + "INSTANCEID";

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("STATUS", DFeManifestationStatusEnum.Pending.GetHashCode());
            parameters.Add("INSTANCEID", instanceId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// DOCUMENTKEY keeps the key exactly as passed, prefix included, while EMISSIONTYPE and
        /// MODEL are parsed from the stripped key. Serie and number are parsed but not stored in
        /// this table.
        /// </summary>
        public virtual void AddDFeManifestationResult(DFeManifestationResultVO manifestation)
        {
            var documentKey = manifestation.DocumentKey.RemoveDocumentKeyPrefix();

            string model, serie, docNumber, emissionType, docType;
            HelperXml.GetDocumentNumberFields(documentKey, out docType, out model, out serie, out docNumber, out emissionType);

            CNPJCPFAlfanumerico cnpjAlfanumerico = HelperXml.GetParamsCNPJAlfa(manifestation.Cnpj);

            string sql = string.Format(@"INSERT INTO TBDFEMANIFESTATION(KIND, DATE, STATUS, DOCUMENTKEY, INSTANCEID, DOCUMENT, INTEGRATE,
                                                                         EMISSIONTYPE, MODEL, CNPJSTR, CNPJBASE, CNPJORDEM, CNPJDV)
                                                            VALUES({0}KIND, {0}DATE, {0}STATUS, {0}DOCUMENTKEY, {0}INSTANCEID, {0}DOCUMENT, {0}INTEGRATE,
                                                                    {0}EMISSIONTYPE, {0}MODEL, {0}CNPJSTR, {0}CNPJBASE, {0}CNPJORDEM, {0}CNPJDV)", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("KIND", manifestation.Kind.GetHashCode());
            parameters.Add("DATE", manifestation.Date);
            parameters.Add("STATUS", manifestation.Status.GetHashCode());
            parameters.Add("DOCUMENTKEY", manifestation.DocumentKey);
            
            // A missing InstanceId is stored as NULL, which puts the row outside any
            // instance-filtered update such as ResetPendingDFeManifestations.
            if(manifestation.InstanceId.HasValue)
                parameters.Add("INSTANCEID", manifestation.InstanceId.Value);
            else
                parameters.Add("INSTANCEID", DBNull.Value);

            parameters.Add("DOCUMENT", manifestation.Document);
            // Boolean GetHashCode gives 1 for true and 0 for false, which
            // FillDFeManifestationResult reads back with Convert.ToBoolean.
            parameters.Add("INTEGRATE", manifestation.Integrate.GetHashCode());
            parameters.Add("EMISSIONTYPE", !string.IsNullOrWhiteSpace(emissionType) ? Convert.ToInt16(emissionType) : 0);
            parameters.Add("MODEL", !string.IsNullOrWhiteSpace(model) ? Convert.ToInt16(model) : 0);
            parameters.Add("CNPJSTR", manifestation.Cnpj);
            parameters.Add("CNPJBASE", cnpjAlfanumerico.CnpjBase.HasValue ? cnpjAlfanumerico.CnpjBase.Value : (object)DBNull.Value);
            parameters.Add("CNPJORDEM", cnpjAlfanumerico.CnpjOrdem.HasValue ? cnpjAlfanumerico.CnpjOrdem.Value : (object)DBNull.Value);
            parameters.Add("CNPJDV", cnpjAlfanumerico.CnpjDv.HasValue ? Convert.ToInt32(cnpjAlfanumerico.CnpjDv.Value) : (object)DBNull.Value);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public void UpdateDFeManifestationStatus(List<long> idList, DFeManifestationStatusEnum newStatus, long instanceId)
        {
            string parameterPrefix = dbProvider.DBParameterPrefix();
            // The ids are written into the SQL as literal numbers, and only STATUS is sent as a
            // parameter. An empty idList produces "IN ()", which the database rejects, so callers
            // must pass at least one id.
            string sql = "UPDATE TBDFEMANIFESTATION SET STATUS = " + parameterPrefix + "STATUS WHERE ID IN (" + string.Join(",", idList) + ")";

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("STATUS", newStatus.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public void UpdateDFeManifestationStatus(long id, DFeManifestationStatusEnum newStatus)
        {
            string parameterPrefix = dbProvider.DBParameterPrefix();
            // Changes a single row by its ID, and an id that does not exist changes nothing
            // without raising an error.
            string sql = "UPDATE TBDFEMANIFESTATION SET STATUS = " + parameterPrefix + "STATUS WHERE ID = " + parameterPrefix + "ID";

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("STATUS", newStatus.GetHashCode());
            parameters.Add("ID", id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        public void RemoveDFeMAnifestation(long id)
        {
            string parameterPrefix = dbProvider.DBParameterPrefix();
            // Deletes one manifestation by primary key, and a missing id deletes nothing.
            string sql = "DELETE FROM TBDFEMANIFESTATION WHERE ID = " + parameterPrefix + "ID";

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("ID", id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        #endregion

        /// <summary>
        /// Returns the matching results in ascending NSU order, each with Document GZip-compressed
        /// through FillDFeResult(row, true). No matches give an empty list, not null.
        /// </summary>
        public List<DFeResultVO> FindResultsByDockey(string CNPJ, string dockey, params DFeReturnKindEnum[] returnKinds)
        {
            CNPJCPFAlfanumerico cnpjAlfanumerico = HelperXml.GetParamsCNPJAlfa(CNPJ);

            string sql = @"SELECT * FROM TBDFERESULT WITH(NOLOCK) 
                            WHERE CNPJBASE = {0}CNPJBASE 
                              AND CNPJORDEM = {0}CNPJORDEM
                              AND CNPJDV = {0}CNPJDV
                              AND EMISSIONTYPE = {0}EMISSIONTYPE
                              AND MODEL = {0}MODEL
                              AND DOCNUMBER = {0}DOCNUMBER
                              AND SERIE = {0}SERIE
                              AND DOCTYPE IN ({1}) ORDER BY NSU";

            // The return kinds are inlined as integers in the same way as in
            // RemoveDocumentsByCNPJAndReturnKind, so an empty returnKinds is rejected by the
            // database.
            sql = string.Format(sql, dbProvider.DBParameterPrefix(), string.Join(",", returnKinds.Select(x => x.GetHashCode())));

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("CNPJBASE", cnpjAlfanumerico.CnpjBase.HasValue ? cnpjAlfanumerico.CnpjBase.Value : (object)DBNull.Value);
            parameters.Add("CNPJORDEM", cnpjAlfanumerico.CnpjOrdem.HasValue ? cnpjAlfanumerico.CnpjOrdem.Value : (object)DBNull.Value);
            parameters.Add("CNPJDV", cnpjAlfanumerico.CnpjDv.HasValue ? Convert.ToInt32(cnpjAlfanumerico.CnpjDv.Value) : (object)DBNull.Value);
            // The key is read at fixed offsets, so dockey must be at least 35 characters or
            // Substring throws. Blank fields are matched as 0, the same default AddDFeResult
            // stores.
            parameters.Add("EMISSIONTYPE", !string.IsNullOrWhiteSpace(dockey.Substring(34, 1)) ? Convert.ToInt16(dockey.Substring(34, 1)) : 0);
            // MODEL, SERIE and DOCNUMBER come from characters 20–21, 22–24 and 25–33 of dockey as
            // passed, with no RemoveDocumentKeyPrefix. These values must equal what
            // GetDocumentNumberFields gave for the stored key, or the row is not found.
            parameters.Add("MODEL", !string.IsNullOrWhiteSpace(dockey.Substring(20, 2)) ? Convert.ToInt16(dockey.Substring(20, 2)) : 0);
            parameters.Add("DOCNUMBER", string.IsNullOrWhiteSpace(dockey.Substring(25, 9)) ? 0 : Convert.ToInt64(dockey.Substring(25, 9)));
            parameters.Add("SERIE", !string.IsNullOrWhiteSpace(dockey.Substring(22, 3)) ? Convert.ToInt16(dockey.Substring(22, 3)) : 0);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            var results = new List<DFeResultVO>();
            // This guard also covers a provider that returns no table at all, and it still gives
            // back an empty list.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    results.Add(FillDFeResult(row, true));
                }
            }
            return results;
        }

        /// <summary>
        /// Insere informacoes da resposta da consulta no banco
        /// </summary>
        /// <param name="cnpj">Cnpj do emitente da consulta</param>
        /// <param name="nsu">UltNsu da consulta, ou 0 caso seja consulta</param>
        /// <param name="kindFilial">SVC-AN ou SVC-RS</param>
        /// <param name="consultType">Processo global da consulta (id JalvaTec.eForms.VO.DFeService.DFeConsultTypeEnum)</param>
        /// <param name="storeReturnDFe">Armazenar o xml em banco</param>
        /// <param name="xmlReturn">Xml do retorno completo (arquivo compactado na sefaz)
        ///                         aonde há muitos arquivos NFEDistDFe, CTeDistDFe, Eventos, etc</param>
        /// <param name="consultKind">ConsultaUnitária, DownloadUnitário, Distribuição NSU, Distribuição Chave</param>
        /// <param name="sendXml">Xml de envio de consulta</param>
        /// <param name="fileName">Nome do arquivo que contém o XML resultado de uma consulta</param>
        /// <param name="tracking">Tracking do serviço NG que trouxe o resultado</param>
        public void InsertDFeReturns(string cnpj, long nsu, int kindFilial, int consultType, bool storeReturnDFe, string xmlReturn, 
            short consultKind, string sendXml, string fileName, string tracking, bool nfeProcDistDFe)
        {
            // Parsed before the SQL is built, and its parts feed the CNPJBASE, CNPJORDEM and
            // CNPJDV columns below. A blank cnpj is still parsed here, but CNPJSTR itself is
            // stored as NULL.
            var cnpjAlfanumerico = HelperXml.GetParamsCNPJAlfa(cnpj);

            string sql = @"INSERT INTO TBDFERETURNS (NSU, KINDFILIAL, CONSULTTYPE, CONSULTDATE, RESULT, CONSULTKIND, SENDXML, PROCDISTDFE, FILENAME_NG, TRACKING_NG,
                                                      CNPJSTR, CNPJBASE, CNPJORDEM, CNPJDV) 
                           VALUES({0}NSU, {0}KINDFILIAL, {0}CONSULTTYPE, {0}CONSULTDATE, {0}RESULT, {0}CONSULTKIND, {0}SENDXML, {0}PROCDISTDFE, {0}FILENAME_NG, {0}TRACKING_NG,
                                  {0}CNPJSTR, {0}CNPJBASE, {0}CNPJORDEM, {0}CNPJDV)";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NSU", nsu);
            parameters.Add("KINDFILIAL", kindFilial);
            parameters.Add("CONSULTTYPE", consultType);
            // CONSULTDATE is the local server time at insert and is not taken from the caller, so
            // it records when the row was written, not when the query ran.
            parameters.Add("CONSULTDATE", DateTime.Now);
            parameters.Add("CONSULTKIND", consultKind);
            parameters.Add("SENDXML", sendXml);
            parameters.Add("FILENAME_NG", fileName);
            parameters.Add("TRACKING_NG", tracking);
            parameters.Add("PROCDISTDFE", nfeProcDistDFe);
            // With storeReturnDFe false the row is still inserted, but RESULT holds an empty
            // string, not NULL, so readers must treat empty RESULT as "not stored".
            if (!storeReturnDFe)
                xmlReturn = string.Empty;

            parameters.Add("RESULT", xmlReturn);
            // Whitespace-only or null cnpj is stored as NULL instead of the raw string.
            parameters.Add("CNPJSTR", !string.IsNullOrWhiteSpace(cnpj) ? cnpj : (object)DBNull.Value);
            parameters.Add("CNPJBASE", cnpjAlfanumerico.CnpjBase.HasValue ? cnpjAlfanumerico.CnpjBase.Value : (object)DBNull.Value);
            parameters.Add("CNPJORDEM", cnpjAlfanumerico.CnpjOrdem.HasValue ? cnpjAlfanumerico.CnpjOrdem.Value : (object)DBNull.Value);
            parameters.Add("CNPJDV", cnpjAlfanumerico.CnpjDv.HasValue ? Convert.ToInt32(cnpjAlfanumerico.CnpjDv.Value) : (object)DBNull.Value);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }
    }
}
