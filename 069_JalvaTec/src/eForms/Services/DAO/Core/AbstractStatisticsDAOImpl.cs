/*
 * Stores and looks up per-document statistics rows in TBSTATISTICS, each identified by document
 * type, model, series, number, issuer CNPJ split into base, order and check-digit columns, status
 * kind and environment. Each public method fills the {0} placeholders of its SQL with the
 * provider's parameter prefix, binds values through DataBaseParameters and runs on the inherited
 * dbConnection and dbTransaction, so calls on one instance share that transaction. CNPJ strings
 * are split by HelperXml.GetParamsCNPJAlfa, and access keys are parsed by
 * HelperXml.GetDocumentNumberFields, to get those columns. Rows read back become StatisticsItemVO
 * objects through CreateStatisticsItem.
 */
using System;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Provider;
using System.Collections.Generic;
using System.Globalization;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Business.Processor.Core;
using System.Linq;
using JalvaTec.eForms.New.Core.Util;

namespace JalvaTec.eForms.Services.DAO.Core
{
    /// <summary>
    /// Declares no fields of its own; dbProvider, dbConnection, dbTransaction and GetInt come from
    /// AbstractDAOImpl, and every statement runs on the connection and transaction that base class
    /// exposes.
    /// </summary>
    public class AbstractStatisticsDAOImpl : AbstractDAOImpl, IStatisticsDAO
    {
        #region InsertStatisticsItem
        /// <summary>
        /// Writes one new row with PROCESSED set to 0. The item's EmissionDate, and on Oracle also
        /// its StatisticsDateTime, are changed in place before the insert, so the caller sees the
        /// adjusted values afterwards.
        /// </summary>
        public void InsertStatisticsItem(StatisticsItemVO statisticsItem)
        {
            // An EmissionDate left at DateTime.MinValue, the default of an unset DateTime, is
            // replaced with the current local time.
            if (statisticsItem.EmissionDate.Equals(DateTime.MinValue))
                statisticsItem.EmissionDate = DateTime.Now;

            // The provider type is read from DatabaseContext.Instance here, while the statement
            // itself is built with the inherited dbProvider.
            if (DatabaseContext.Instance.Provider is ConnectorOracleProvider)
            {
                // Formatting with five 'f' digits and parsing back drops the last two fractional
                // digits: 10:15:30.1234567 becomes 10:15:30.12345. The invariant culture keeps the
                // '/' and ':' separators literal, so the parse matches the format under any
                // machine culture, and the parsed value has DateTimeKind.Unspecified.
                statisticsItem.EmissionDate =
                    DateTime.ParseExact(
                        statisticsItem.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss.fffff",
                                                             CultureInfo.InvariantCulture),
                        "dd/MM/yyyy HH:mm:ss.fffff", CultureInfo.InvariantCulture);

                // Same five-digit truncation for the statistics timestamp, which gets no MinValue
                // substitution.
                statisticsItem.StatisticsDateTime =
                    DateTime.ParseExact(
                        statisticsItem.StatisticsDateTime.ToString("dd/MM/yyyy HH:mm:ss.fffff",
                                                                   CultureInfo.InvariantCulture),
                        "dd/MM/yyyy HH:mm:ss.fffff", CultureInfo.InvariantCulture);
            }

            // The stripped key is what goes into ACCESSKEY; CreateStatisticsItem puts an NFe, MDFe
            // or CTe prefix in front of the stored value when a row is read back.
            string chaveAcesso = statisticsItem.AccessKey.RemoveDocumentKeyPrefix();

            string cnpj, model, serie, docNumber, docUf, emissionType;
            CNPJCPFAlfanumerico AlphaCNPJ = null;
            CNPJCPFAlfanumerico AlphaCNPJDest = null;

            // With an empty Cnpj the issuer CNPJ is parsed out of the access key. Of the fields
            // GetDocumentNumberFields returns, only cnpj is used below, because MODEL, SERIE,
            // DOCNUM and CUF are bound from the item's own properties.
            if (string.IsNullOrWhiteSpace(statisticsItem.Cnpj.ToString()))
            {
                HelperXml.GetDocumentNumberFields(chaveAcesso, out cnpj, out model, out serie, out docNumber,
                                                  out docUf);
                AlphaCNPJ = HelperXml.GetParamsCNPJAlfa(cnpj);
            }
            else
            {
                cnpj = statisticsItem.Cnpj.ToString();
                model = statisticsItem.Model.ToString();
                emissionType = statisticsItem.EmissionType > 0 ? statisticsItem.EmissionType.ToString() : string.Empty;
                AlphaCNPJ = HelperXml.GetParamsCNPJAlfa(cnpj);
            }

            // Without a destination CNPJ, AlphaCNPJDest stays null and all four CNPJDEST columns
            // are written as NULL.
            if (!string.IsNullOrEmpty(statisticsItem.DestCNPJ))
            {
                AlphaCNPJDest = HelperXml.GetParamsCNPJAlfa(statisticsItem.DestCNPJ);
            }

