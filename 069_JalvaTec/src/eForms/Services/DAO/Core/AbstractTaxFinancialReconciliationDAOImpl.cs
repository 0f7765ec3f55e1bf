/*
 * Records NF-e emission and reception documents for tax and financial reconciliation, one row per
 * call, in an emission table and a reception table. Both statements run on the connection and
 * transaction inherited from AbstractDAOImpl, and neither reads back a generated key.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.TaxFinancialReconciliation;
using JalvaTec.Services.DAO;
using System;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public class AbstractTaxFinancialReconciliationDAOImpl : AbstractDAOImpl, ITaxFinancialReconciliationDAO
    {
        /// <summary>
        /// Stores the document XML together with its return XML, job and client identifiers.
        /// DocumentType is stored as its integer value.
        /// </summary>
        public void InsertNFeEmissionCFF(NFeEmissionTaxFinancialReconciliationVO nfe)
        {
            string sql = @"INSERT INTO TBNDDSPACENFEEMISSION (JOBID, DOCKEY, DOCXML, RETXML, DOCTYPE, CLIENTID, CLIENTSECRET, INSERTDATE) 
                            VALUES ({0}JOBID, {0}DOCKEY, {0}DOCXML, {0}RETXML, {0}DOCTYPE, {0}CLIENTID, {0}CLIENTSECRET, {0}INSERTDATE)";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("JOBID", nfe.JobId);
            parameters.Add("DOCKEY", nfe.DocKey);
            parameters.Add("DOCXML", nfe.DocXml);
            parameters.Add("RETXML", nfe.RetXml);
            parameters.Add("DOCTYPE", (int)nfe.DocumentType);
            parameters.Add("CLIENTID", nfe.ClientId);
            parameters.Add("CLIENTSECRET", nfe.ClientSecret);
            // INSERTDATE is the local time of the call, added through the plain Add overload. The
            // date columns in the other files are instead bound with an explicit DbType.DateTime.
            parameters.Add("INSERTDATE", DateTime.Now);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Reception counterpart of InsertNFeEmissionCFF: the columns are the same except that the
        /// event XML takes the place of the return XML. INSERTDATE is again the local time of the
        /// call.
        /// </summary>
        public void InsertNFeReceptionCFF(NFeReceptionTaxFinancialReconciliationVO nfeReception)
        {
            string sql = @"INSERT INTO TBNDDSPACENFERECEPTION (JOBID, DOCKEY, DOCXML, EVENTXML, DOCTYPE, CLIENTID, CLIENTSECRET, INSERTDATE) 
                            VALUES ({0}JOBID, {0}DOCKEY, {0}DOCXML, {0}EVENTXML, {0}DOCTYPE, {0}CLIENTID, {0}CLIENTSECRET, {0}INSERTDATE)";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("JOBID", nfeReception.JobId);
            parameters.Add("DOCKEY", nfeReception.DocKey);
            parameters.Add("DOCXML", nfeReception.DocXml);
            parameters.Add("EVENTXML", nfeReception.EventXml);
            parameters.Add("DOCTYPE", (int)nfeReception.DocumentType);
            parameters.Add("CLIENTID", nfeReception.ClientId);
            parameters.Add("CLIENTSECRET", nfeReception.ClientSecret);
            parameters.Add("INSERTDATE", DateTime.Now);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }
    }
}
