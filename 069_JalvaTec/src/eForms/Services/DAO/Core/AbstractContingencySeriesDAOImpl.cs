/*
 * Stores and reads contingency series in the TBCONTINGENCYSERIES table, and hands out document
 * numbers from them. Every method runs its SQL through DataBaseHelper on the inherited
 * dbConnection and dbTransaction. Each statement's {0} placeholder is filled with the provider's
 * parameter prefix. The company identifier is split by HelperXml.GetParamsCNPJAlfa into base,
 * order and check-digit parts: writes store these together with the string form, and lookups match
 * on the split parts only. Rows read back are turned into ContingencySerieVO objects by the shared
 * FillContingencySerie mapper.
 */
using System;
using System.Collections.Generic;
using System.Data;

using JalvaTec.eForms.Services.Business.ContingencySeries;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.DAO.Core
{
    /// <summary>
    /// Data-access class for contingency series, built on AbstractDAOImpl, which supplies
    /// dbConnection, dbTransaction and dbProvider, and implementing IContingencySeriesDAO.
    /// </summary>
    public class AbstractContingencySeriesDAOImpl : JalvaTec.Services.DAO.AbstractDAOImpl, IContingencySeriesDAO
    {
        #region Methods

        /// <summary>
        /// Inserts one row from the value object; the ID column is not written, so its value comes
        /// from the database side.
        /// </summary>
        public void AddContingencySerie(ContingencySerieVO serie)
        {
            // Splits the series' identifier into the base, order and check-digit parts that are
            // stored in their own columns and used by every lookup below.
            CNPJCPFAlfanumerico cnpjAlfa = HelperXml.GetParamsCNPJAlfa(serie.Cnpj);

            string sqlCommand = @"INSERT INTO TBCONTINGENCYSERIES (KIND, ORIGINALSERIE, CONTINGENCYSERIE, EMISSIONTYPE, CURRENTNUMBER, ACTIVE, CNPJSTR, CNPJBASE, CNPJORDEM, CNPJDV)
                           VALUES ({0}KIND, {0}ORIGINALSERIE, {0}CONTINGENCYSERIE, {0}EMISSIONTYPE, {0}CURRENTNUMBER, {0}ACTIVE, {0}CNPJSTR, {0}CNPJBASE, {0}CNPJORDEM, {0}CNPJDV)";
            // Replaces each {0} with the provider's parameter prefix, so the same statement text
            // fits whichever provider is configured.
            sqlCommand = string.Format(sqlCommand, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // Enums are stored as their GetHashCode result, which for an int-backed enum is its
            // numeric value, matching the cast back to the enum in FillContingencySerie.
            dbParameters.Add("KIND", serie.Kind.GetHashCode());
            dbParameters.Add("ORIGINALSERIE", serie.OriginalSerie);
            dbParameters.Add("CONTINGENCYSERIE", serie.ContingencySerie);
            dbParameters.Add("EMISSIONTYPE", serie.EmissionType.GetHashCode());
            dbParameters.Add("CURRENTNUMBER", serie.CurrentNumber);
            // The flag is stored as 1 or 0; FillContingencySerie turns it back into a bool, and
            // the lookups filter on ACTIVE = 1.
            dbParameters.Add("ACTIVE", serie.Active ? 1 : 0);
            // A blank or whitespace-only identifier string, and any missing identifier part below,
            // is written as a database null.
            dbParameters.Add("CNPJSTR", (!String.IsNullOrWhiteSpace(cnpjAlfa?.CnpjStr)) ? cnpjAlfa.CnpjStr : (Object)DBNull.Value);
            dbParameters.Add("CNPJBASE", cnpjAlfa.CnpjBase.HasValue ? cnpjAlfa.CnpjBase.Value : (Object)DBNull.Value);
            dbParameters.Add("CNPJORDEM", cnpjAlfa.CnpjOrdem.HasValue ? cnpjAlfa.CnpjOrdem.Value : (Object)DBNull.Value);
            dbParameters.Add("CNPJDV", cnpjAlfa.CnpjDv.HasValue ? Convert.ToInt32(cnpjAlfa.CnpjDv.Value) : (Object)DBNull.Value);

            // Runs on the inherited connection and transaction, so the insert is committed or
            // rolled back together with whatever else that transaction holds.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand, dbParameters, false);
        }

        /// <summary>
        /// Overwrites every stored column of the row whose ID equals serie.Id, using the same value
        /// encoding as AddContingencySerie; if no row has that ID, nothing changes.
        /// </summary>
        public void UpdateContingencySerie(ContingencySerieVO serie)
        {

            CNPJCPFAlfanumerico cnpjAlfa = HelperXml.GetParamsCNPJAlfa(serie.Cnpj);

            var sqlCommand = @"UPDATE TBCONTINGENCYSERIES SET
                                KIND = {0}KIND,
                                ORIGINALSERIE = {0}ORIGINALSERIE,
                                CONTINGENCYSERIE = {0}CONTINGENCYSERIE,
                                EMISSIONTYPE = {0}EMISSIONTYPE,
                                CURRENTNUMBER = {0}CURRENTNUMBER,
                                ACTIVE = {0}ACTIVE,
                                CNPJSTR = {0}CNPJSTR,
                                CNPJBASE = {0}CNPJBASE,
                                CNPJORDEM = {0}CNPJORDEM,
                                CNPJDV = {0}CNPJDV
                           WHERE ID = {0}ID";
            sqlCommand = string.Format(sqlCommand, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParameters.Add("KIND", serie.Kind.GetHashCode());
            dbParameters.Add("ORIGINALSERIE", serie.OriginalSerie);
            dbParameters.Add("CONTINGENCYSERIE", serie.ContingencySerie);
            dbParameters.Add("EMISSIONTYPE", serie.EmissionType.GetHashCode());
            dbParameters.Add("CURRENTNUMBER", serie.CurrentNumber);
            dbParameters.Add("ACTIVE", serie.Active ? 1 : 0);
            dbParameters.Add("CNPJSTR", (!String.IsNullOrWhiteSpace(cnpjAlfa?.CnpjStr)) ? cnpjAlfa.CnpjStr : (Object)DBNull.Value);
            dbParameters.Add("CNPJBASE", cnpjAlfa.CnpjBase.HasValue ? cnpjAlfa.CnpjBase.Value : (Object)DBNull.Value);
            dbParameters.Add("CNPJORDEM", cnpjAlfa.CnpjOrdem.HasValue ? cnpjAlfa.CnpjOrdem.Value : (Object)DBNull.Value);
            dbParameters.Add("CNPJDV", cnpjAlfa.CnpjDv.HasValue ? Convert.ToInt32(cnpjAlfa.CnpjDv.Value) : (Object)DBNull.Value);
            // ID is only used in the WHERE clause, so a series cannot change its own ID through
            // this method.
            dbParameters.Add("ID", serie.Id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand, dbParameters, false);
        }

        /// <summary>
        /// Deletes the row with the given ID; the numeric ID is written straight into the statement
        /// text, and an ID with no row removes nothing.
        /// </summary>
        public void RemoveContingencySerie(long id)
        {
            var sqlCommand = "DELETE FROM TBCONTINGENCYSERIES WHERE ID = " + id.ToString();

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand);
        }

        /// <summary>
        /// Loads the whole table with no filter or ordering and maps every row; an empty table
        /// gives an empty list, not null.
        /// </summary>
        public List<ContingencySerieVO> FindAllContingencySeries()
        {
            var sqlCommand = "SELECT * FROM TBCONTINGENCYSERIES";

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCommand);

            List<ContingencySerieVO> series = new List<ContingencySerieVO>();

            // The query yields a single result set, which is read from the first table of the
            // DataSet.
            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                ContingencySerieVO serie = new ContingencySerieVO();

                FillContingencySerie(dr, serie);

                series.Add(serie);
            }
            return series;
            
        }
        /// <summary>
        /// Copies one row's columns into the given value object; the row must hold ID, CNPJSTR,
        /// KIND, ORIGINALSERIE, CONTINGENCYSERIE, EMISSIONTYPE, CURRENTNUMBER and ACTIVE, as SELECT
        /// * here returns.
        /// </summary>
        private void FillContingencySerie(DataRow dr, ContingencySerieVO serie)
        {
            serie.Id = Convert.ToInt64(dr["ID"]);
            // The stored string is left-padded with zeros to 14 characters, so a stored
            // "1234567890123" comes back as "01234567890123"; longer values are kept as they are.
            serie.Cnpj = dr["CNPJSTR"].ToString().PadLeft(14, '0');
            // Numeric codes are cast straight to the enums, undoing the GetHashCode encoding used
            // on write.
            serie.Kind = (ContingencySeriesType)Convert.ToInt32(dr["KIND"]);
            serie.OriginalSerie = Convert.ToInt16(dr["ORIGINALSERIE"]);
            serie.ContingencySerie = Convert.ToInt16(dr["CONTINGENCYSERIE"]);
            serie.EmissionType = (ContingencySeriesEmissionType)Convert.ToInt32(dr["EMISSIONTYPE"]);
            serie.CurrentNumber = Convert.ToInt64(dr["CURRENTNUMBER"]);
            // Convert.ToBoolean turns the stored 1 into true and 0 into false.
            serie.Active = Convert.ToBoolean(dr["ACTIVE"]);
        }

        /// <summary>
        /// Returns the series with the given ID, or null when no row has it.
        /// </summary>
        public ContingencySerieVO FindContingencySerieById(long id)
        {
            var sqlCommand = "SELECT * FROM TBCONTINGENCYSERIES WHERE ID = " + id.ToString();

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCommand);

            if (dataSet.Tables[0].Rows.Count < 1)
                return null;

            ContingencySerieVO serie = new ContingencySerieVO();

            FillContingencySerie(dataSet.Tables[0].Rows[0], serie);

            return serie;

        }

        /// <summary>
        /// Returns the active series for this identifier, emission type, kind and original series,
        /// or null when none matches. When several rows match, only the first row returned is used,
        /// and the query sets no order.
        /// </summary>
        public ContingencySerieVO FindContingencySerie(string cnpj, ContingencySeriesEmissionType tpEmis, ContingencySeriesType kind, short originalSerie)
        {
            CNPJCPFAlfanumerico cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);

            // The IN (-1, ...) test lets a row whose ORIGINALSERIE is -1 match any requested
            // original series as well as the exact one. A missing identifier part is passed as
            // null, and in SQL an equality with null is never true, so such a lookup finds
            // nothing.
            var sqlCommand = @"SELECT * FROM TBCONTINGENCYSERIES WHERE CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND EMISSIONTYPE = {0}EMISSIONTYPE AND ORIGINALSERIE IN (-1, {0}ORIGINALSERIE) AND KIND = {0}KIND AND ACTIVE = 1";
            sqlCommand = string.Format(sqlCommand, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            dbParameters.Add("CNPJBASE", cnpjAlfa.CnpjBase.HasValue ? cnpjAlfa.CnpjBase.Value : (Object)DBNull.Value);
            dbParameters.Add("CNPJORDEM", cnpjAlfa.CnpjOrdem.HasValue ? cnpjAlfa.CnpjOrdem.Value : (Object)DBNull.Value);
            dbParameters.Add("CNPJDV", cnpjAlfa.CnpjDv.HasValue ? Convert.ToInt32(cnpjAlfa.CnpjDv.Value) : (Object)DBNull.Value);
            dbParameters.Add("EMISSIONTYPE", tpEmis.GetHashCode());
            dbParameters.Add("ORIGINALSERIE", originalSerie);
            dbParameters.Add("KIND", kind.GetHashCode());

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCommand, dbParameters);

            if (dataSet.Tables[0].Rows.Count < 1)
                return null;

            var serie = new ContingencySerieVO();

            FillContingencySerie(dataSet.Tables[0].Rows[0], serie);

            return serie;
        }

        /// <summary>
        /// Tells whether at least one row has this identifier, contingency series number, kind and
        /// active flag; unlike the finders, the flag is a parameter, so inactive rows can be
        /// checked as well.
        /// </summary>
        public Boolean ExistsContingencySerie(string cnpj, short contingencySerie, ContingencySeriesType kind, Boolean active)
        {
            CNPJCPFAlfanumerico cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);

            String sqlCommand = @"SELECT COUNT(*) FROM TBCONTINGENCYSERIES 
                            WHERE CNPJBASE = {0}CNPJBASE
                                AND CNPJORDEM = {0}CNPJORDEM
                                AND CNPJDV = {0}CNPJDV
                                AND CONTINGENCYSERIE = {0}CONTINGENCYSERIE
                                AND KIND = {0}KIND
                                AND ACTIVE = {0}ACTIVE";
            sqlCommand = string.Format(sqlCommand, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            dbParameters.Add("CNPJBASE", cnpjAlfa.CnpjBase.HasValue ? cnpjAlfa.CnpjBase.Value : (Object)DBNull.Value);
            dbParameters.Add("CNPJORDEM", cnpjAlfa.CnpjOrdem.HasValue ? cnpjAlfa.CnpjOrdem.Value : (Object)DBNull.Value);
            dbParameters.Add("CNPJDV", cnpjAlfa.CnpjDv.HasValue ? Convert.ToInt32(cnpjAlfa.CnpjDv.Value) : (Object)DBNull.Value);
            dbParameters.Add("CONTINGENCYSERIE", contingencySerie);
            dbParameters.Add("KIND", kind.GetHashCode());
            dbParameters.Add("ACTIVE", (active ? 1 : 0));

            // COUNT(*) always returns one value; it is converted to an int and any count above
            // zero means the series exists.
            var result = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlCommand, dbParameters));

            return result > 0;
        }

        /// <summary>
        /// Tells whether a row exists for this identifier, kind and active flag whose original
        /// series is the given one or -1 and whose emission type is any of the listed ones.
        /// </summary>
        public Boolean ExistsContingencySerie(string cnpj, ContingencySeriesType kind, Int16 originalSerie, Boolean active, List<ContingencySeriesEmissionType> emissionTypes)
        {
            CNPJCPFAlfanumerico cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);

            var emissionTypesWhere = string.Empty;

            // Builds a comma-separated list of the emission types' numeric codes, e.g. two types
            // with codes 1 and 3 give "1,3," before the trim below.
            foreach (var item in emissionTypes)
                emissionTypesWhere += item.GetHashCode().ToString() + ",";

            // Drops the trailing comma. The list must hold at least one type: with none the string
            // is empty, Remove gets index -1 and throws.
            emissionTypesWhere = emissionTypesWhere.Remove(emissionTypesWhere.Length - 1);

            String sqlCommand = @"SELECT COUNT(*) FROM TBCONTINGENCYSERIES
                            WHERE 
                                CNPJBASE = {0}CNPJBASE
                                AND CNPJORDEM = {0}CNPJORDEM
                                AND CNPJDV = {0}CNPJDV
                                AND ORIGINALSERIE IN (-1, {0}ORIGINALSERIE)
                                AND KIND = {0}KIND
                                AND ACTIVE = {0}ACTIVE
                                AND EMISSIONTYPE IN ({1})";

            // {1} receives the code list as literal SQL text, because an IN list of varying length
            // cannot be passed as a single parameter here.
            sqlCommand = string.Format(sqlCommand, dbProvider.DBParameterPrefix(), emissionTypesWhere);

            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            dbParameters.Add("CNPJBASE", cnpjAlfa.CnpjBase.HasValue ? cnpjAlfa.CnpjBase.Value : (Object)DBNull.Value);
            dbParameters.Add("CNPJORDEM", cnpjAlfa.CnpjOrdem.HasValue ? cnpjAlfa.CnpjOrdem.Value : (Object)DBNull.Value);
            dbParameters.Add("CNPJDV", cnpjAlfa.CnpjDv.HasValue ? Convert.ToInt32(cnpjAlfa.CnpjDv.Value) : (Object)DBNull.Value);
            dbParameters.Add("ORIGINALSERIE", originalSerie);
            dbParameters.Add("KIND", kind.GetHashCode());
            dbParameters.Add("ACTIVE", (active ? 1 : 0));

            var result = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlCommand, dbParameters));

            return result > 0;
        }

        /// <summary>
        /// Checks for an active series of the given kind for this identifier whose emission type is
        /// All, EPECNFe or SVC. It matches either a series that applies to every original series
        /// (-1) or one for the given original series whose contingency series is itself in use as
        /// the original series of another active row.
        /// </summary>
        public Boolean ExistsContingencySerieForTwoAutomations(string cnpj, short originalSerie, Int32 jobContingType, ContingencySeriesType contingencyType)
        {
            CNPJCPFAlfanumerico cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);

            // Outer filter: the numeric codes of All, EPECNFe and SVC, joined with commas and
            // inserted into the IN list.
            var emissionTypesWhere = ContingencySeriesEmissionType.All.GetHashCode().ToString() + "," + ContingencySeriesEmissionType.EPECNFe.GetHashCode().ToString() + "," + ContingencySeriesEmissionType.SVC.GetHashCode().ToString();

            // Inner filter: the code of All plus the caller's jobContingType, already an integer,
            // so the linked row must have one of these two emission types.
            var emissionTypesWhere2 = ContingencySeriesEmissionType.All.GetHashCode().ToString() + "," + jobContingType.ToString();

            // The subquery lists the original series of the active rows of the same identifier and
            // kind with the inner emission types; the outer row qualifies if its contingency
            // series is in that list. If original series 1 maps to contingency 900, a match needs
            // another active row whose original series is 900.
            String sqlCommand = @"SELECT COUNT(*) FROM TBCONTINGENCYSERIES
                            WHERE CNPJBASE = {0}CNPJBASE
                                AND CNPJORDEM = {0}CNPJORDEM
                                AND CNPJDV = {0}CNPJDV
                                AND KIND = {0}KIND
                                AND ACTIVE = 1
                                AND EMISSIONTYPE IN ({1})
                                AND (
                                    ORIGINALSERIE = -1
                                    OR (
                                        ORIGINALSERIE = {0}ORIGINALSERIE
                                        AND CONTINGENCYSERIE IN (
                                            SELECT 
                                                ORIGINALSERIE 
                                            FROM 
                                                TBCONTINGENCYSERIES
                                            WHERE 
                                                CNPJBASE = {0}CNPJBASE
                                                AND CNPJORDEM = {0}CNPJORDEM
                                                AND CNPJDV = {0}CNPJDV
                                                AND KIND = {0}KIND
                                                AND ACTIVE = 1
                                                AND EMISSIONTYPE IN ({2})
                                        )
                                    )
                                )";

            sqlCommand = string.Format(sqlCommand, dbProvider.DBParameterPrefix(), emissionTypesWhere, emissionTypesWhere2);

            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            dbParameters.Add("CNPJBASE", cnpjAlfa.CnpjBase.HasValue ? cnpjAlfa.CnpjBase.Value : (Object)DBNull.Value);
            dbParameters.Add("CNPJORDEM", cnpjAlfa.CnpjOrdem.HasValue ? cnpjAlfa.CnpjOrdem.Value : (Object)DBNull.Value);
            dbParameters.Add("CNPJDV", cnpjAlfa.CnpjDv.HasValue ? Convert.ToInt32(cnpjAlfa.CnpjDv.Value) : (Object)DBNull.Value);
            dbParameters.Add("KIND", contingencyType.GetHashCode());
            dbParameters.Add("ORIGINALSERIE", originalSerie);

            var result = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlCommand, dbParameters));

            return result > 0;        
        }

        /// <summary>
        /// Takes the next number from a series and records it on the automation row. The number
        /// returned is the value read before the increment: a stored CURRENTNUMBER of 57 returns
        /// 57, leaves 58 in the series and writes 57 as DOCUMENTNUMBER. The three statements must
        /// run in this order on the same transaction.
        /// </summary>
        public virtual Int64 GetCurrentNumber(ContingencySerieVO serie, Int64 automateID)
        {
            // FOR UPDATE locks the series row until the transaction ends, so a concurrent caller
            // waits here instead of reading the same number before the increment below is written.
            String sqlCommand = "select currentnumber from tbcontingencyseries where id = {0}ID for update";
            sqlCommand = String.Format(sqlCommand, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParameters = new DataBaseParameters(dbProvider);
            dbParameters.Add("ID", serie.Id);

            Int64 result = Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sqlCommand, dbParameters));

            // Stores the next free number; the lock from the read is still held, so no other
            // caller can slip in between the read and this write.
            sqlCommand = "update tbcontingencyseries set currentnumber = {0}CURR where id = {0}ID";
            sqlCommand = String.Format(sqlCommand, dbProvider.DBParameterPrefix());

            dbParameters.Clear();
            dbParameters.Add("CURR", result + 1);
            dbParameters.Add("ID", serie.Id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand, dbParameters, false);

            // Records on the automation row with the given ID both the number taken and the
            // contingency series it came from.
            sqlCommand = "update tbautomate set DOCUMENTNUMBER = {0}DOCUMENTNUMBER, SERIE = {0}SERIE WHERE ID = {0}ID";
            sqlCommand = String.Format(sqlCommand, dbProvider.DBParameterPrefix());

            dbParameters.Clear();
            dbParameters.Add("DOCUMENTNUMBER", result);
            dbParameters.Add("SERIE", serie.ContingencySerie);
            dbParameters.Add("ID", automateID);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand, dbParameters, false);

            // The returned number is the one just written to tbautomate; it lasts only if the
            // surrounding transaction is committed.
            return result;
        }

        #endregion
    }
}