            // The column list, the placeholder list and the parameters added below are all in the
            // same order; keep the three aligned when adding a column, in case the provider binds
            // by position.
            string queryParameters = @"INSERT INTO TBSTATISTICS 
                               (EMISSIONDATE, MODEL, SERIE, DOCNUM, CUF, 
                                KIND, EMISSIONTYPE, STATISTICSDATE, DOCTYPE, PROCESSED, ABORTED, TPAMB,
                                ACCESSKEY, CNPJSTR, CNPJBASE, CNPJORDEM, CNPJDV,
                                CNPJDESTSTR, CNPJDESTBASE, CNPJDESTORDEM, CNPJDESTDV)
                           VALUES
                               ({0}EMISSIONDATE, {0}MODEL, {0}SERIE, {0}DOCNUM, {0}CUF, 
                                {0}KIND, {0}EMISSIONTYPE, {0}STATISTICSDATE, {0}DOCTYPE, {0}PROCESSED, {0}ABORTED, {0}TPAMB,
                                {0}ACCESSKEY,{0}CNPJSTR, {0}CNPJBASE, {0}CNPJORDEM, {0}CNPJDV,
                                {0}CNPJDESTSTR, {0}CNPJDESTBASE, {0}CNPJDESTORDEM, {0}CNPJDESTDV)";

            // Format fills only {0}; the statement has no other braces, so any literal brace added
            // later would have to be doubled.
            queryParameters = string.Format(queryParameters, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("EMISSIONDATE", statisticsItem.EmissionDate);
            parameters.Add("MODEL", statisticsItem.Model);
            parameters.Add("SERIE", statisticsItem.Serie);
            parameters.Add("DOCNUM", statisticsItem.DocNumber);
            parameters.Add("CUF", statisticsItem.Cuf);
            // Kind, DocType and TpAmb are stored as their enum GetHashCode result, which for an
            // int-backed enum is its numeric value; Kind and DocType are narrowed to short.
            parameters.Add("KIND", (short)statisticsItem.Kind.GetHashCode());

            // An EmissionType of zero or below counts as unset and is written as NULL;
            // CreateStatisticsItem leaves EmissionType at its default when the column is NULL.
            if (statisticsItem.EmissionType > 0)
                parameters.Add("EMISSIONTYPE", statisticsItem.EmissionType);
            else
                parameters.Add("EMISSIONTYPE", DBNull.Value);

            parameters.Add("STATISTICSDATE", statisticsItem.StatisticsDateTime);
            parameters.Add("DOCTYPE", (short)statisticsItem.DocType.GetHashCode());
            // New rows always start unprocessed, whatever the item's Processed flag says; Aborted
            // is stored as 1 or 0.
            parameters.Add("PROCESSED", 0);
            parameters.Add("ABORTED", statisticsItem.Aborted ? 1 : 0);
            parameters.Add("TPAMB", statisticsItem.TpAmb.GetHashCode());
            // A blank stripped key is stored as NULL rather than as an empty string.
            parameters.Add("ACCESSKEY", string.IsNullOrWhiteSpace(chaveAcesso) ? (object)DBNull.Value : chaveAcesso);
            // The issuer parts are bound only when a CNPJ string exists and GetParamsCNPJAlfa
            // returned an object. Each part without a value is written as NULL, and CnpjDv is
            // converted to int for its column.
            if (!string.IsNullOrWhiteSpace(cnpj) && AlphaCNPJ != null)
            {
                parameters.Add("CNPJSTR", string.IsNullOrWhiteSpace(AlphaCNPJ?.CnpjStr) ? (object)DBNull.Value : AlphaCNPJ.CnpjStr);
                parameters.Add("CNPJBASE", AlphaCNPJ.CnpjBase.HasValue ? (object)AlphaCNPJ.CnpjBase.Value : DBNull.Value);
                parameters.Add("CNPJORDEM", AlphaCNPJ.CnpjOrdem.HasValue ? (object)AlphaCNPJ.CnpjOrdem.Value : DBNull.Value);
                parameters.Add("CNPJDV", AlphaCNPJ.CnpjDv.HasValue ? (object)Convert.ToInt32(AlphaCNPJ.CnpjDv.Value) : DBNull.Value);
            }
            else
            {
                parameters.Add("CNPJSTR", DBNull.Value);
                parameters.Add("CNPJBASE", DBNull.Value);
                parameters.Add("CNPJORDEM", DBNull.Value);
                parameters.Add("CNPJDV", DBNull.Value);
            }

            // Destination parts follow the same per-part NULL rule, gated only on whether parsing
            // produced an object.
            if (AlphaCNPJDest != null)
            {
                parameters.Add("CNPJDESTSTR", string.IsNullOrWhiteSpace(AlphaCNPJDest?.CnpjStr) ? (object)DBNull.Value : AlphaCNPJDest.CnpjStr);
                parameters.Add("CNPJDESTBASE", AlphaCNPJDest.CnpjBase.HasValue ? (object)AlphaCNPJDest.CnpjBase.Value : DBNull.Value);
                parameters.Add("CNPJDESTORDEM", AlphaCNPJDest.CnpjOrdem.HasValue ? (object)AlphaCNPJDest.CnpjOrdem.Value : DBNull.Value);
                parameters.Add("CNPJDESTDV", AlphaCNPJDest.CnpjDv.HasValue ? (object)Convert.ToInt32(AlphaCNPJDest.CnpjDv.Value) : DBNull.Value);
            }
            else
            {
                parameters.Add("CNPJDESTSTR", DBNull.Value);
                parameters.Add("CNPJDESTBASE", DBNull.Value);
                parameters.Add("CNPJDESTORDEM", DBNull.Value);
                parameters.Add("CNPJDESTDV", DBNull.Value);
            }

            // Runs inside the inherited transaction; nothing in this method commits or rolls back.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, queryParameters, parameters, false);
        }
        #endregion

