/*
 * Stores the NSU numbers listed as failures in TBDFENSUFAILURE, per CNPJ and document kind, and
 * reads back the ones due for another attempt. AddDFeFailure inserts one row per NSU.
 * GetDocumentToProcess selects rows for a configuration through an overridable query, and
 * UpdateDFeFailure writes back the consult count and status while stamping the attempt time.
 * HelperXml.GetParamsCNPJAlfa splits the CNPJ into base, order and check-digit parts, both for
 * storing and for filtering.
 */
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO.DFeService;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public abstract class AbstractDFeFailureDAOImpl : AbstractDAOImpl, IDFeFailureDAO
    {
        public void AddDFeFailure(DFeFailureVO dFeFailure)
        {
            string cnpjCompleto = dFeFailure.DFeConfig.Cnpj;

            // The CNPJ is split once, before the loop, and the parts are shared by every inserted
            // row.
            var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpjCompleto);

            string insertQuery = @"INSERT INTO TBDFENSUFAILURE (NSU, KIND, CONSULTCOUNT, STATUS, STARTDATE, LASTCONSULTATION,
                                                         CNPJSTR, CNPJBASE, CNPJORDEM, CNPJDV) 
                            VALUES ({0}NSU, {0}KIND, {0}CONSULTCOUNT, {0}STATUS, {0}STARTDATE, {0}LASTCONSULTATION,
                                    {0}CNPJSTR, {0}CNPJBASE, {0}CNPJORDEM, {0}CNPJDV)";
            insertQuery = string.Format(insertQuery, dbProvider.DBParameterPrefix());

            // One timestamp serves the whole batch, so STARTDATE and LASTCONSULTATION get the same
            // value in every row.
            var now = System.DateTime.Now;

            // Each NSU gets its own INSERT with a fresh parameter set, and an empty NsuFailure
            // inserts nothing. CONSULTCOUNT starts at 0 and STATUS comes from the VO's status
            // enum.
            foreach (long nsu in dFeFailure.NsuFailure)
            {
                DataBaseParameters parameters = new DataBaseParameters(dbProvider);
                parameters.Add("NSU", nsu);
                parameters.Add("KIND", dFeFailure.DFeConfig.DocumentKind.GetHashCode());
                parameters.Add("CONSULTCOUNT", 0);
                parameters.Add("STATUS", dFeFailure.Status.GetHashCode());
                parameters.Add(dbProvider.CreateParameter("STARTDATE", now, ParameterDirection.Input, DbType.DateTime));
                parameters.Add(dbProvider.CreateParameter("LASTCONSULTATION", now, ParameterDirection.Input, DbType.DateTime));

                // Missing CNPJ parts are stored as DBNull, and the check digit is converted to
                // Int32 first.
                parameters.Add("CNPJSTR", !string.IsNullOrWhiteSpace(cnpjAlfa?.CnpjStr) ? (object)cnpjAlfa.CnpjStr : System.DBNull.Value);
                parameters.Add("CNPJBASE", cnpjAlfa.CnpjBase.HasValue ? (object)cnpjAlfa.CnpjBase.Value : System.DBNull.Value);
                parameters.Add("CNPJORDEM", cnpjAlfa.CnpjOrdem.HasValue ? (object)cnpjAlfa.CnpjOrdem.Value : System.DBNull.Value);
                parameters.Add("CNPJDV", cnpjAlfa.CnpjDv.HasValue ? (object)System.Convert.ToInt32(cnpjAlfa.CnpjDv.Value) : System.DBNull.Value);

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, insertQuery, parameters, false);
            }
        }

        public List<DFeFailureConsultVO> GetDocumentToProcess(DFeConfigVO dfeConfig)
        {
            List<DFeFailureConsultVO> dFeFailureConsultList = new List<DFeFailureConsultVO>();

            var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(dfeConfig.Cnpj);

            // The query text comes from a virtual method, so a subclass can replace it; the
            // parameter names added below must match the placeholders that query uses.
            string selectQuery = GetDocumentoToProcessQuery();

            var now = System.DateTime.Now;

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("CNPJBASE", cnpjAlfa.CnpjBase.HasValue ? (object)cnpjAlfa.CnpjBase.Value : System.DBNull.Value);
            parameters.Add("CNPJORDEM", cnpjAlfa.CnpjOrdem.HasValue ? (object)cnpjAlfa.CnpjOrdem.Value : System.DBNull.Value);
            parameters.Add("CNPJDV", cnpjAlfa.CnpjDv.HasValue ? (object)System.Convert.ToInt32(cnpjAlfa.CnpjDv.Value) : System.DBNull.Value);
            parameters.Add("STATUS", DFeFailureStatusEnum.NotProcessed.GetHashCode());
            // A row qualifies only in NotProcessed status and only if its LASTCONSULTATION is at
            // or before this moment.
            parameters.Add(dbProvider.CreateParameter("LASTCONSULTATION", now, ParameterDirection.Input, System.Data.DbType.DateTime));
            parameters.Add("KIND", dfeConfig.DocumentKind.GetHashCode());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectQuery, parameters);

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                dFeFailureConsultList.Add(FillDFeFailureConsult(row));
            }

            return dFeFailureConsultList;
        }

        protected virtual string GetDocumentoToProcessQuery()
        {
            // STARTDATE is compared using DATEADD and GETDATE, SQL Server functions evaluated on
            // the database clock, so only rows started within the last two days qualify; every
            // other condition uses a bound parameter.
            string selectQuery = @"SELECT * FROM TBDFENSUFAILURE 
                           WHERE 
                               CNPJBASE = {0}CNPJBASE AND
                               CNPJORDEM = {0}CNPJORDEM AND
                               CNPJDV = {0}CNPJDV AND
                               STATUS = {0}STATUS AND 
                               LASTCONSULTATION <= {0}LASTCONSULTATION AND
                               KIND = {0}KIND AND
                               STARTDATE >= DATEADD(DAY, -2, GETDATE())";

            selectQuery = string.Format(selectQuery, dbProvider.DBParameterPrefix());
            return selectQuery;
        }

        private DFeFailureConsultVO FillDFeFailureConsult(System.Data.DataRow row)
        {
            // Only ID, NSU, CONSULTCOUNT, LASTCONSULTATION and STARTDATE are read; status, kind
            // and the CNPJ columns stay unset on the VO.
            DFeFailureConsultVO vo = new DFeFailureConsultVO();
            vo.Id = System.Convert.ToInt64(row["ID"]);
            vo.Nsu = System.Convert.ToInt64(row["NSU"]);
            vo.ConsultCount = System.Convert.ToInt32(row["CONSULTCOUNT"]);
            vo.LastConsultation = System.Convert.ToDateTime(row["LASTCONSULTATION"]);
            vo.StartDate = System.Convert.ToDateTime(row["STARTDATE"]);
            return vo;
        }

        public void UpdateDFeFailure(DFeFailureConsultVO dFeFailure)
        {
            // The row is found by ID. Consult count and status are written exactly as the VO holds
            // them, so any increment must happen before the call, while LASTCONSULTATION is always
            // reset to now.
            string updateQuery = "UPDATE TBDFENSUFAILURE SET CONSULTCOUNT = {0}CONSULTCOUNT, STATUS = {0}STATUS, LASTCONSULTATION = {0}LASTCONSULTATION WHERE ID = {0}ID";
            updateQuery = string.Format(updateQuery, dbProvider.DBParameterPrefix());

            var now = System.DateTime.Now;

            DataBaseParameters updateParameters = new DataBaseParameters(dbProvider);
            updateParameters.Add("CONSULTCOUNT", dFeFailure.ConsultCount);
            updateParameters.Add("STATUS", dFeFailure.Status.GetHashCode());
            updateParameters.Add(dbProvider.CreateParameter("LASTCONSULTATION", now, ParameterDirection.Input, DbType.DateTime));
            updateParameters.Add("ID", dFeFailure.Id);
            // The affected-row count is discarded, so an unknown ID produces no error.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, updateQuery, updateParameters, false);
        }
    }
}
