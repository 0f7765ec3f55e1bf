/*
 * Stores and reads Pix payment records in TBPIX using the database provider, connection and
 * transaction inherited from AbstractDAOImpl. AddPixToProcess inserts a row and writes the
 * generated key back into the object. GetPixToProcess and GetPix load rows through FillPixConsult,
 * and UpdatePix rewrites a row found by that key, so Id must be set before an update. Each write
 * splits the document key into emission type, model, series and number, and splits the CNPJ into
 * base, order and check-digit columns. GetPix searches on those split columns rather than on the
 * stored key text.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Pix;
using JalvaTec.Services.DAO;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public class AbstractPixDAOImpl : AbstractDAOImpl, IPixDAO
    {
        /// <summary>
        /// Inserts the Pix with its status, dates and payment data as given, plus the document key
        /// both as text and as split numeric parts. The identity read at the end uses the same
        /// connection and transaction, so the insert and that read must share them.
        /// </summary>
        public void AddPixToProcess(PixVO pix)
        {
            string accessKey, model, serie, documentNumber, emissionType;
            // The key parts come back as strings. The accessKey output is not used here; the raw
            // DocumentKey is stored instead.
            JalvaTec.Services.Util.HelperXml.GetDocumentNumberFields(pix.DocumentKey, out accessKey, out model, out serie, out documentNumber, out emissionType);
            // The CNPJ columns come from pix.Cnpj, not from the document key.
            CNPJCPFAlfanumerico cnpjs = JalvaTec.Services.Util.HelperXml.GetParamsCNPJAlfa(pix.Cnpj);

            String sql = "INSERT INTO TBPIX (LOGDOCID, DADOSPIX, PROCESSSTATUS, STARTDATE, ENDDATE, IDPIX, QRCODE, COPIACOLA, TRACKINGCODE, FILENAME, STATUSDESCRIPTION, ACCESSKEY, EMISSIONTYPE, MODEL, SERIE, DOCUMENTNUMBER, CNPJSTR, CNPJBASE, CNPJORDEM, CNPJDV) \r\n                            VALUES ({0}LOGDOCID, {0}DADOSPIX, {0}PROCESSSTATUS, {0}STARTDATE, {0}ENDDATE, {0}IDPIX, {0}QRCODE, {0}COPIACOLA, {0}TRACKINGCODE, {0}FILENAME, {0}STATUSDESCRIPTION, {0}ACCESSKEY, {0}EMISSIONTYPE, {0}MODEL, {0}SERIE, {0}DOCUMENTNUMBER, {0}CNPJSTR, {0}CNPJBASE, {0}CNPJORDEM, {0}CNPJDV)";
            // String.Format replaces every {0} with the provider's parameter prefix, so one SQL
            // text serves databases whose prefixes differ.
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("LOGDOCID", pix.LogDocId);
            parameters.Add("DADOSPIX", pix.DadosPix);
            parameters.Add("PROCESSSTATUS", (int)pix.ProcessStatus);
            parameters.Add(dbProvider.CreateParameter("STARTDATE", pix.StartDate, ParameterDirection.Input, DbType.DateTime));
            parameters.Add(dbProvider.CreateParameter("ENDDATE", pix.EndDate, ParameterDirection.Input, DbType.DateTime));
            parameters.Add("IDPIX", pix.IdPix);
            parameters.Add("QRCODE", pix.QrCode);
            parameters.Add("COPIACOLA", pix.CopiaCola);
            parameters.Add("TRACKINGCODE", pix.TrackingCode);
            parameters.Add("FILENAME", pix.FileName);
            parameters.Add("STATUSDESCRIPTION", pix.StatusDescription);
            parameters.Add("ACCESSKEY", pix.DocumentKey);
            //EMISSIONTYPE, MODEL, CNPJSTR, CNPJBASE, CNPJORDEM, CNPJDV
            
            parameters.Add("EMISSIONTYPE", String.IsNullOrWhiteSpace(emissionType) ? 0 : Convert.ToInt16(emissionType));
            // A blank part is stored as 0, and any other value is parsed: a series of "001"
            // becomes 1. Text that is not a number, or is too large for the target integer, makes
            // Convert throw before the insert runs.
            parameters.Add("MODEL", String.IsNullOrWhiteSpace(model) ? 0 : Convert.ToInt16(model));
            parameters.Add("SERIE", String.IsNullOrWhiteSpace(serie) ? 0 : Convert.ToInt32(serie));
            parameters.Add("DOCUMENTNUMBER", String.IsNullOrWhiteSpace(documentNumber) ? 0 : Convert.ToInt32(documentNumber));
            // Blank CNPJ text is stored as database NULL instead of an empty string, and each of
            // the three numeric CNPJ parts likewise becomes NULL when it has no value.
            parameters.Add("CNPJSTR", String.IsNullOrWhiteSpace(cnpjs?.CnpjStr) ? (object)DBNull.Value : cnpjs.CnpjStr);
            parameters.Add("CNPJBASE", cnpjs.CnpjBase != null ? cnpjs.CnpjBase.Value : (object)DBNull.Value);
            parameters.Add("CNPJORDEM", cnpjs.CnpjOrdem != null ? cnpjs.CnpjOrdem.Value : (object)DBNull.Value);
            // The check digit is converted to Int32 before binding.
            parameters.Add("CNPJDV", cnpjs.CnpjDv != null ? (object)Convert.ToInt32(cnpjs.CnpjDv.Value) : DBNull.Value);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
            // Reads the new TBPIX key after the insert and stores it in pix.Id, which UpdatePix
            // later uses in its WHERE clause.
            pix.Id = dbProvider.GetIdentity("TBPIX", dbConnection, dbTransaction);
        }

        /// <summary>
        /// Returns every row whose status is EmProcessamento, each mapped by FillPixConsult, or an
        /// empty list when none match.
        /// </summary>
        public List<PixVO> GetPixToProcess()
        {
            List<PixVO> pixList = new List<PixVO>();
            String sql = "SELECT * FROM TBPIX WHERE PROCESSSTATUS = {0}PROCESSSTATUS";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("PROCESSSTATUS", (int)PixStatusEnum.EmProcessamento);
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                pixList.Add(FillPixConsult(row));
            }
            return pixList;
        }

        /// <summary>
        /// Looks up a Pix by the split parts of a document key instead of comparing the stored key
        /// text.
        /// </summary>
        public PixVO GetPix(string documentKey) 
        {
            // A null, empty or blank key returns null without querying.
            if (String.IsNullOrWhiteSpace(documentKey))
            {
                return null;
            }
            List<PixVO> pixList = new List<PixVO>();

            string accessKey, model, serie, documentNumber, emissionType;
            JalvaTec.Services.Util.HelperXml.GetDocumentNumberFields(documentKey, out accessKey, out model, out serie, out documentNumber, out emissionType);
            // Unlike AddPixToProcess, the CNPJ parts here come from the accessKey output of
            // GetDocumentNumberFields. A row matches only when that output splits into the same
            // parts as the CNPJ stored at insert.
            CNPJCPFAlfanumerico cnpjs = JalvaTec.Services.Util.HelperXml.GetParamsCNPJAlfa(accessKey);

            String sql = @"SELECT * FROM TBPIX
                             WHERE EMISSIONTYPE = {0}EMISSIONTYPE
                             AND MODEL = {0}MODEL
                             AND SERIE = {0}SERIE
                             AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                             AND CNPJBASE = {0}CNPJBASE
                             AND CNPJORDEM = {0}CNPJORDEM
                             AND CNPJDV = {0}CNPJDV";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            //EMISSIONTYPE, MODEL, SERIE, DOCUMENTNUMBER, CNPJBASE, CNPJORDEM, CNPJDV
            parameters.Add("EMISSIONTYPE", String.IsNullOrWhiteSpace(emissionType) ? 0 : Convert.ToInt16(emissionType));
            parameters.Add("MODEL", String.IsNullOrWhiteSpace(model) ? 0 : Convert.ToInt16(model));
            parameters.Add("SERIE", String.IsNullOrWhiteSpace(serie) ? 0 : Convert.ToInt32(serie));
            parameters.Add("DOCUMENTNUMBER", String.IsNullOrWhiteSpace(documentNumber) ? 0 : Convert.ToInt32(documentNumber));
            // A missing CNPJ part is bound as NULL. Because SQL equality with NULL is never true,
            // such a lookup finds no row.
            parameters.Add("CNPJBASE", cnpjs?.CnpjBase ?? (object)DBNull.Value);
            parameters.Add("CNPJORDEM", cnpjs?.CnpjOrdem ?? (object)DBNull.Value);
            parameters.Add("CNPJDV", cnpjs?.CnpjDv ?? (object)DBNull.Value);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                pixList.Add(FillPixConsult(row));
            }
            // With several matches, the last row in the order the database returns them wins,
            // since the query has no ORDER BY. No rows gives null.
            return pixList.Count == 0 ? null : pixList.LastOrDefault();
        }

        /// <summary>
        /// Maps one TBPIX row to a PixVO. The row must carry the ID, IDPIX, DADOSPIX, ACCESSKEY,
        /// CNPJSTR, COPIACOLA, QRCODE, PROCESSSTATUS and RETXML columns, which the SELECT * queries
        /// supply. Dates, tracking code, file name and status description are not loaded.
        /// </summary>
        protected PixVO FillPixConsult(DataRow row)
        {
            PixVO model = new PixVO();
            model.Id = Convert.ToInt64(row["ID"]);
            // NULL in these four text columns becomes an empty string, because DBNull.ToString
            // returns String.Empty.
            model.IdPix = row["IDPIX"].ToString();
            model.DadosPix = row["DADOSPIX"].ToString();
            model.DocumentKey = row["ACCESSKEY"].ToString();
            model.Cnpj = row["CNPJSTR"].ToString();
            model.CopiaCola = row["COPIACOLA"] != DBNull.Value ? row["COPIACOLA"].ToString() : "";
            model.QrCode = row["QRCODE"] != DBNull.Value ? row["QRCODE"].ToString() : "";
            // A NULL status becomes enum value 0.
            model.ProcessStatus = (PixStatusEnum)(row["PROCESSSTATUS"] == DBNull.Value ? 0 : Convert.ToInt16(row["PROCESSSTATUS"]));
            model.retXml = row["RETXML"] != DBNull.Value ? row["RETXML"].ToString() : "";

            return model;
        }

        /// <summary>
        /// Overwrites the row whose ID equals pix.Id. STARTDATE, LOGDOCID, DADOSPIX, TRACKINGCODE
        /// and FILENAME keep their inserted values. If no row has that ID, the statement changes
        /// nothing and no error is raised here.
        /// </summary>
        public void UpdatePix(PixVO pix)
        {
            // The prefix is removed before splitting, and this stripped key replaces ACCESSKEY.
            // After an update, that column can therefore differ from the text AddPixToProcess
            // inserted.
            string accessKey = pix.DocumentKey.RemoveDocumentKeyPrefix();

            string accessKeyProc, model, serie, documentNumber, emissionType;
            JalvaTec.Services.Util.HelperXml.GetDocumentNumberFields(accessKey, out accessKeyProc, out model, out serie, out documentNumber, out emissionType);
            // ToString is called on pix.Cnpj directly, so it must not be null here.
            CNPJCPFAlfanumerico cnpjs = JalvaTec.Services.Util.HelperXml.GetParamsCNPJAlfa(pix.Cnpj.ToString());

            String sql = @"UPDATE TBPIX SET
                                PROCESSSTATUS = {0}PROCESSSTATUS,
                                IDPIX = {0}IDPIX,
                                QRCODE = {0}QRCODE,
                                COPIACOLA = {0}COPIACOLA,
                                ENDDATE = {0}ENDDATE,
                                STATUSDESCRIPTION = {0}STATUSDESCRIPTION,
                                RETXML = {0}RETXML,
                                ACCESSKEY = {0}ACCESSKEY,
                                EMISSIONTYPE = {0}EMISSIONTYPE,
                                MODEL = {0}MODEL,
                                SERIE = {0}SERIE,
                                DOCUMENTNUMBER = {0}DOCUMENTNUMBER,
                                CNPJSTR = {0}CNPJSTR,
                                CNPJBASE = {0}CNPJBASE,
                                CNPJORDEM = {0}CNPJORDEM,
                                CNPJDV = {0}CNPJDV
                          WHERE ID = {0}ID";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("PROCESSSTATUS", (int)pix.ProcessStatus);
            parameters.Add("IDPIX", pix.IdPix);
            parameters.Add("QRCODE", pix.QrCode);
            parameters.Add("COPIACOLA", pix.CopiaCola);
            // ENDDATE is set to the local time of the update, and pix.EndDate is ignored.
            parameters.Add(dbProvider.CreateParameter("ENDDATE", DateTime.Now, ParameterDirection.Input, DbType.DateTime));
            parameters.Add("STATUSDESCRIPTION", pix.StatusDescription);
            parameters.Add("RETXML", pix.retXml);
            parameters.Add("ACCESSKEY", accessKey);
            // The same blank-to-0 and blank-to-NULL rules as AddPixToProcess apply, so an update
            // rewrites the split columns the same way an insert writes them.
            parameters.Add("EMISSIONTYPE", String.IsNullOrWhiteSpace(emissionType) ? 0 : Convert.ToInt16(emissionType));
            parameters.Add("MODEL", String.IsNullOrWhiteSpace(model) ? 0 : Convert.ToInt16(model));
            parameters.Add("SERIE", String.IsNullOrWhiteSpace(serie) ? 0 : Convert.ToInt32(serie));
            parameters.Add("DOCUMENTNUMBER", String.IsNullOrWhiteSpace(documentNumber) ? 0 : Convert.ToInt32(documentNumber));
            parameters.Add("CNPJSTR", String.IsNullOrWhiteSpace(cnpjs?.CnpjStr) ? (object)DBNull.Value : cnpjs.CnpjStr);
            parameters.Add("CNPJBASE", cnpjs.CnpjBase != null ? cnpjs.CnpjBase.Value : (object)DBNull.Value);
            parameters.Add("CNPJORDEM", cnpjs.CnpjOrdem != null ? cnpjs.CnpjOrdem.Value : (object)DBNull.Value);
            parameters.Add("CNPJDV", cnpjs.CnpjDv != null ? (object)Convert.ToInt32(cnpjs.CnpjDv.Value) : DBNull.Value);
            parameters.Add("ID", pix.Id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }
    }
}