        #region UpdateStatisticsItem
        /// <summary>
        /// Finds the existing row by document identity, kind and environment, then overwrites its
        /// date, aborted flag, key, emission type, model and all CNPJ columns. When no row matches,
        /// the UPDATE affects nothing and no row is inserted.
        /// </summary>
        public void UpdateStatisticsItem(StatisticsItemVO statisticsItem)
        {
            string chaveAcesso = statisticsItem.AccessKey.RemoveDocumentKeyPrefix();

            string cnpj, model, serie, docNumber, emissionType;
            CNPJCPFAlfanumerico AlphaCNPJ = null;
            CNPJCPFAlfanumerico AlphaCNPJDest = null;

            // The key is always parsed, and serie and docNumber for the WHERE clause come only
            // from it. When the item carries a Cnpj, cnpj, model and emissionType are replaced by
            // the item's values.
            HelperXml.GetDocumentNumberFields(chaveAcesso, out cnpj, out model, out serie, out docNumber,
                                              out emissionType);
            if (string.IsNullOrWhiteSpace(statisticsItem.Cnpj.ToString()))
            {
                AlphaCNPJ = HelperXml.GetParamsCNPJAlfa(cnpj);
            }
            else
            {
                cnpj = statisticsItem.Cnpj.ToString();
                model = statisticsItem.Model.ToString();
                // An EmissionType of zero or below becomes an empty string, which the binding
                // below turns into 0, whereas the insert stores NULL for the same case.
                emissionType = statisticsItem.EmissionType > 0 ? statisticsItem.EmissionType.ToString() : string.Empty;
                AlphaCNPJ = HelperXml.GetParamsCNPJAlfa(cnpj);
            }

            if (!string.IsNullOrWhiteSpace(statisticsItem.DestCNPJ))
            {
                AlphaCNPJDest = HelperXml.GetParamsCNPJAlfa(statisticsItem.DestCNPJ);
            }
            // MODEL appears in both SET and WHERE, so the WHERE side uses MODEL2, and the CNPJ
            // WHERE parts take the 2 suffix, keeping every placeholder name unique. The WHERE
            // parts bind the same issuer values as the SET parts, so only a row already holding
            // that CNPJ is updated.
            string queryParameters = @"UPDATE TBSTATISTICS SET
                        STATISTICSDATE = {0}STATISTICSDATE,
                        ABORTED = {0}ABORTED,
                        ACCESSKEY = {0}ACCESSKEY,
                        EMISSIONTYPE = {0}EMISSIONTYPE,
                        MODEL = {0}MODEL,
                        CNPJSTR = {0}CNPJSTR,
                        CNPJBASE = {0}CNPJBASE,
                        CNPJORDEM = {0}CNPJORDEM,
                        CNPJDV = {0}CNPJDV,
                        CNPJDESTSTR = {0}CNPJDESTSTR,
                        CNPJDESTBASE = {0}CNPJDESTBASE,
                        CNPJDESTORDEM = {0}CNPJDESTORDEM,
                        CNPJDESTDV = {0}CNPJDESTDV
                    WHERE DOCTYPE = {0}DOCTYPE
                        AND MODEL = {0}MODEL2
                        AND SERIE = {0}SERIE
                        AND DOCNUM = {0}DOCNUM2
                        AND CNPJBASE = {0}CNPJBASE2
                        AND CNPJORDEM = {0}CNPJORDEM2
                        AND CNPJDV = {0}CNPJDV2
                        AND KIND = {0}KIND
                        AND TPAMB = {0}TPAMB";

            queryParameters = string.Format(queryParameters, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            // Parameters follow the placeholder order of the statement: SET values first, then the
            // WHERE values.
            parameters.Add("STATISTICSDATE", statisticsItem.StatisticsDateTime);
            parameters.Add("ABORTED", statisticsItem.Aborted ? 1 : 0);
            parameters.Add("ACCESSKEY", string.IsNullOrWhiteSpace(chaveAcesso) ? (object)DBNull.Value : chaveAcesso);
            // Blank strings bind as 0, and "055" binds as 55. Non-numeric text makes
            // Convert.ToInt16 throw FormatException, and values above 32767 throw
            // OverflowException.
            parameters.Add("EMISSIONTYPE", string.IsNullOrWhiteSpace(emissionType) ? 0 : Convert.ToInt16(emissionType));
            parameters.Add("MODEL", string.IsNullOrWhiteSpace(model) ? 0 : Convert.ToInt16(model));
            if (!string.IsNullOrWhiteSpace(cnpj) && AlphaCNPJ != null)
            {
                parameters.Add("CNPJSTR", string.IsNullOrWhiteSpace(AlphaCNPJ?.CnpjStr) ? (object)DBNull.Value : AlphaCNPJ.CnpjStr);
                parameters.Add("CNPJBASE", AlphaCNPJ.CnpjBase.HasValue ? (object)AlphaCNPJ.CnpjBase.Value : DBNull.Value);
                parameters.Add("CNPJORDEM", AlphaCNPJ.CnpjOrdem.HasValue ? (object)AlphaCNPJ.CnpjOrdem.Value : DBNull.Value);
                parameters.Add("CNPJDV", AlphaCNPJ.CnpjDv.HasValue ? (object)Convert.ToInt32(AlphaCNPJ.CnpjDv.Value) : DBNull.Value);
            }
            else
            {
                parameters.Add("CNPJSTR", DBNull.Value);
                parameters.Add("CNPJBASE", DBNull.Value);
                parameters.Add("CNPJORDEM", DBNull.Value);
                parameters.Add("CNPJDV", DBNull.Value);
            }
            // Destination columns are cleared to NULL whenever the item has no DestCNPJ, so an
            // update can erase a destination stored earlier.
            if (!string.IsNullOrWhiteSpace(statisticsItem.DestCNPJ) && AlphaCNPJDest != null)
            {
                parameters.Add("CNPJDESTSTR", string.IsNullOrWhiteSpace(AlphaCNPJDest?.CnpjStr) ? (object)DBNull.Value : AlphaCNPJDest.CnpjStr);
                parameters.Add("CNPJDESTBASE", AlphaCNPJDest.CnpjBase.HasValue ? (object)AlphaCNPJDest.CnpjBase.Value : DBNull.Value);
                parameters.Add("CNPJDESTORDEM", AlphaCNPJDest.CnpjOrdem.HasValue ? (object)AlphaCNPJDest.CnpjOrdem.Value : DBNull.Value);
                parameters.Add("CNPJDESTDV", AlphaCNPJDest.CnpjDv.HasValue ? (object)Convert.ToInt32(AlphaCNPJDest.CnpjDv.Value) : DBNull.Value);
            }
            else
            {
                parameters.Add("CNPJDESTSTR", DBNull.Value);
                parameters.Add("CNPJDESTBASE", DBNull.Value);
                parameters.Add("CNPJDESTORDEM", DBNull.Value);
                parameters.Add("CNPJDESTDV", DBNull.Value);
            }
            parameters.Add("DOCTYPE", (short)statisticsItem.DocType.GetHashCode());
            // WHERE values parsed from the key use the same blank-to-0 rule; the document number
            // goes through Int64 instead of Int16.
            parameters.Add("MODEL2", string.IsNullOrWhiteSpace(model) ? 0 : Convert.ToInt16(model));
            parameters.Add("SERIE", string.IsNullOrWhiteSpace(serie) ? 0 : Convert.ToInt16(serie));
            parameters.Add("DOCNUM2", string.IsNullOrWhiteSpace(docNumber) ? 0 : Convert.ToInt64(docNumber));
            // A CNPJ part without a value binds DBNull, and an SQL equality with NULL is never
            // true, so such an item matches no row.
            parameters.Add("CNPJBASE2", AlphaCNPJ.CnpjBase.HasValue ? (object)AlphaCNPJ.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM2", AlphaCNPJ.CnpjOrdem.HasValue ? (object)AlphaCNPJ.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDV2", AlphaCNPJ.CnpjDv.HasValue ? (object)Convert.ToInt32(AlphaCNPJ.CnpjDv.Value) : DBNull.Value);
            parameters.Add("KIND", (short)statisticsItem.Kind.GetHashCode());
            parameters.Add("TPAMB", statisticsItem.TpAmb.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, queryParameters, parameters, false);
        }
        #endregion

        #region Exists
        /// <summary>
        /// Counts rows with the same document type, issuer CNPJ parts, model, series, number, kind
        /// and environment, and returns true when the count is above zero. The CNPJ comes only from
        /// the item's Cnpj; the access key is not consulted.
        /// </summary>
        public bool Exists(StatisticsItemVO statisticsItem)
        {
            CNPJCPFAlfanumerico AlphaCNPJ = HelperXml.GetParamsCNPJAlfa(statisticsItem.Cnpj);

            string queryParameters = @"SELECT COUNT(*) FROM TBSTATISTICS
                           WHERE DOCTYPE = {0}DOCTYPE AND
                                 CNPJBASE = {0}CNPJBASE AND
                                 CNPJORDEM = {0}CNPJORDEM AND
                                 CNPJDV = {0}CNPJDV AND
                                 MODEL = {0}MODEL AND
                                 SERIE = {0}SERIE AND
                                 DOCNUM = {0}DOCNUM AND
                                 KIND = {0}KIND AND
                                 TPAMB = {0}TPAMB";

            queryParameters = string.Format(queryParameters, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("DOCTYPE", (short)statisticsItem.DocType.GetHashCode());
            parameters.Add("CNPJBASE", AlphaCNPJ.CnpjBase.HasValue ? (object)AlphaCNPJ.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM", AlphaCNPJ.CnpjOrdem.HasValue ? (object)AlphaCNPJ.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDV", AlphaCNPJ.CnpjDv.HasValue ? (object)Convert.ToInt32(AlphaCNPJ.CnpjDv.Value) : DBNull.Value);
            parameters.Add("MODEL", statisticsItem.Model);
            parameters.Add("SERIE", statisticsItem.Serie);
            parameters.Add("DOCNUM", statisticsItem.DocNumber);
            parameters.Add("KIND", (short)statisticsItem.Kind.GetHashCode());
            parameters.Add("TPAMB", statisticsItem.TpAmb.GetHashCode());
            // GetInt turns the COUNT(*) scalar returned by the provider into an int.
            int existeEndERP = GetInt(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, queryParameters, parameters));
            return existeEndERP > 0;
        }
        #endregion

        #region Exists
        /// <summary>
        /// Checks for an outgoing document (DocType Saida) in the production environment by issuer
        /// CNPJ, series, number and state code. Model and kind are not part of the match, so a row
        /// of any status counts.
        /// </summary>
        public bool Exists(string cnpj, int serie, int docNum, int cUF)
        {
            CNPJCPFAlfanumerico AlphaCNPJ = HelperXml.GetParamsCNPJAlfa(cnpj);
            string queryParameters = @"SELECT COUNT(*) FROM TBSTATISTICS
                           WHERE DOCTYPE = {0}DOCTYPE AND
                                 CNPJBASE = {0}CNPJBASE AND
                                 CNPJORDEM = {0}CNPJORDEM AND
                                 CNPJDV = {0}CNPJDV AND
                                 SERIE = {0}SERIE AND
                                 DOCNUM = {0}DOCNUM AND
                                 CUF = {0}CUF AND
                                 TPAMB = {0}TPAMB";

            queryParameters = string.Format(queryParameters, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("DOCTYPE", StatisticsDocumentType.Saida.GetHashCode());
            parameters.Add("CNPJBASE", AlphaCNPJ.CnpjBase.HasValue ? (object)AlphaCNPJ.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM", AlphaCNPJ.CnpjOrdem.HasValue ? (object)AlphaCNPJ.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDV", AlphaCNPJ.CnpjDv.HasValue ? (object)Convert.ToInt32(AlphaCNPJ.CnpjDv.Value) : DBNull.Value);
            parameters.Add("SERIE", serie);
            parameters.Add("DOCNUM", docNum);
            parameters.Add("CUF", cUF);
            parameters.Add("TPAMB", StatisticsTpAmb.Producao.GetHashCode());
            int existeEndERP = GetInt(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, queryParameters, parameters));
            return existeEndERP > 0;
        }
        #endregion

        #region GetStatisticsItem
        /// <summary>
        /// Narrows candidates in SQL using the fields parsed from documentKey, then returns the
        /// first row whose ACCESSKEY equals documentKey ignoring case, or null if none does.
        /// </summary>
        public StatisticsItemVO GetStatisticsItem(string documentKey, StatisticsStatus kind, StatisticsDocumentType docType, StatisticsTpAmb tpAmb)
        {
            string cnpj, serie, model, numNota, cUF;
            HelperXml.GetDocumentNumberFields(documentKey, out cnpj, out model, out serie, out numNota, out cUF);

            CNPJCPFAlfanumerico AlphaCNPJ = HelperXml.GetParamsCNPJAlfa(cnpj);

            string queryParameters = @"SELECT * FROM TBSTATISTICS
                           WHERE DOCTYPE = {0}DOCTYPE AND
                                 MODEL = {0}MODEL AND
                                 SERIE = {0}SERIE AND
                                 DOCNUM = {0}DOCNUM AND
                                 CNPJBASE = {0}CNPJBASE AND
                                 CNPJORDEM = {0}CNPJORDEM AND
                                 CNPJDV = {0}CNPJDV AND
                                 KIND = {0}KIND AND 
                                 TPAMB = {0}TPAMB";

            queryParameters = string.Format(queryParameters, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("DOCTYPE", (short)docType.GetHashCode());
            // Parsed key fields bind as numbers and blank ones as 0; for example, serie "001"
            // binds as 1.
            parameters.Add("MODEL", string.IsNullOrWhiteSpace(model) ? 0 : Convert.ToInt16(model));
            parameters.Add("SERIE", string.IsNullOrWhiteSpace(serie) ? 0 : Convert.ToInt16(serie));
            parameters.Add("DOCNUM", string.IsNullOrWhiteSpace(numNota) ? 0 : Convert.ToInt64(numNota));
            parameters.Add("CNPJBASE", AlphaCNPJ.CnpjBase.HasValue ? (object)AlphaCNPJ.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM", AlphaCNPJ.CnpjOrdem.HasValue ? (object)AlphaCNPJ.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDV", AlphaCNPJ.CnpjDv.HasValue ? (object)Convert.ToInt32(AlphaCNPJ.CnpjDv.Value) : DBNull.Value);
            parameters.Add("KIND", (short)kind.GetHashCode());
            parameters.Add("TPAMB", (int)tpAmb.GetHashCode());

            var dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, queryParameters, parameters);

            // A NULL ACCESSKEY reads as an empty string through DBNull.ToString, so it never
            // equals a non-empty documentKey.
            foreach(System.Data.DataRow dr in dataSet.Tables[0].Rows)
            {
                var key = dr["ACCESSKEY"]?.ToString();
                if (string.Equals(key, documentKey, StringComparison.OrdinalIgnoreCase))
                {
                    return CreateStatisticsItem(dr);
                }
            }

            return null;
        }
        #endregion

        #region FindStatistics
        /// <summary>
        /// typeJob is both the DOCTYPE value and the selector in GetFilterCNPJ. With 0 the filter
        /// uses the issuer columns, with 1 the destination columns, and any other value adds no
        /// CNPJ filter. The environment is fixed to production, and BETWEEN includes both bounds,
        /// so a final bound at midnight excludes any later time on that day.
        /// </summary>
        public List<StatisticsItemVO> FindStatistics(int typeJob,
            DateTime initialEmissionDate, DateTime finalEmissionDate,
            bool allCNPJs, List<string> cnpjs)
        {
            var parameters = new DataBaseParameters(dbProvider);
            // Find by "statisticsdate" is correct, not emissiondate
            string queryParameters = @"SELECT * FROM TBSTATISTICS 
                           WHERE DOCTYPE = {0}DOCTYPE AND TPAMB = {0}TPAMB AND STATISTICSDATE BETWEEN {0}MIN_DATE AND {0}MAX_DATE " + GetFilterCNPJ(typeJob, allCNPJs, cnpjs) + @"
                           ORDER BY EMISSIONDATE, STATISTICSDATE";

            // The CNPJ fragment is concatenated before Format runs; it contains no braces, so only
            // the {0} placeholders are replaced.
            queryParameters = string.Format(queryParameters, dbProvider.DBParameterPrefix());

            parameters.Add("DOCTYPE", typeJob, ParameterDirection.Input, 0, DbType.Int32);
            parameters.Add("TPAMB", StatisticsTpAmb.Producao.GetHashCode(), ParameterDirection.Input, 0, DbType.Int32);
            parameters.Add("MIN_DATE", initialEmissionDate, ParameterDirection.Input, 0, DbType.DateTime);
            parameters.Add("MAX_DATE", finalEmissionDate, ParameterDirection.Input, 0, DbType.DateTime);

            // Rows are mapped in query order, by emission date and then statistics date. An empty
            // result gives an empty list, not null.
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, queryParameters, parameters);
            
            List<StatisticsItemVO> statisticsItemsVOEntry = new List<StatisticsItemVO>();
            foreach(System.Data.DataRow dr in dataSet.Tables[0].Rows)
            {
                var statisticItem = CreateStatisticsItem(dr);
                statisticsItemsVOEntry.Add(statisticItem);
            }

            return statisticsItemsVOEntry;
        }
        #endregion

