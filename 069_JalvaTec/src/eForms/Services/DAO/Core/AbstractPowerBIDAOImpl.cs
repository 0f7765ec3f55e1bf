/*
 * Writes NF-e and CT-e emission and reception records into four PowerBI tables and later fills in
 * the processed document on reception rows. Each Insert method adds one row with job, key, XML
 * payloads, dates, event and document type and client identifiers, and returns nothing. The
 * GetEventsWithout methods return the IDs of reception rows for a key that have document type 1
 * and no processed document. The UpdateProc methods take such an ID list and set that column on
 * all of those rows in one statement. All statements run on the connection and transaction
 * inherited from AbstractDAOImpl.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.PowerBI.CTe;
using JalvaTec.eForms.VO.PowerBI.NFe;
using JalvaTec.Services.DAO;
using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public class AbstractPowerBIDAOImpl : AbstractDAOImpl, IPowerBIDAO
    {
        /// <summary>
        /// Inserts one emission row. DocumentType is stored as its integer value, EMISSIONDATE is
        /// bound with an explicit DateTime type, and no generated key is read back.
        /// </summary>
        public void InsertNFeEmissionPowerBI(NFeEmissionPowerBIVO nfe)
        {
            string sql = @"INSERT INTO TBNFEEMISSIONPOWERBI (JOBID, DOCUMENTKEY, DOCUMENTLEGACY, RETXML, EMISSIONDATE, EVENTTYPE, DOCUMENTTYPE, CLIENTID, CLIENTSECRET) 
                            VALUES ({0}JOBID, {0}DOCUMENTKEY, {0}DOCUMENTLEGACY, {0}RETXML, {0}EMISSIONDATE, {0}EVENTTYPE, {0}DOCUMENTTYPE, {0}CLIENTID, {0}CLIENTSECRET)";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("JOBID", nfe.JobId);
            parameters.Add("DOCUMENTKEY", nfe.DocumentKey);
            parameters.Add("DOCUMENTLEGACY", nfe.DocumentLegacy);
            parameters.Add("RETXML", nfe.RetXml);
            parameters.Add(dbProvider.CreateParameter("EMISSIONDATE", nfe.EmissionDate, ParameterDirection.Input, DbType.DateTime));
            parameters.Add("EVENTTYPE", nfe.EventType);
            parameters.Add("DOCUMENTTYPE", (int)nfe.DocumentType);
            parameters.Add("CLIENTID", nfe.ClientId);
            parameters.Add("CLIENTSECRET", nfe.ClientSecret);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Inserts one reception row with PROCNFE and PROCEVENTONFE bound as given. A row can
        /// therefore be stored with PROCNFE empty and filled later through
        /// UpdateProcNFeReceptionPowerBI. Origin and DocumentType are stored as integers.
        /// </summary>
        public void InsertNFeReceptionPowerBI(NFeReceptionPowerBIVO nfe)
        {
            string sql = @"INSERT INTO TBNFERECEPTIONPOWERBI (JOBID, DOCUMENTKEY, PROCNFE, PROCEVENTONFE, EMISSIONDATE, ENTRYDATE, ORIGIN, EVENTTYPE, DOCUMENTTYPE, CLIENTID, CLIENTSECRET) 
                            VALUES ({0}JOBID, {0}DOCUMENTKEY, {0}PROCNFE, {0}PROCEVENTONFE, {0}EMISSIONDATE, {0}ENTRYDATE, {0}ORIGIN, {0}EVENTTYPE,  {0}DOCUMENTTYPE, {0}CLIENTID, {0}CLIENTSECRET)";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("JOBID", nfe.JobId);
            parameters.Add("DOCUMENTKEY", nfe.DocumentKey);
            parameters.Add("PROCNFE", nfe.ProcNFe);
            parameters.Add("PROCEVENTONFE", nfe.ProcEventoNFe);
            parameters.Add(dbProvider.CreateParameter("EMISSIONDATE", nfe.EmissionDate, ParameterDirection.Input, DbType.DateTime));
            parameters.Add(dbProvider.CreateParameter("ENTRYDATE", nfe.EntryDate, ParameterDirection.Input, DbType.DateTime));
            parameters.Add("ORIGIN", (int)nfe.Origin);
            parameters.Add("EVENTTYPE", nfe.EventType);
            parameters.Add("DOCUMENTTYPE", (int)nfe.DocumentType);
            parameters.Add("CLIENTID", nfe.ClientId);
            parameters.Add("CLIENTSECRET", nfe.ClientSecret);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Returns the IDs of reception rows for the key whose DOCUMENTTYPE is 1 and whose PROCNFE
        /// is NULL, or an empty list when none qualify. The result has the shape
        /// UpdateProcNFeReceptionPowerBI takes.
        /// </summary>
        public List<long> GetEventsWithoutProcNFe(string docKey)
        {
            List<long> eventIds = new List<long>();
            String sql = "SELECT ID FROM TBNFERECEPTIONPOWERBI WHERE DOCUMENTKEY = {0}DOCUMENTKEY AND DOCUMENTTYPE = 1 AND PROCNFE IS NULL";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            // The key is bound as an ANSI string parameter of size 44, unlike the inserts, which
            // bind it through the plain Add.
            parameters.Add("DOCUMENTKEY", docKey, ParameterDirection.Input, 44, DbType.AnsiString);
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                eventIds.Add(Convert.ToInt64(row["ID"]));
            }
            return eventIds;
        }

        /// <summary>
        /// Sets the same PROCNFE text on every row whose ID is in the list, in a single UPDATE.
        /// </summary>
        public void UpdateProcNFeReceptionPowerBI(List<long> ids, string procNFe)
        {
            // The IDs are written into the SQL text rather than bound: ids 5 and 9 give "WHERE ID
            // IN (5,9)", and an empty list gives "IN ()" with no values. Longs format as digits
            // and minus signs only, so the joined text holds no braces and the String.Format below
            // leaves it unchanged.
            string values = string.Join(",", ids);
            string sql = "UPDATE TBNFERECEPTIONPOWERBI SET PROCNFE = {0}PROCNFE WHERE ID IN (" + values + ")";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("PROCNFE", procNFe);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// CT-e counterpart of InsertNFeEmissionPowerBI, writing the same columns to
        /// TBCTEEMISSIONPOWERBI with the same enum-to-integer and DateTime binding.
        /// </summary>
        public void InsertCTeEmissionPowerBI(CTeEmissionPowerBIVO cte)
        {
            string sql = @"INSERT INTO TBCTEEMISSIONPOWERBI (JOBID, DOCUMENTKEY, DOCUMENTLEGACY, RETXML, EMISSIONDATE, EVENTTYPE, DOCUMENTTYPE, CLIENTID, CLIENTSECRET) 
                            VALUES ({0}JOBID, {0}DOCUMENTKEY, {0}DOCUMENTLEGACY, {0}RETXML, {0}EMISSIONDATE, {0}EVENTTYPE, {0}DOCUMENTTYPE, {0}CLIENTID, {0}CLIENTSECRET)";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("JOBID", cte.JobId);
            parameters.Add("DOCUMENTKEY", cte.DocumentKey);
            parameters.Add("DOCUMENTLEGACY", cte.DocumentLegacy);
            parameters.Add("RETXML", cte.RetXml);
            parameters.Add(dbProvider.CreateParameter("EMISSIONDATE", cte.EmissionDate, ParameterDirection.Input, DbType.DateTime));
            parameters.Add("EVENTTYPE", cte.EventType);
            parameters.Add("DOCUMENTTYPE", (int)cte.DocumentType);
            parameters.Add("CLIENTID", cte.ClientId);
            parameters.Add("CLIENTSECRET", cte.ClientSecret);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// CT-e counterpart of InsertNFeReceptionPowerBI. PROCCTE may be stored empty and set later
        /// by UpdateProcCTeReceptionPowerBI, and Origin and DocumentType are stored as integers.
        /// </summary>
        public void InsertCTeReceptionPowerBI(CTeReceptionPowerBIVO cte)
        {
            string sql = @"INSERT INTO TBCTERECEPTIONPOWERBI (JOBID, DOCUMENTKEY, PROCCTE, PROCEVENTOCTE, EMISSIONDATE, ENTRYDATE, ORIGIN, EVENTTYPE, DOCUMENTTYPE, CLIENTID, CLIENTSECRET) 
                            VALUES ({0}JOBID, {0}DOCUMENTKEY, {0}PROCCTE, {0}PROCEVENTOCTE, {0}EMISSIONDATE, {0}ENTRYDATE, {0}ORIGIN, {0}EVENTTYPE,  {0}DOCUMENTTYPE, {0}CLIENTID, {0}CLIENTSECRET)";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("JOBID", cte.JobId);
            parameters.Add("DOCUMENTKEY", cte.DocumentKey);
            parameters.Add("PROCCTE", cte.ProcCTe);
            parameters.Add("PROCEVENTOCTE", cte.ProcEventoCTe);
            parameters.Add(dbProvider.CreateParameter("EMISSIONDATE", cte.EmissionDate, ParameterDirection.Input, DbType.DateTime));
            parameters.Add(dbProvider.CreateParameter("ENTRYDATE", cte.EntryDate, ParameterDirection.Input, DbType.DateTime));
            parameters.Add("ORIGIN", (int)cte.Origin);
            parameters.Add("EVENTTYPE", cte.EventType);
            parameters.Add("DOCUMENTTYPE", (int)cte.DocumentType);
            parameters.Add("CLIENTID", cte.ClientId);
            parameters.Add("CLIENTSECRET", cte.ClientSecret);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Uses the same inline ID list as UpdateProcNFeReceptionPowerBI, here for
        /// TBCTERECEPTIONPOWERBI and its PROCCTE column. An empty list again leaves "IN ()" with no
        /// values.
        /// </summary>
        public void UpdateProcCTeReceptionPowerBI(List<long> ids, string procCTe)
        {
            string values = string.Join(",", ids);
            string sql = "UPDATE TBCTERECEPTIONPOWERBI SET PROCCTE = {0}PROCCTE WHERE ID IN (" + values + ")";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("PROCCTE", procCTe);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Applies the same filter as GetEventsWithoutProcNFe to TBCTERECEPTIONPOWERBI: document
        /// type 1 and PROCCTE NULL for the key, with the key bound as a size-44 ANSI string. It
        /// returns an empty list when no row qualifies.
        /// </summary>
        public List<long> GetEventsWithoutProcCTe(string docKey)
        {
            List<long> eventIds = new List<long>();
            String sql = "SELECT ID FROM TBCTERECEPTIONPOWERBI WHERE DOCUMENTKEY = {0}DOCUMENTKEY AND DOCUMENTTYPE = 1 AND PROCCTE IS NULL";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("DOCUMENTKEY", docKey, ParameterDirection.Input, 44, DbType.AnsiString);
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                eventIds.Add(Convert.ToInt64(row["ID"]));
            }
            return eventIds;
        }


    }
}
