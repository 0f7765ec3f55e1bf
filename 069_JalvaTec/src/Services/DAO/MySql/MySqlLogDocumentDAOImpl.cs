using System;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the LogDocument DAO: the shared SQL of AbstractLogDocumentDAOImpl, with the
    /// document ids drawn from the TBLOGDOCUMENT_SEQ sequence where the base class reads a Firebird generator.
    /// </summary>
    public class MySqlLogDocumentDAOImpl : AbstractLogDocumentDAOImpl
    {
        public override long GetNewLogDocID()
        {
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT NEXTVAL(TBLOGDOCUMENT_SEQ)"));
        }

        /// <summary>
        /// The Informix form (the new id drawn from the sequence before the INSERT), which MariaDB runs as it stands.
        /// </summary>
        public override void InsertorUpdateLogDocument(LogDocumentVO document)
        {
            String sql = null;
            string pKey = document.DocumentKey.RemoveDocumentKeyPrefix();

            // MinValue means "not set". EMISSIONDATE and DEST are written only on INSERT; the
            // UPDATE leaves them unchanged.
            if (document.EmissionDate == DateTime.MinValue)
                document.EmissionDate = DateTime.Now;

            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            bool isInsert = document.DocumentId <= 0;

            if (isInsert)
            {
                #region Comando SQL para inserçăo
                sql = @"INSERT INTO TBLOGDOCUMENT 
                            (LOGDOCID, EMISSIONDATE, DEST, LASTINTERACTION, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, ALLOWDELETE, HIDDEN, SERIE, 
                             DOCUMENTSTATUS, ERPCONTROL, TOTALVALUE, XPED, DESTNAME, TOTALVALUEDFE, ACCESSKEY, EMISSIONTYPE, MODEL, CNPJEMITSTR, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV) 
                        VALUES 
                            ({0}LOGDOCID, {0}EMISSIONDATE, {0}DEST, {0}LASTINTERACTION, {0}JOBID, {0}DOCUMENTNUMBER, {0}DOCUMENTDATE, {0}ALLOWDELETE, {0}HIDDEN, {0}SERIE,
                             {0}DOCUMENTSTATUS, {0}ERPCONTROL, {0}TOTALVALUE, {0}XPED, {0}DESTNAME, {0}TOTALVALUEDFE, {0}ACCESSKEY, {0}EMISSIONTYPE, {0}MODEL, {0}CNPJEMITSTR, {0}CNPJEMITBASE, {0}CNPJEMITORDEM, {0}CNPJEMITDV)";
                #endregion

                #region Inserçăo dos parâmetrosNew
                // The id is taken from the sequence before anything else is bound, because
                // LOGDOCID is the first INSERT placeholder.
                long newDocId = GetNewLogDocID();
                dbParameters.Add("LOGDOCID", newDocId);
                dbParameters.Add("EMISSIONDATE", document.EmissionDate);
                dbParameters.Add("DEST", document.Dest);

                // The new id is written to the document before the INSERT runs. If ExecuteNonQuery
                // throws, the caller keeps a document whose id has no row, and a second call goes
                // down the UPDATE path.
                document.DocumentId = newDocId;
                #endregion
            }
            else
            {
                #region Comando SQL para atualizaçăo
                sql = @"UPDATE TBLOGDOCUMENT SET
                            LASTINTERACTION = {0}LASTINTERACTION,
                            JOBID = {0}JOBID, 
                            DOCUMENTNUMBER = {0}DOCUMENTNUMBER, 
                            DOCUMENTDATE = {0}DOCUMENTDATE,
                            ALLOWDELETE = {0}ALLOWDELETE,
                            HIDDEN = {0}HIDDEN, 
                            SERIE = {0}SERIE, 
                            DOCUMENTSTATUS = {0}DOCUMENTSTATUS,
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
                #endregion
            }

            //Incluido código para substituir os "chumbado" pelo padrăo do daba
            sql = String.Format(sql, dbProvider.DBParameterPrefix());

            #region Outros dados a serem gravados
            string cnpjEmit, modeloStr, serieStr, documentNumberStr, emissionTypeStr;

            HelperXml.GetDocumentNumberFields(document.DocumentKey, out cnpjEmit, out modeloStr, out serieStr, out documentNumberStr, out emissionTypeStr);

            // Applies only when the key yields no number: a DocumentNumber that is not an integer
            // is replaced by the whole key.
            if (string.IsNullOrEmpty(documentNumberStr))
            {
                var parseValid = Int32.TryParse(document.DocumentNumber, out _);
                if (!parseValid)
                    document.DocumentNumber = document.DocumentKey;
            }

            #region Popula variavel CNPJAlfanumerico
            var valores = HelperXml.GetParamsCNPJAlfa(cnpjEmit);
            #endregion

            dbParameters.Add("LASTINTERACTION", DateTime.Now);
            dbParameters.Add("JOBID", document.JobId);
            // The number taken from the key overrides DocumentNumber. Convert.ToInt32 throws
            // FormatException on non-digits and OverflowException above Int32.MaxValue.
            dbParameters.Add("DOCUMENTNUMBER", string.IsNullOrEmpty(documentNumberStr) ? Convert.ToInt32(document.DocumentNumber) : Convert.ToInt32(documentNumberStr));
            dbParameters.Add("DOCUMENTDATE", document.DocumentDate);
            dbParameters.Add("ALLOWDELETE", document.AllowDelete ? 1 : 0);
            dbParameters.Add("HIDDEN", document.Hidden ? 1 : 0);
            // The series from the key overrides document.Serie. Convert.ToInt16 accepts values up
            // to 32767.
            dbParameters.Add("SERIE", string.IsNullOrEmpty(serieStr) ? document.Serie : Convert.ToInt16(serieStr));
            
            if (pKey.Length == 44)
                dbParameters.Add("DOCUMENTSTATUS", (Int32)document.PendingStatus);
            else
                dbParameters.Add("DOCUMENTSTATUS", (int)document.PendingStatus);
            

            // Empty strings are stored as NULL, and so are totals of zero or below, so a zero
            // total reads back as null.
            dbParameters.Add("ERPCONTROL", string.IsNullOrEmpty(document.ErpControl) ? null : document.ErpControl);
            dbParameters.Add("TOTALVALUE", document.TotalValue <= 0 ? (double?)null : document.TotalValue);
            dbParameters.Add("XPED", string.IsNullOrEmpty(document.XPed) ? null : document.XPed);
            dbParameters.Add("DESTNAME", string.IsNullOrEmpty(document.DestName) ? null : document.DestName);
            dbParameters.Add("TOTALVALUEDFE", document.TotalValueDFe <= 0 ? (double?)null : document.TotalValueDFe);
            // The access key is stored without its prefix, unless stripping leaves nothing.
            dbParameters.Add("ACCESSKEY", (string.IsNullOrWhiteSpace(pKey) ? document.DocumentKey : Convert.ToString(pKey)));
            // Emission type and model fall back to 0 when the key does not provide them.
            dbParameters.Add("EMISSIONTYPE", !string.IsNullOrWhiteSpace(emissionTypeStr) ? Convert.ToInt16(emissionTypeStr) : 0);
            dbParameters.Add("MODEL", !string.IsNullOrWhiteSpace(modeloStr) ? Convert.ToInt16(modeloStr) : 0);
            dbParameters.Add("CNPJEMITSTR", (string.IsNullOrWhiteSpace(valores.CnpjStr) ? cnpjEmit : Convert.ToString(cnpjEmit)));
            dbParameters.Add("CNPJEMITBASE", valores?.CnpjBase);
            dbParameters.Add("CNPJEMITORDEM", valores?.CnpjOrdem);
            // Convert.ToInt16 on a null object returns 0, so a missing check digit is stored as 0,
            // while a missing base or order is stored as NULL.
            dbParameters.Add("CNPJEMITDV", Convert.ToInt16(valores?.CnpjDv));
            #endregion

            // Parameters are added in the same order as their placeholders: LOGDOCID first in the
            // INSERT and last in the UPDATE. Keep that alignment when adding a column.
            if (!isInsert)
                dbParameters.Add("LOGDOCID", document.DocumentId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, dbParameters, false);
        }
    }
}