        #region GetFilterCNPJ
        /// <summary>
        /// Builds a WHERE fragment with the CNPJ parts written into the SQL as literal numbers, not
        /// as parameters. An empty string means no CNPJ filtering.
        /// </summary>
        private string GetFilterCNPJ(int typeJob, bool allCNPJs, List<string> cnpjs)
        {
            if (allCNPJs || cnpjs == null || cnpjs.Count == 0)
            {
                return string.Empty;
            }

            // Each entry keeps only its digit characters, so dots, slash, hyphen and any letters
            // are removed. Blank results and entries for which GetParamsCNPJAlfa returns null are
            // skipped.
            List<CNPJCPFAlfanumerico> alphaCnpjs = cnpjs.Where(x => !string.IsNullOrWhiteSpace(x))
                                                        .Select(x => new string(x.Where(char.IsDigit).ToArray()))
                                                        .Where(x => !string.IsNullOrWhiteSpace(x))
                                                        .Select(x => HelperXml.GetParamsCNPJAlfa(x))
                                                        .Where(x => x != null)
                                                        .ToList();

            // If no entry survives parsing, the query returns all CNPJs even though a non-empty
            // list was passed.
            if (alphaCnpjs.Count == 0)
            {
                return string.Empty;
            }

            string baseField;
            string orderField;
            string dvField;
            switch (typeJob)
            {
                case 0:
                    baseField = "CNPJBASE";
                    orderField = "CNPJORDEM";
                    dvField = "CNPJDV";
                    break;
                case 1:
                    baseField = "CNPJDESTBASE";
                    orderField = "CNPJDESTORDEM";
                    dvField = "CNPJDESTDV";
                    break;
                default:
                    return string.Empty;
            }

            var cnpjFilters = new List<string>(alphaCnpjs.Count);

            // Example: typeJob 0 with two parsed CNPJs yields " AND ((CNPJBASE = b1 AND CNPJORDEM
            // = o1 AND CNPJDV = d1) OR (CNPJBASE = b2 AND CNPJORDEM = o2 AND CNPJDV = d2))". A
            // part without a value becomes "CNPJBASE IS NULL", so it matches rows where that
            // column is NULL.
            for (int i = 0; i < alphaCnpjs.Count; i++)
            {
                CNPJCPFAlfanumerico alphaCnpj = alphaCnpjs[i];

                var cnpjExpression = new List<string>();
                cnpjExpression.Add(alphaCnpj.CnpjBase.HasValue ? $"{baseField} = {alphaCnpj.CnpjBase.Value}" : baseField + " IS NULL");
                cnpjExpression.Add(alphaCnpj.CnpjOrdem.HasValue ? $"{orderField} = {alphaCnpj.CnpjOrdem.Value}" : orderField + " IS NULL");
                cnpjExpression.Add(alphaCnpj.CnpjDv.HasValue ? $"{dvField} = {(int)alphaCnpj.CnpjDv.Value}" : dvField + " IS NULL");

                cnpjFilters.Add("(" + string.Join(" AND ", cnpjExpression) + ")");
            }

            // The leading " AND " attaches the fragment to the WHERE clause already present in
            // FindStatistics.
            return " AND (" + string.Join(" OR ", cnpjFilters) + ")";
        }
        #endregion

