/*
 * Inserts destination-consultation records into SQL Server, in an automatic variant and a manual
 * variant, and writes each new identity back onto the passed item. Both methods fill in the
 * provider's parameter prefix, split the destination CNPJ string into base, order and check-digit
 * parts through HelperXml.GetParamsCNPJAlfa, and run the insert plus SCOPE_IDENTITY as one scalar
 * command on the inherited connection and transaction. The manual variant writes to a separate
 * table and carries no connection id.
 */
using log4net;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.EntryDestConsult;
using JalvaTec.Services.Util;
using System;
using System.Data;
using System.Data.SqlClient;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
    public class SQLEntryDestConsultDAOImpl : AbstractEntryDestConsultDAOImpl
    {
        /// <summary>
        /// Stores the item's job and connection ids, NSU, last consultation time, web service kind
        /// and destination CNPJ, then sets consultItem.Id from the returned identity.
        /// </summary>
        public override void InsertDestConsultItem(AbstractEntryConsultVO consultItem)
        {
            // {0} is replaced with the provider's parameter prefix below. The final SELECT returns
            // the new identity as bigint, so ExecuteScalar receives it as the single result.
            string sql = @"INSERT INTO TBDESTCONSULTATION (JOBID, CONNECTIONID, NSU, LASTCONSULTATION, WSKIND, CNPJDESTSTR, CNPJDESTBASE, CNPJDESTORDEM, CNPJDESTDV) 
                           VALUES ({0}JOBID, {0}CONNECTIONID, {0}NSU, {0}LASTCONSULTATION, {0}WSKIND, {0}CNPJDESTSTR, {0}CNPJDESTBASE, {0}CNPJDESTORDEM, {0}CNPJDESTDV);
                           SELECT CONVERT(bigint,SCOPE_IDENTITY());";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            // The raw CNPJ text is kept in CNPJDESTSTR, while its parsed parts fill the three
            // numeric columns. Any part that comes back without a value is written as NULL.
            var cnpjSeparado = HelperXml.GetParamsCNPJAlfa(consultItem.CnpjDest);

            // WSKIND holds the GetHashCode result of WSKind, and the check digit is converted to
            // int before it is bound.
            DataBaseParameters pars = new DataBaseParameters(DatabaseContext.Instance.Provider)
            {
                { "JOBID", consultItem.JobId },
                { "CONNECTIONID", consultItem.ConnectionId },
                { "NSU", consultItem.Nsu },
                { "LASTCONSULTATION", consultItem.LastConsultation },
                { "WSKIND", consultItem.WSKind.GetHashCode() },
                { "CNPJDESTSTR", consultItem.CnpjDest },
                { "CNPJDESTBASE", cnpjSeparado.CnpjBase.HasValue ? (object)cnpjSeparado.CnpjBase.Value : DBNull.Value },
                { "CNPJDESTORDEM", cnpjSeparado.CnpjOrdem.HasValue ? (object)cnpjSeparado.CnpjOrdem.Value : DBNull.Value },
                { "CNPJDESTDV", cnpjSeparado.CnpjDv.HasValue ? (object)Convert.ToInt32(cnpjSeparado.CnpjDv.Value) : DBNull.Value }
            };

            // GetLong is inherited and turns the scalar into the id that is assigned to the item.
            // Nothing is returned to the caller.
            long id = GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, pars));
            consultItem.Id = id;
        }

        /// <summary>
        /// Works like InsertDestConsultItem, but targets TBDESTMANUALCONSULTATION and has no
        /// CONNECTIONID column or parameter.
        /// </summary>
        public override void InsertDestManualConsultItem(AbstractEntryConsultVO consultItem)
        {
            string sql = @"INSERT INTO TBDESTMANUALCONSULTATION (JOBID, NSU, LASTCONSULTATION, WSKIND, CNPJDESTSTR, CNPJDESTBASE, CNPJDESTORDEM, CNPJDESTDV) 
                           VALUES ({0}JOBID, {0}NSU, {0}LASTCONSULTATION, {0}WSKIND, {0}CNPJDESTSTR, {0}CNPJDESTBASE, {0}CNPJDESTORDEM, {0}CNPJDESTDV);
                           SELECT CONVERT(bigint,SCOPE_IDENTITY());";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            // The split is identical to the automatic variant, so both tables hold the CNPJ in the
            // same form.
            var cnpjSeparado = HelperXml.GetParamsCNPJAlfa(consultItem.CnpjDest);

            DataBaseParameters pars = new DataBaseParameters(DatabaseContext.Instance.Provider);
            pars.Add("JOBID", consultItem.JobId);
            pars.Add("NSU", consultItem.Nsu);
            pars.Add("LASTCONSULTATION", consultItem.LastConsultation);
            pars.Add("WSKIND", consultItem.WSKind.GetHashCode());
            pars.Add("CNPJDESTSTR", consultItem.CnpjDest);
            // A missing part becomes DBNull.Value so the column is stored as SQL NULL. The cast to
            // object gives both branches of the conditional the same type.
            pars.Add("CNPJDESTBASE", cnpjSeparado.CnpjBase.HasValue ? (object)cnpjSeparado.CnpjBase.Value : DBNull.Value);
            pars.Add("CNPJDESTORDEM", cnpjSeparado.CnpjOrdem.HasValue ? (object)cnpjSeparado.CnpjOrdem.Value : DBNull.Value);
            pars.Add("CNPJDESTDV", cnpjSeparado.CnpjDv.HasValue ? (object)Convert.ToInt32(cnpjSeparado.CnpjDv.Value) : DBNull.Value);

            // The identity is written straight onto the item, which is how callers learn the new
            // row's id.
            consultItem.Id = GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, pars));
        }
    }
}
