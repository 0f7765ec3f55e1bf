/*
 * Reads batches of NFe and CTe emission and reception records from Informix tables and turns each
 * row into a domain object, for both the Power BI tables and the CFF tables. Every method follows
 * the same path: it formats a SELECT FIRST n query with the requested count, runs it through
 * DataBaseHelper.ExecuteDataSet on the inherited dbConnection and dbTransaction, and passes each
 * row of the first result table to the matching Fill method. The methods keep no state of their
 * own beyond that connection and transaction, and none depends on another being called first.
 */
using JalvaTec.eForms.PowerBIReport.Core.DAL;
using JalvaTec.eForms.PowerBIReport.DAO.Core;
using JalvaTec.eForms.PowerBIReport.Domain;
using JalvaTec.eForms.PowerBIReport.Domain.CTe;
using JalvaTec.eForms.PowerBIReport.Domain.NFe;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.PowerBIReport.DAO.Informix
{
    /// <summary>
    /// Supplies the Informix SQL for AbstractPowerBIDAOImpl, while the row-to-object mapping comes
    /// from the Fill methods it calls.
    /// </summary>
    class IfxPowerBIDAOImpl : AbstractPowerBIDAOImpl
    {
        /// <summary>
        /// Returns up to quantity NFe emission records; with quantity 50 the query becomes SELECT
        /// FIRST 50 and at most 50 objects come back, in the order the rows arrive.
        /// </summary>
        public override List<NFeEmissionPowerBI> GetAllNFeEmissionPowerBI(int quantity)
        {
            List<NFeEmissionPowerBI> CDFLista = new List<NFeEmissionPowerBI>();
            // FIRST {0} is Informix row-limiting syntax; with no WHERE or ORDER BY, which rows
            // fill the batch is left to the server.
            string sql = string.Format(@"SELECT FIRST {0}
                                ID,
                                JOBID,
                                DOCUMENTKEY,
                                DOCUMENTLEGACY,
                                RETXML,
                                EMISSIONDATE,
                                EVENTTYPE,
                                DOCUMENTTYPE,
                                CLIENTID,
                                CLIENTSECRET
                            FROM
                                TBNFEEMISSIONPOWERBI", quantity);
            DataSet dsNFeEmissao = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            // Only the first table of the DataSet is read; when no rows come back the loop adds
            // nothing and an empty list is returned.
            foreach (DataRow row in dsNFeEmissao.Tables[0].Rows)
            {
                CDFLista.Add(FillNFeEmission(row));
            }
            return CDFLista;
        }

        /// <summary>
        /// Works like the emission read, but reception rows whose PROCNFE is null are filtered out
        /// in SQL, so FillNFeReception only receives rows that carry that column.
        /// </summary>
        public override List<NFeReceptionPowerBI> GetAllNFeReceptionPowerBI(int quantity)
        {
            List<NFeReceptionPowerBI> CDFLista = new List<NFeReceptionPowerBI>();
            // The FIRST limit applies after the PROCNFE IS NOT NULL filter, so rows with a null
            // PROCNFE never count toward quantity.
            string sql = string.Format(@"SELECT FIRST {0}
                                ID,
                                JOBID,
                                DOCUMENTKEY,
                                PROCNFE,
                                PROCEVENTONFE,
                                EMISSIONDATE,
                                ENTRYDATE,
                                ORIGIN,
                                EVENTTYPE,
                                DOCUMENTTYPE,
                                CLIENTID,
                                CLIENTSECRET
                             FROM
                                TBNFERECEPTIONPOWERBI
                             WHERE
                                PROCNFE IS NOT NULL", quantity);

            DataSet dsNFeRecepcao = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            foreach (DataRow row in dsNFeRecepcao.Tables[0].Rows)
            {
                CDFLista.Add(FillNFeReception(row));
            }
            return CDFLista;
        }

        /// <summary>
        /// CTe counterpart of the NFe emission read, with the same column list but taken from
        /// TBCTEEMISSIONPOWERBI and mapped by FillCTeEmission.
        /// </summary>
        public override List<CTeEmissionPowerBI> GetAllCTeEmissionPowerBI(int quantity)
        {
            List<CTeEmissionPowerBI> CDFLista = new List<CTeEmissionPowerBI>();
            string sql = string.Format(@"SELECT FIRST {0}
                                ID,
                                JOBID,
                                DOCUMENTKEY,
                                DOCUMENTLEGACY,
                                RETXML,
                                EMISSIONDATE,
                                EVENTTYPE,
                                DOCUMENTTYPE,
                                CLIENTID,
                                CLIENTSECRET
                            FROM
                                TBCTEEMISSIONPOWERBI", quantity);
            DataSet dsNFeEmissao = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            foreach (DataRow row in dsNFeEmissao.Tables[0].Rows)
            {
                CDFLista.Add(FillCTeEmission(row));
            }
            return CDFLista;
        }

        /// <summary>
        /// CTe reception read; rows without PROCCTE are excluded before the FIRST limit is applied,
        /// in the same way PROCNFE is for NFe reception.
        /// </summary>
        public override List<CTeReceptionPowerBI> GetAllCTeReceptionPowerBI(int quantity)
        {
            List<CTeReceptionPowerBI> CDFLista = new List<CTeReceptionPowerBI>();
            string sql = string.Format(@"SELECT FIRST {0}
                                ID,
                                JOBID,
                                DOCUMENTKEY,
                                PROCCTE,
                                PROCEVENTOCTE,
                                EMISSIONDATE,
                                ENTRYDATE,
                                ORIGIN,
                                EVENTTYPE,
                                DOCUMENTTYPE,
                                CLIENTID,
                                CLIENTSECRET
                         FROM 
                            TBCTERECEPTIONPOWERBI
                         WHERE 
                            PROCCTE IS NOT NULL", quantity);


            DataSet dsNFeRecepcao = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            foreach (DataRow row in dsNFeRecepcao.Tables[0].Rows)
            {
                CDFLista.Add(FillCTeReception(row));
            }
            return CDFLista;
        }

        /// <summary>
        /// Reads NFe emission CFF records from a table whose columns are DOCKEY, DOCXML, DOCTYPE
        /// and INSERTDATE rather than the Power BI names, so FillNFeEmissionCFF receives rows with
        /// exactly these columns.
        /// </summary>
        public override List<NFeEmissionCFF> GetAllNFeEmissionCFF(int quantity)
        {
            List<NFeEmissionCFF> CDFLista = new List<NFeEmissionCFF>();
            string sql = string.Format(@"SELECT FIRST {0}
                                ID,
                                JOBID,
                                DOCKEY,
                                DOCXML,
                                RETXML,
                                DOCTYPE,
                                CLIENTID,
                                CLIENTSECRET,
                                INSERTDATE
                            FROM
                                TBNDDSPACENFEEMISSION", quantity);
            DataSet dsNFeEmissao = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            foreach (DataRow row in dsNFeEmissao.Tables[0].Rows)
            {
                CDFLista.Add(FillNFeEmissionCFF(row));
            }
            return CDFLista;
        }

        /// <summary>
        /// NFe reception CFF read; unlike the Power BI reception query it has no null filter, so
        /// rows with an empty DOCXML or EVENTXML reach FillNFeReceptionCFF unchanged.
        /// </summary>
        public override List<NFeReceptionCFF> GetAllNFeReceptionCFF(int quantity)
        {
            List<NFeReceptionCFF> CDFLista = new List<NFeReceptionCFF>();
            // Selects EVENTXML where the emission CFF query selects RETXML; any column dropped
            // from this list is no longer present in the row handed to FillNFeReceptionCFF.
            string sql = string.Format(@"SELECT FIRST {0}
                                ID,
                                JOBID,
                                DOCKEY,
                                DOCXML,
                                EVENTXML,
                                DOCTYPE,
                                CLIENTID,
                                CLIENTSECRET,
                                INSERTDATE
                            FROM
                                TBNDDSPACENFERECEPTION", quantity);

            DataSet dsNFeRecepcao = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            foreach (DataRow row in dsNFeRecepcao.Tables[0].Rows)
            {
                // Rows are mapped one at a time in table order; an exception from the Fill method
                // propagates out of the loop, and no partial list is returned.
                CDFLista.Add(FillNFeReceptionCFF(row));
            }
            return CDFLista;
        }
    }
}