        #region RemoveStatistic
        /// <summary>
        /// Returns true after both statements run and false on any exception, which is swallowed.
        /// </summary>
        public bool RemoveStatistic(StatisticsItemVO rejectedStatistic)
        {
            try
            {
                // Every config row whose LASTSTATISTICSID points at this statistic is moved back
                // to the highest STATISTICSID below it. MAX over no rows gives NULL, so with no
                // earlier statistic the pointer becomes NULL.
                var query = @"UPDATE TBDOCNUMBERFAILURECONFIG SET LASTSTATISTICSID = (SELECT MAX(STATISTICSID) FROM TBSTATISTICS WHERE STATISTICSID < {0}STATISTICSID) WHERE LASTSTATISTICSID = {0}LASTSTATISTICSID";
                query = string.Format(query, dbProvider.DBParameterPrefix());

                var parameters = new DataBaseParameters(dbProvider);
                // The same id is bound twice because the statement uses two separately named
                // placeholders.
                parameters.Add("STATISTICSID", rejectedStatistic.StatisticsId);
                parameters.Add("LASTSTATISTICSID", rejectedStatistic.StatisticsId);

                // Both statements share dbTransaction. If the delete throws, the update has
                // already run, and only the false return reports it; no rollback happens in this
                // method.
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);

                var queryDelete = $"DELETE FROM TBSTATISTICS WHERE STATISTICSID = {dbProvider.DBParameterPrefix()}ID";

                var parametersDelete = new DataBaseParameters(dbProvider);
                parametersDelete.Add("ID", rejectedStatistic.StatisticsId);

                // The DELETE is sent through ExecuteDataSet; it returns no rows and its result is
                // discarded.
                DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, queryDelete, parametersDelete);

