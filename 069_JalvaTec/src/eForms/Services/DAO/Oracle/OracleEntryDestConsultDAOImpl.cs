/*
 * Writes document summaries into TBLISTDATA, keyed by the document access key, and issues IDs from
 * Oracle sequences. Both integration methods handle one input item at a time: strip the key
 * prefix, skip blank keys, split the key into emission type, model, number and series, and look up
 * an existing row. They then either fill an empty XML column of that row or insert a new row whose
 * ID comes from TBLISTDATA_SEQ. XML text is compressed as UTF-8 or UTF-16, depending on the job,
 * and at most one statement runs per item on the inherited connection and transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.DAO.Core;
using System.Data;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Util;
using JalvaTec.Services.Util;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using JalvaTec.eForms.Services.Business.Integration;


namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleEntryDestConsultDAOImpl : AbstractEntryDestConsultDAOImpl
    {
        /// <summary>
        /// Returns the next value of the sequence named after the table plus _SEQ, so ABC gives
        /// ABC_SEQ.NEXTVAL. An identifier can't be bound as a parameter, so the name is
        /// concatenated into the SQL. It must first match a letter or underscore followed by
        /// letters, digits, _, $ or #; null or any other text throws ArgumentException.
        /// </summary>
        public override long GetNewConsultId(string tableName)
        {
            if (tableName == null || !Regex.IsMatch(tableName, "^[A-Za-z_][A-Za-z0-9_$#]*$"))
                throw new ArgumentException("Invalid table name.", nameof(tableName));

            string sql = "SELECT " + tableName + "_SEQ.NEXTVAL FROM DUAL";
            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);
            return GetLong(result);
        }

        /// <summary>
        /// Draws the next TBLISTDATA_SEQ value, which both integration methods use as the ID of
        /// each row they insert. In Oracle a drawn sequence value is consumed even if the insert
        /// then fails.
        /// </summary>
        public override long GetNewTORRELIOConnectIntegrationId()
        {
            string sql = "SELECT TBLISTDATA_SEQ.NEXTVAL FROM DUAL";
            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);
            return GetLong(result);
        }

        /// <summary>
        /// Stores the resNFe summaries in retList. The foreach casts each item to resNFe, so an
        /// item of any other type throws InvalidCastException.
        /// </summary>
        public override void IntegrateDFeWithTORRELIOConnect(ArrayList retList, string cnpjDest, TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationStatus TORRELIOConnectIntegrationStatus, TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationKind TORRELIOConnectIntegrationKind, TorrelioJobVO job)
        {
            // Any compression type other than UTF8Encoding falls back to UTF-16
            // (Encoding.Unicode).
            Encoding usedEncoding = job.GetEncodingCompressType is UTF8Encoding ? Encoding.UTF8 : Encoding.Unicode;

            foreach (resNFe nfe in retList)
            {
                string documentKey = nfe.chNFe.RemoveDocumentKeyPrefix();
                if (string.IsNullOrWhiteSpace(documentKey)) continue;

                string documentNumber, serie, cnpj, modelo, uFCod;
                HelperXml.GetDocumentNumberFields(documentKey, out cnpj, out modelo, out serie, out documentNumber, out uFCod);

                // The destination CNPJ is inserted at the resNFe closing tag only when both the
                // CNPJ and the serialized XML are non-blank.
                string xmlRetNFe = CoreUtil.Serialize(nfe, null);
                if (!string.IsNullOrWhiteSpace(cnpjDest))
                {
                    if (!string.IsNullOrWhiteSpace(xmlRetNFe)) xmlRetNFe = InsertCNPJDestValue(cnpjDest, xmlRetNFe, "</resNFe>");
                }

                //Re alizando essas convers es fora da string de parametros para ser mais visivel
                short emissionType = string.IsNullOrWhiteSpace(uFCod) ? (short)0 : System.Convert.ToInt16(uFCod);
                // A blank key field becomes 0. A non-numeric one makes Convert throw
                // FormatException, and a value too large for short or int throws
                // OverflowException; either ends the loop after earlier items' statements have
                // already run.
                short model = string.IsNullOrWhiteSpace(modelo) ? (short)0 : System.Convert.ToInt16(modelo);
                int numberDoc = string.IsNullOrWhiteSpace(documentNumber) ? 0 : System.Convert.ToInt32(documentNumber);
                short serieDocument = string.IsNullOrWhiteSpace(serie) ? (short)0 : System.Convert.ToInt16(serie);

                DataTable dt = this.FindTORRELIOConnectIntegration(emissionType, model, numberDoc, serieDocument, documentKey).Tables[0];
                DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
                string sql = string.Empty;

                // A DBNull column reads as an empty string through ToString, so a NULL XMLRESNFE
                // counts as blank and can be filled here.
                if (dt != null && dt.Rows.Count > 0)
                {
                    string rowId = dt.Rows[0]["ID"].ToString();
                    // When the row already holds XML, sql stays empty and nothing is executed for
                    // this item.
                    if (string.IsNullOrWhiteSpace(dt.Rows[0]["XMLRESNFE"].ToString()) && !string.IsNullOrWhiteSpace(xmlRetNFe))
                    {
                        sql = "UPDATE TBLISTDATA SET XMLRESNFE = {0}XMLRESNFE WHERE ID = {0}ID";
                        string tmp = Compression.Compress(xmlRetNFe, usedEncoding);
                        // UTF-8 output is stored with the literal text {0} in front, which UTF-16
                        // output does not get; the StartsWith check stops the prefix from being
                        // doubled. The value is a parameter, so string.Format below leaves it
                        // untouched.
                        if (usedEncoding == Encoding.UTF8 && !tmp.StartsWith("{0}")) tmp = "{0}" + tmp;
                        parameters.Add("XMLRESNFE", tmp);
                    }
                    parameters.Add("ID", rowId);
                }
                else
                {
                    sql = @"INSERT INTO TBLISTDATA (ID, XMLRESNFE, STATUS, JOBID, ACCESSKEY) 
                            VALUES ({0}ID, {0}XMLRESNFE, {0}STATUS, {0}JOBID, {0}ACCESSKEY)";

                    if (!string.IsNullOrWhiteSpace(xmlRetNFe))
                    {
                        string tmp = Compression.Compress(xmlRetNFe, usedEncoding);
                        if (usedEncoding == Encoding.UTF8 && !tmp.StartsWith("{0}")) tmp = "{0}" + tmp;
                        xmlRetNFe = tmp;
                    }

                    // New rows start with STATUS 0 and are tied to the job through JOBID; a blank
                    // XML text is stored uncompressed.
                    parameters.Add("ID", this.GetNewTORRELIOConnectIntegrationId());
                    parameters.Add("XMLRESNFE", xmlRetNFe);
                    parameters.Add("STATUS", 0);
                    parameters.Add("JOBID", job.id);
                    parameters.Add("ACCESSKEY", !string.IsNullOrWhiteSpace(documentKey) ? documentKey.RemoveDocumentKeyPrefix() : (object)DBNull.Value);
                }

                if (!string.IsNullOrWhiteSpace(sql))
                {
                    // Format replaces each {0} in the statement with the provider's parameter
                    // prefix.
                    sql = string.Format(sql, dbProvider.DBParameterPrefix());
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
                }
            }
        }

        /// <summary>
        /// Same flow as above, but for an XML reply. Each ret element found supplies a key from its
        /// chNFe child, and its resNFe and resCanc children as XML text. XDocument.Parse throws
        /// XmlException on malformed input before anything is written.
        /// </summary>
        public override void IntegrateDestConsultWithTORRELIOConnect(string xml, string cnpjDest, TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationStatus torreLioConnectIntegrationStatus, TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationKind torreLioConnectIntegrationKind, TorrelioJobVO job)
        {
            XDocument xDoc = XDocument.Parse(xml);

            IEnumerable<XElement> retNFeList = xDoc.FindElements("ret").ToList();
            Encoding usedEncoding = Encoding.Unicode;
            if (job.GetEncodingCompressType is UTF8Encoding) usedEncoding = Encoding.UTF8;

            foreach (var xRetNFe in retNFeList)
            {
                DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
                string sql = string.Empty;

                string documentKey = xRetNFe.FindChild("chNFe").ValueOrDefault().RemoveDocumentKeyPrefix();
                if (string.IsNullOrWhiteSpace(documentKey)) continue;

                string documentNumber, serie, cnpj, modelo, uFCod;
                HelperXml.GetDocumentNumberFields(documentKey, out cnpj, out modelo, out serie, out documentNumber, out uFCod);

                // A missing child becomes an empty string, which later skips compression and the
                // CNPJ insertion for that text.
                string xmlRetNFe = xRetNFe.FindChild("resNFe")?.ToString() ?? string.Empty;
                string xmlRetCanc = xRetNFe.FindChild("resCanc")?.ToString() ?? string.Empty;

                if (!string.IsNullOrWhiteSpace(cnpjDest))
                {
                    if (!string.IsNullOrWhiteSpace(xmlRetNFe)) xmlRetNFe = InsertCNPJDestValue(cnpjDest, xmlRetNFe, "</resNFe>");
                    if (!string.IsNullOrWhiteSpace(xmlRetCanc)) xmlRetCanc = InsertCNPJDestValue(cnpjDest, xmlRetCanc, "</resCanc>");
                }

                //Re alizando essas convers es fora da string de parametros para ser mais visivel
                short emissionType = string.IsNullOrWhiteSpace(uFCod) ? (short)0 : System.Convert.ToInt16(uFCod);
                short model = string.IsNullOrWhiteSpace(modelo) ? (short)0 : System.Convert.ToInt16(modelo);
                int numberDoc = string.IsNullOrWhiteSpace(documentNumber) ? 0 : System.Convert.ToInt32(documentNumber);
                short serieDocument = string.IsNullOrWhiteSpace(serie) ? (short)0 : System.Convert.ToInt16(serie);

                DataSet dataSet = this.FindTORRELIOConnectIntegration(emissionType, model, numberDoc, serieDocument, documentKey);

                if (dataSet.Tables[0] != null && dataSet.Tables[0].Rows.Count > 0)
                {
                    string rowId = dataSet.Tables[0].Rows[0]["ID"].ToString();
                    // Only one column is filled per call. If a row has both XMLRESNFE and
                    // XMLRESCANC blank and both texts exist, only XMLRESNFE is written, and
                    // XMLRESCANC is filled by a later call with the same key.
                    if (string.IsNullOrWhiteSpace(dataSet.Tables[0].Rows[0]["XMLRESNFE"].ToString()) && !string.IsNullOrWhiteSpace(xmlRetNFe))
                    {
                        sql = "UPDATE TBLISTDATA SET XMLRESNFE = {0}XMLRESNFE WHERE ID = {0}ID";
                        string tmp = Compression.Compress(xmlRetNFe, usedEncoding);
                        if (usedEncoding == Encoding.UTF8 && !tmp.StartsWith("{0}")) tmp = "{0}" + tmp;
                        parameters.Add("XMLRESNFE", tmp);
                    }
                    else if (string.IsNullOrWhiteSpace(dataSet.Tables[0].Rows[0]["XMLRESCANC"].ToString()) && !string.IsNullOrWhiteSpace(xmlRetCanc))
                    {
                        sql = "UPDATE TBLISTDATA SET XMLRESCANC = {0}XMLRESCANC WHERE ID = {0}ID";
                        string tmp = Compression.Compress(xmlRetCanc, usedEncoding);
                        if (usedEncoding == Encoding.UTF8 && !tmp.StartsWith("{0}")) tmp = "{0}" + tmp;
                        parameters.Add("XMLRESCANC", tmp);
                    }
                    parameters.Add("ID", rowId);
                }
                else
                {
                    sql = @"INSERT INTO TBLISTDATA (ID, XMLRESNFE, XMLRESCANC, STATUS, JOBID, ACCESSKEY) 
                            VALUES ({0}ID, {0}XMLRESNFE, {0}XMLRESCANC, {0}STATUS, {0}JOBID, {0}ACCESSKEY)";

                    if (!string.IsNullOrWhiteSpace(xmlRetNFe))
                    {
                        string tmp = Compression.Compress(xmlRetNFe, usedEncoding);
                        if (usedEncoding == Encoding.UTF8 && !tmp.StartsWith("{0}")) tmp = "{0}" + tmp;
                        xmlRetNFe = tmp;
                    }

                    if (!string.IsNullOrWhiteSpace(xmlRetCanc))
                    {
                        string tmp = Compression.Compress(xmlRetCanc, usedEncoding);
                        if (usedEncoding == Encoding.UTF8 && !tmp.StartsWith("{0}")) tmp = "{0}" + tmp;
                        xmlRetCanc = tmp;
                    }

                    // The insert fills both XML columns. A blank text goes in uncompressed, and
                    // Oracle keeps an empty string as NULL, so a later call can still fill that
                    // column.
                    parameters.Add("ID", this.GetNewTORRELIOConnectIntegrationId());
                    parameters.Add("EMISSIONTYPE", emissionType);
                    parameters.Add("MODEL", model);
                    parameters.Add("DOCUMENTNUMBER", numberDoc);
                    parameters.Add("SERIE", serieDocument);
                    parameters.Add("XMLRESNFE", xmlRetNFe);
                    parameters.Add("XMLRESCANC", xmlRetCanc);
                    parameters.Add("STATUS", 0);
                    parameters.Add("JOBID", job.id);
                    parameters.Add("ACCESSKEY", !string.IsNullOrWhiteSpace(documentKey) ? documentKey.RemoveDocumentKeyPrefix() : (object)DBNull.Value);
                }

                if (!string.IsNullOrWhiteSpace(sql))
                {
                    sql = string.Format(sql, dbProvider.DBParameterPrefix());
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
                }
            }
        }
    }
}