                return true;
            }
            catch 
            {
                return false;
            }
        }
        #endregion

        #region AllowInsertRejectedStatistic
        /// <summary>
        /// Returns false when a row with the same document identity and environment already has one
        /// of six statuses (Authorized, Cancelled, Closed, Forbidden, Nullified, Rejected) and
        /// carries the same access key, ignoring case. Returns true otherwise, including when no
        /// row matches at all.
        /// </summary>
        public bool AllowInsertRejectedStatistic(string documentKey, StatisticsTpAmb tpAmb, StatisticsDocumentType DocumentType)
        {
            string cnpj, serie, model, numNota, cUF;
            HelperXml.GetDocumentNumberFields(documentKey, out cnpj, out model, out serie, out numNota, out cUF);

            CNPJCPFAlfanumerico AlphaCNPJ = HelperXml.GetParamsCNPJAlfa(cnpj);

            string queryParameters = @"SELECT * FROM TBSTATISTICS
                           WHERE DOCTYPE = {0}DOCTYPE AND
                                 MODEL = {0}MODEL AND
                                 SERIE = {0}SERIE AND
                                 DOCNUM = {0}DOCNUM AND
                                 CNPJBASE = {0}CNPJBASE AND
                                 CNPJORDEM = {0}CNPJORDEM AND
                                 CNPJDV = {0}CNPJDV AND
                                 KIND IN ({1}) AND 
                                 TPAMB = {0}TPAMB";
            // The six status codes are inlined as a comma-separated literal list that fills {1},
            // while {0} still gets the parameter prefix.
            var kindList = $"{StatisticsStatus.Authorized.GetHashCode()},{StatisticsStatus.Cancelled.GetHashCode()},{StatisticsStatus.Closed.GetHashCode()},{StatisticsStatus.Forbidden.GetHashCode()},{StatisticsStatus.Nullified.GetHashCode()},{StatisticsStatus.Rejected.GetHashCode()}";
            queryParameters = string.Format(queryParameters, dbProvider.DBParameterPrefix(), kindList);

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("DOCTYPE", (short)DocumentType.GetHashCode());
            parameters.Add("MODEL", string.IsNullOrWhiteSpace(model) ? 0 : Convert.ToInt16(model));
            parameters.Add("SERIE", string.IsNullOrWhiteSpace(serie) ? 0 : Convert.ToInt16(serie));
            parameters.Add("DOCNUM", string.IsNullOrWhiteSpace(numNota) ? 0 : Convert.ToInt64(numNota));
            parameters.Add("CNPJBASE", AlphaCNPJ.CnpjBase.HasValue ? (object)AlphaCNPJ.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM", AlphaCNPJ.CnpjOrdem.HasValue ? (object)AlphaCNPJ.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDV", AlphaCNPJ.CnpjDv.HasValue ? (object)Convert.ToInt32(AlphaCNPJ.CnpjDv.Value) : DBNull.Value);
            parameters.Add("TPAMB", tpAmb.GetHashCode());

            var dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, queryParameters, parameters);

            foreach (System.Data.DataRow dr in dataSet.Tables[0].Rows)
            {
                var key = dr["ACCESSKEY"]?.ToString();
                // Rows with an empty or NULL key never block an insert, even when every other
                // column matches.
                if (!string.IsNullOrEmpty(key) && string.Equals(key, documentKey, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region CreateStatisticsItem
        // Cria o item da statistica com os parametros do SELECT
        private StatisticsItemVO CreateStatisticsItem(System.Data.DataRow dataRow)
        {
            // Only CNPJDESTSTR, EMISSIONTYPE and TPAMB are checked with IsNull, leaving their
            // property at its default when NULL. For the other columns, Convert.ToInt16, ToInt64
            // and ToDateTime throw InvalidCastException on NULL, while Convert.ToString turns a
            // NULL CNPJSTR into an empty string.
            StatisticsItemVO statisticsItem = new StatisticsItemVO();
            statisticsItem.StatisticsId = Convert.ToInt64(dataRow["STATISTICSID"]);
            statisticsItem.EmissionDate = Convert.ToDateTime(dataRow["EMISSIONDATE"]);
            statisticsItem.Cnpj = Convert.ToString(dataRow["CNPJSTR"]);
            if (!dataRow.IsNull("CNPJDESTSTR"))
                statisticsItem.DestCNPJ = Convert.ToString(dataRow["CNPJDESTSTR"]);
            statisticsItem.Model = Convert.ToInt16(dataRow["MODEL"]);
            statisticsItem.Serie = Convert.ToInt16(dataRow["SERIE"]);
            statisticsItem.DocNumber = Convert.ToInt32(dataRow["DOCNUM"]);
            statisticsItem.Cuf = Convert.ToInt16(dataRow["CUF"]);
            statisticsItem.Kind = (StatisticsStatus)Convert.ToInt16(dataRow["KIND"]);
            if (!dataRow.IsNull("EMISSIONTYPE"))
                statisticsItem.EmissionType = Convert.ToInt16(dataRow["EMISSIONTYPE"]);
            statisticsItem.StatisticsDateTime = Convert.ToDateTime(dataRow["STATISTICSDATE"]);
            statisticsItem.DocType = (StatisticsDocumentType)Convert.ToInt16(dataRow["DOCTYPE"]);
            // Convert.ToBoolean maps the stored numbers so that 0 is false and any nonzero value
            // is true.
            statisticsItem.Processed = Convert.ToBoolean(dataRow["PROCESSED"]);
            statisticsItem.Aborted = Convert.ToBoolean(dataRow["ABORTED"]);

            if (!dataRow.IsNull("TPAMB"))
                statisticsItem.TpAmb = (StatisticsTpAmb)Convert.ToInt16(dataRow["TPAMB"]);

            // For a Nullified row, AccessKey is not set here and keeps the VO's default. Otherwise
            // the prefix depends on model: 55 gives "NFe", 58 gives "MDFe", and any other model
            // gives "CTe"; for example, model 58 with stored key K yields "MDFeK".
            if (statisticsItem.Kind != StatisticsStatus.Nullified)
            {
                var queryDoc = string.Empty;
                if (statisticsItem.Model == 55)
                    queryDoc = "NFe";
                else if (statisticsItem.Model == 58)
                    queryDoc = "MDFe";
                else
                    queryDoc = "CTe";

                statisticsItem.AccessKey = dataRow["ACCESSKEY"]?.ToString() ?? string.Empty;
                // An empty or NULL column stays an empty string with no prefix added.
                if (!string.IsNullOrEmpty(statisticsItem.AccessKey))
                {
                    statisticsItem.AccessKey = queryDoc + statisticsItem.AccessKey;
                }
            }
            return statisticsItem;
        }
        #endregion

        #region GetStatisticsItem
        /// <summary>
        /// Looks up by issuer CNPJ, number, series, kind and environment, without model. Returns
        /// the first row or null; with no ORDER BY, which row comes first when several match is up
        /// to the database.
        /// </summary>
        public StatisticsItemVO GetStatisticsItem(int docNumber, short serie, string cnpj, StatisticsStatus kind, StatisticsDocumentType docType, StatisticsTpAmb tpAmb)
        {
            CNPJCPFAlfanumerico AlphaCNPJ = HelperXml.GetParamsCNPJAlfa(cnpj);

            string queryParameters = @"SELECT * FROM TBSTATISTICS
                           WHERE DOCTYPE = {0}DOCTYPE AND
                                 CNPJBASE = {0}CNPJBASE AND
                                 CNPJORDEM = {0}CNPJORDEM AND
                                 CNPJDV = {0}CNPJDV AND
                                 DOCNUM = {0}DOCNUM AND
                                 SERIE = {0}SERIE AND
                                 KIND = {0}KIND AND 
                                 TPAMB = {0}TPAMB";

            queryParameters = string.Format(queryParameters, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("DOCTYPE", (short)docType.GetHashCode());
            parameters.Add("CNPJBASE", AlphaCNPJ.CnpjBase.HasValue ? (object)AlphaCNPJ.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM", AlphaCNPJ.CnpjOrdem.HasValue ? (object)AlphaCNPJ.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDV", AlphaCNPJ.CnpjDv.HasValue ? (object)Convert.ToInt32(AlphaCNPJ.CnpjDv.Value) : DBNull.Value);
            parameters.Add("DOCNUM", docNumber);
            parameters.Add("SERIE", serie);
            parameters.Add("KIND", (short)kind.GetHashCode());
            parameters.Add("TPAMB", tpAmb.GetHashCode());

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, queryParameters, parameters);

            return dataSet.Tables[0].Rows.Count > 0 ? CreateStatisticsItem(dataSet.Tables[0].Rows[0]) : null;
        }
        #endregion
    }
}
