/*
 * Keeps the per-job, per-destination CNPJ consultation state for document-distribution queries,
 * and stores the returned document summaries. TBDESTCONSULTATION holds automatic consultation rows
 * and TBDESTMANUALCONSULTATION holds manual ones, each with its last NSU and last consultation
 * time. The destination CNPJ is split by HelperXml.GetParamsCNPJAlfa into base, order and
 * check-digit parts, and the lookups match on those parts. Inserts draw the row id through
 * GetNewConsultId, which a provider must supply, and write it into the item so that the Update
 * methods can find the row later. The two integration methods look up each summary in TBLISTDATA
 * by access key, then either insert a new row or fill an empty XML column with compressed text.
 * All statements run on the inherited dbConnection and dbTransaction.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO.EntryDestConsult;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.eForms.VO.EntryDestConsult.DestConsult;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Business.Processor.Core;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public abstract partial class AbstractEntryDestConsultDAOImpl : AbstractDAOImpl, IEntryDestConsultDAO
    {
        /// <summary>
        /// The id of a new consultation row of tableName, for providers whose inserts draw it beforehand.
        /// </summary>
        public virtual long GetNewConsultId(string tableName)
        {
            // Because the inserts draw their id before they execute anything, reaching this base
            // version stops them before any row is written.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// The id of a new TBLISTDATA row, for providers that draw it before the insert.
        /// </summary>
        public virtual long GetNewTORRELIOConnectIntegrationId()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Adds a TBDESTCONSULTATION row for the item and writes the new id back into
        /// consultItem.Id, so a later UpdateDestConsultItem can find the row. The destination CNPJ
        /// is stored twice: once as the raw string, and once as the base, order and check-digit
        /// parts that the lookups in this class filter on.
        /// </summary>
        public virtual void InsertDestConsultItem(AbstractEntryConsultVO consultItem)
        {
            string cnpjDestino = consultItem.CnpjDest;

            CNPJCPFAlfanumerico param = HelperXml.GetParamsCNPJAlfa(cnpjDestino);

            String cmdText = @"INSERT INTO TBDESTCONSULTATION (ID, JOBID, CONNECTIONID, NSU, LASTCONSULTATION, WSKIND,
                                                          CNPJDESTSTR, CNPJDESTBASE, CNPJDESTORDEM, CNPJDESTDV) 
                           VALUES ({0}ID, {0}JOBID, {0}CONNECTIONID, {0}NSU, {0}LASTCONSULTATION, {0}WSKIND,
                                   {0}CNPJDESTSTR, {0}CNPJDESTBASE, {0}CNPJDESTORDEM, {0}CNPJDESTDV)";

            // The {0} placeholders become the provider's parameter prefix, so the names added
            // below match the text without any prefix.
            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            // The id is drawn before the parameters are built. With the base GetNewConsultId this
            // throws, so nothing is written unless a provider overrides it.
            consultItem.Id = GetNewConsultId("TBDESTCONSULTATION");

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("ID", consultItem.Id);
            parameters.Add("JOBID", consultItem.JobId);
            parameters.Add("CONNECTIONID", consultItem.ConnectionId);
            parameters.Add("NSU", consultItem.Nsu);
            parameters.Add("LASTCONSULTATION", consultItem.LastConsultation);
            // WSKIND is stored as the enum's hash code, the same conversion that
            // GetEntryConsultItems and GetEntryManualConsultObjectbyJobAndCNPJ compare against, so
            // reads and writes must keep using it.
            parameters.Add("WSKIND", consultItem.WSKind.GetHashCode());
            parameters.Add("CNPJDESTSTR", cnpjDestino);

            // A part that HelperXml.GetParamsCNPJAlfa leaves null is bound as DBNull rather than
            // left out, so the parameters still match every column in the INSERT list.
            parameters.Add("CNPJDESTBASE", param.CnpjBase != null ? param.CnpjBase.Value : (object)DBNull.Value);

            parameters.Add("CNPJDESTORDEM", param.CnpjOrdem != null ? param.CnpjOrdem.Value : (object)DBNull.Value);

            // The check digit is converted to int before binding; the other two parts are bound as
            // returned.
            parameters.Add("CNPJDESTDV", param.CnpjDv != null ? Convert.ToInt32(param.CnpjDv.Value) : (object)DBNull.Value);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, parameters, false);
        }
        /// <summary>
        /// Manual-table counterpart of InsertDestConsultItem. TBDESTMANUALCONSULTATION has no
        /// CONNECTIONID column, so the item's ConnectionId is not stored, and the id drawn for this
        /// table is again written into consultItem.Id.
        /// </summary>
        public virtual void InsertDestManualConsultItem(AbstractEntryConsultVO consultItem)
        {
            string cnpjDestino = consultItem.CnpjDest;

            CNPJCPFAlfanumerico param = HelperXml.GetParamsCNPJAlfa(cnpjDestino);

            String cmdText = @"INSERT INTO TBDESTMANUALCONSULTATION (ID, JOBID,  NSU, LASTCONSULTATION, WSKIND,
                                                                 CNPJDESTSTR, CNPJDESTBASE, CNPJDESTORDEM, CNPJDESTDV) 
                           VALUES ({0}ID, {0}JOBID, {0}NSU, {0}LASTCONSULTATION, {0}WSKIND,
                                   {0}CNPJDESTSTR, {0}CNPJDESTBASE, {0}CNPJDESTORDEM, {0}CNPJDESTDV)";

            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            consultItem.Id = GetNewConsultId("TBDESTMANUALCONSULTATION");

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("ID", consultItem.Id);
            parameters.Add("JOBID", consultItem.JobId);
            parameters.Add("NSU", consultItem.Nsu);
            parameters.Add("LASTCONSULTATION", consultItem.LastConsultation);
            parameters.Add("WSKIND", consultItem.WSKind.GetHashCode());
            parameters.Add("CNPJDESTSTR", cnpjDestino);

            parameters.Add("CNPJDESTBASE", param.CnpjBase != null ? param.CnpjBase.Value : (object)DBNull.Value);

            parameters.Add("CNPJDESTORDEM", param.CnpjOrdem != null ? param.CnpjOrdem.Value : (object)DBNull.Value);

            parameters.Add("CNPJDESTDV", param.CnpjDv != null ? Convert.ToInt32(param.CnpjDv.Value) : (object)DBNull.Value);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, parameters, false);
        }
        /// <summary>
        /// Rewrites the job, connection, NSU, last-consultation and CNPJ columns of the row whose
        /// ID is consultItem.Id. WSKIND is not in the SET list, so an item keeps its stored kind
        /// through this call, and an unknown id matches no row.
        /// </summary>
        public void UpdateDestConsultItem(AbstractEntryConsultVO consultItem)
        {
            string cnpjDestino = consultItem.CnpjDest;

            CNPJCPFAlfanumerico param = HelperXml.GetParamsCNPJAlfa(cnpjDestino);

            String cmdText = @"UPDATE TBDESTCONSULTATION SET JOBID = {0}JOBID, CONNECTIONID = {0}CONNECTIONID,
                            NSU = {0}NSU, LASTCONSULTATION = {0}LASTCONSULTATION,
                            CNPJDESTSTR = {0}CNPJDESTSTR, CNPJDESTBASE = {0}CNPJDESTBASE, CNPJDESTORDEM = {0}CNPJDESTORDEM, CNPJDESTDV = {0}CNPJDESTDV
                            WHERE ID = {0}ID";

            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("JOBID", consultItem.JobId);
            parameters.Add("CONNECTIONID", consultItem.ConnectionId);
            parameters.Add("NSU", consultItem.Nsu);
            parameters.Add("LASTCONSULTATION", consultItem.LastConsultation);
            parameters.Add("CNPJDESTSTR", cnpjDestino);

            parameters.Add("CNPJDESTBASE", param.CnpjBase != null ? param.CnpjBase.Value : (object)DBNull.Value);

            parameters.Add("CNPJDESTORDEM", param.CnpjOrdem != null ? param.CnpjOrdem.Value : (object)DBNull.Value);

            parameters.Add("CNPJDESTDV", param.CnpjDv != null ? Convert.ToInt32(param.CnpjDv.Value) : (object)DBNull.Value);

            // ID is bound last, after the SET values, matching its place at the end of the
            // statement.
            parameters.Add("ID", consultItem.Id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, parameters, false);
        }

        /// <summary>
        /// Clears REPROCESS on the TBDFERESULT rows whose NSU is in nsuList and whose CNPJ parts
        /// match cnpjDest, setting back to 0 the flag that UpdateReprocessNSU sets.
        /// </summary>
        public void UpdateDFeResultItem(List<long> nsuList, string cnpjDest)
        {
            CNPJCPFAlfanumerico param = HelperXml.GetParamsCNPJAlfa(cnpjDest);

            var nsu = string.Empty;

            // The NSU values are longs and are joined straight into the SQL text: for [10, 11, 12]
            // the string becomes "10,11,12,", and the next line cuts the trailing comma to give
            // "10,11,12".
            nsuList.ForEach(item => nsu += item + ",");

            // nsuList must hold at least one value. With an empty list nsu is "", Length - 1 is
            // -1, and Remove throws ArgumentOutOfRangeException before any SQL runs.
            nsu = nsu.Remove(nsu.Length - 1);

            String cmdText = @"UPDATE TBDFERESULT SET REPROCESS = 0 WHERE NSU IN (" + nsu + ")" +
                              "AND CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV";

            // The NSU list text holds no braces, so string.Format replaces only the {0} prefix
            // placeholders.
            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            // Each part is bound as DBNull when HelperXml.GetParamsCNPJAlfa leaves it without a
            // value; the check digit is converted to int, as in the inserts.
            parameters.Add("CNPJBASE", param.CnpjBase.HasValue ? param.CnpjBase.Value : (object)DBNull.Value);
            parameters.Add("CNPJORDEM", param.CnpjOrdem.HasValue ? param.CnpjOrdem.Value : (object)DBNull.Value);
            parameters.Add("CNPJDV", param.CnpjDv.HasValue ? Convert.ToInt32(param.CnpjDv.Value) : (object)DBNull.Value);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, parameters, false);
        }

        /// <summary>
        /// Sets REPROCESS to 1 on every TBDFERESULT row with this NSU, whatever its CNPJ;
        /// UpdateDFeResultItem sets it back to 0 for one CNPJ. WITH(ROWLOCK) is SQL Server
        /// table-hint syntax.
        /// </summary>
        public void UpdateReprocessNSU(long nsu)
        {
            String cmdText = @"UPDATE TBDFERESULT WITH(ROWLOCK) SET REPROCESS = 1 WHERE NSU = {0}NSU";

            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("NSU", nsu);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, parameters, false);
        }
        /// <summary>
        /// Manual-table counterpart of UpdateDestConsultItem: the same columns without
        /// CONNECTIONID, matched on consultItem.Id, with WSKIND left as stored.
        /// </summary>
        public void UpdateDestManualConsultItem(AbstractEntryConsultVO consultItem)
        {
            string cnpjDestino = consultItem.CnpjDest;

            CNPJCPFAlfanumerico param = HelperXml.GetParamsCNPJAlfa(cnpjDestino);

            String cmdText = @"UPDATE TBDESTMANUALCONSULTATION SET JOBID = {0}JOBID,
                            NSU = {0}NSU, LASTCONSULTATION = {0}LASTCONSULTATION,
                            CNPJDESTSTR = {0}CNPJDESTSTR, CNPJDESTBASE = {0}CNPJDESTBASE, CNPJDESTORDEM = {0}CNPJDESTORDEM, CNPJDESTDV = {0}CNPJDESTDV
                            WHERE ID = {0}ID";

            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("JOBID", consultItem.JobId);
            parameters.Add("NSU", consultItem.Nsu);
            parameters.Add("LASTCONSULTATION", consultItem.LastConsultation);
            parameters.Add("CNPJDESTSTR", cnpjDestino);

            parameters.Add("CNPJDESTBASE", param.CnpjBase != null ? param.CnpjBase.Value : (object)DBNull.Value);

            parameters.Add("CNPJDESTORDEM", param.CnpjOrdem != null ? param.CnpjOrdem.Value : (object)DBNull.Value);

            parameters.Add("CNPJDESTDV", param.CnpjDv != null ? Convert.ToInt32(param.CnpjDv.Value) : (object)DBNull.Value);

            parameters.Add("ID", consultItem.Id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, parameters, false);
        }
        

        /// <summary>
        /// Loads every automatic consultation row for the given jobs and one kind. Each row becomes
        /// a DestConsultVO when kind is WSDestConsult and a DFeConsultVO otherwise.
        /// </summary>
        public IList GetEntryConsultItems(List<int> jobIds, WSConsultKindEnum kind)
        {

            // uIO.ConcatJobIdIn builds the text that fills the IN list, and that text goes into
            // the SQL itself rather than into a parameter.
            string sJobIds = uIO.ConcatJobIdIn(jobIds, "JOBID");

            // Here {0} and {1} are ordinary format slots, not parameter prefixes: {0} takes the
            // job id list and {1} the kind's hash code.
            string sql = string.Format("SELECT ID, JOBID, CONNECTIONID, CNPJDESTSTR, NSU, LASTCONSULTATION, WSKIND FROM TBDESTCONSULTATION WHERE (JOBID IN ({0})) AND WSKIND = {1}", sJobIds, kind.GetHashCode());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            Type type = kind == WSConsultKindEnum.WSDestConsult ? typeof(DestConsultVO) : typeof(DFeConsultVO);

            // The list is built by reflection as List<DestConsultVO> or List<DFeConsultVO>, so a
            // caller can cast the IList to the typed list. When no row matches it comes back
            // empty, not null.
            IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));

            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // Each row gets a fresh instance of the chosen type, filled through the shared
                    // AbstractEntryConsultVO properties.
                    AbstractEntryConsultVO entryManualDest = (AbstractEntryConsultVO)Activator.CreateInstance(type);

                    // Convert.ToInt64 and Convert.ToDateTime throw InvalidCastException on DBNull,
                    // so these columns must be filled in every row read here.
                    entryManualDest.Id = Convert.ToInt64(row["ID"]);
                    entryManualDest.JobId = Convert.ToInt64(row["JOBID"]);
                    entryManualDest.ConnectionId = Convert.ToInt64(row["CONNECTIONID"]);
                    entryManualDest.CnpjDest = Convert.ToString(row["CNPJDESTSTR"]);
                    entryManualDest.Nsu = Convert.ToInt64(row["NSU"]);
                    entryManualDest.LastConsultation = Convert.ToDateTime(row["LASTCONSULTATION"]);
                    // WSKind is taken from the argument rather than the row; the two agree because
                    // the query filters on it.
                    entryManualDest.WSKind = kind;

                    list.Add(entryManualDest);
                }
            }

            return list;
        }

        /// <summary>
        /// Finds the manual consultation row for the job, destination CNPJ and kind, or returns
        /// null when none exists. If several rows match, only the first is mapped.
        /// </summary>
        public AbstractEntryConsultVO GetEntryManualConsultObjectbyJobAndCNPJ(TorrelioJobVO torrelioJobVO, string CNPJ, WSConsultKindEnum kind)
        {
            CNPJCPFAlfanumerico param = HelperXml.GetParamsCNPJAlfa(CNPJ);

            String cmdText = @"SELECT * FROM TBDESTMANUALCONSULTATION WHERE JOBID = {0}JOBID 
                           AND CNPJDESTBASE = {0}CNPJDESTBASE 
                           AND CNPJDESTORDEM = {0}CNPJDESTORDEM 
                           AND CNPJDESTDV = {0}CNPJDESTDV 
                           AND WSKIND = {0}WSKIND";

            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("JOBID", torrelioJobVO.id);

            parameters.Add("CNPJDESTBASE", param.CnpjBase != null ? param.CnpjBase.Value : (object)DBNull.Value);

            parameters.Add("CNPJDESTORDEM", param.CnpjOrdem != null ? param.CnpjOrdem.Value : (object)DBNull.Value);

            parameters.Add("CNPJDESTDV", param.CnpjDv != null ? Convert.ToInt32(param.CnpjDv.Value) : (object)DBNull.Value);

            parameters.Add("WSKIND", kind.GetHashCode());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText, parameters);

            if (ds.Tables[0].Rows.Count < 1)
                return null;

            Type type = kind == WSConsultKindEnum.WSDestConsult ? typeof(DestConsultVO) : typeof(DFeConsultVO);

            var entryManualDest = (AbstractEntryConsultVO)Activator.CreateInstance(type);

            // Id, JobId and Nsu go through the inherited GetLong here, while GetEntryConsultItems
            // uses Convert.ToInt64. ConnectionId is left unset because the manual table has no
            // such column.
            entryManualDest.Id = GetLong(ds.Tables[0].Rows[0]["ID"]);
            entryManualDest.CnpjDest = Convert.ToString(ds.Tables[0].Rows[0]["CNPJDESTSTR"]);
            entryManualDest.JobId = GetLong(ds.Tables[0].Rows[0]["JOBID"]);            
            entryManualDest.Nsu = GetLong(ds.Tables[0].Rows[0]["NSU"]);
            entryManualDest.LastConsultation = Convert.ToDateTime(ds.Tables[0].Rows[0]["LASTCONSULTATION"]);
            entryManualDest.WSKind = kind;
            // UtilizeManualDfe is not read from the table; it is copied from the job passed in.
            entryManualDest.UtilizeManualDfe = torrelioJobVO.UtilizeManualDfe;

            return entryManualDest;
        }


        /// <summary>
        /// Lists the DFe-kind automatic consultation rows for a CNPJ whose job has one of the kinds
        /// named in jobKind, joining TBDESTCONSULTATION to TBNDDJOB on the job id.
        /// </summary>
        public IList GetConsultItemsByCNPJ(string cnpj, string jobKind)
        {
            CNPJCPFAlfanumerico param = HelperXml.GetParamsCNPJAlfa(cnpj);

            string cmdText = @"SELECT D.* FROM TBDESTCONSULTATION D INNER JOIN TBNDDJOB J ON D.JOBID = J.ID 
                           WHERE D.CNPJDESTBASE = {0}CNPJDESTBASE 
                                AND D.CNPJDESTORDEM = {0}CNPJDESTORDEM 
                                AND D.CNPJDESTDV = {0}CNPJDESTDV 
                                AND D.WSKIND = 1 AND J.KIND IN ({1})"; // 1 CO WSKind DFe

            // jobKind is comma-separated text that goes into the IN list as SQL text, so only
            // items that parse as integers are kept. "'55', 65,x" splits into "'55'", " 65" and
            // "x", trims to "55", "65" and "x", keeps the first two and yields "55,65". A null
            // jobKind yields an empty list text.
            string safeJobKind = string.Join(",", (jobKind ?? string.Empty).Split(',')
                .Select(item => item.Trim(' ', '\''))
                .Where(item => int.TryParse(item, out int kindValue)));

            // One call fills both slots: {0} with the parameter prefix and {1} with the filtered
            // kind list.
            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix(), safeJobKind);

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("CNPJDESTBASE", param.CnpjBase != null ? param.CnpjBase.Value : (object)DBNull.Value);

            parameters.Add("CNPJDESTORDEM", param.CnpjOrdem != null ? param.CnpjOrdem.Value : (object)DBNull.Value);

            parameters.Add("CNPJDESTDV", param.CnpjDv != null ? Convert.ToInt32(param.CnpjDv.Value) : (object)DBNull.Value);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText, parameters);

            // The result is always a List<DFeConsultVO>, since the query fixes WSKIND to the DFe
            // value, and each row's WSKind is set to WSDFeConsult to match.
            IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(typeof(DFeConsultVO)));

            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    var dfeConsult = new DFeConsultVO();
                    dfeConsult.Id = Convert.ToInt64(row["ID"]);
                    dfeConsult.JobId = Convert.ToInt64(row["JOBID"]);
                    dfeConsult.ConnectionId = Convert.ToInt64(row["CONNECTIONID"]);
                    dfeConsult.Nsu = Convert.ToInt64(row["NSU"]);
                    dfeConsult.LastConsultation = Convert.ToDateTime(row["LASTCONSULTATION"]);
                    dfeConsult.WSKind = WSConsultKindEnum.WSDFeConsult;
                    dfeConsult.CnpjDest = Convert.ToString(row["CNPJDESTSTR"]);

                    list.Add(dfeConsult);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns the NSU of the manual consultation row for the job and CNPJ, or 0 when there is
        /// none. The query has no WSKIND filter, so if rows of both kinds exist, whichever row
        /// comes first is used.
        /// </summary>
        public long GetUltSNUbyJobAndCNPJ(TorrelioJobVO torrelioJobVO, string CNPJ)
        {
            CNPJCPFAlfanumerico param = HelperXml.GetParamsCNPJAlfa(CNPJ);

            String cmdText = @"SELECT NSU FROM TBDESTMANUALCONSULTATION WHERE JOBID = {0}JOBID 
                           AND CNPJDESTBASE = {0}CNPJDESTBASE 
                           AND CNPJDESTORDEM = {0}CNPJDESTORDEM 
                           AND CNPJDESTDV = {0}CNPJDESTDV";

            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("JOBID", torrelioJobVO.id);

            parameters.Add("CNPJDESTBASE", param.CnpjBase != null ? param.CnpjBase.Value : (object)DBNull.Value);

            parameters.Add("CNPJDESTORDEM", param.CnpjOrdem != null ? param.CnpjOrdem.Value : (object)DBNull.Value);

            parameters.Add("CNPJDESTDV", param.CnpjDv != null ? Convert.ToInt32(param.CnpjDv.Value) : (object)DBNull.Value);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText, parameters);

            if (ds.Tables[0].Rows.Count < 1)
                return 0;

            return GetLong(ds.Tables[0].Rows[0]["NSU"]);
        }

        /// <summary>
        /// Same lookup as GetUltSNUbyJobAndCNPJ but against TBDESTCONSULTATION: the first matching
        /// NSU without a WSKIND filter, or 0 when the job and CNPJ have no row yet.
        /// </summary>
        public long GetLastNSU(TorrelioJobVO torrelioJobVO, string CNPJ)
        {
            CNPJCPFAlfanumerico param = HelperXml.GetParamsCNPJAlfa(CNPJ);

            String cmdText = @"SELECT NSU FROM TBDESTCONSULTATION WHERE JOBID = {0}JOBID 
                           AND CNPJDESTBASE = {0}CNPJDESTBASE 
                           AND CNPJDESTORDEM = {0}CNPJDESTORDEM 
                           AND CNPJDESTDV = {0}CNPJDESTDV";

            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("JOBID", torrelioJobVO.id);

            parameters.Add("CNPJDESTBASE", param.CnpjBase != null ? param.CnpjBase.Value : (object)DBNull.Value);

            parameters.Add("CNPJDESTORDEM", param.CnpjOrdem != null ? param.CnpjOrdem.Value : (object)DBNull.Value);

            parameters.Add("CNPJDESTDV", param.CnpjDv != null ? Convert.ToInt32(param.CnpjDv.Value) : (object)DBNull.Value);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText, parameters);

            if (ds.Tables[0].Rows.Count < 1)
                return 0;

            return GetLong(ds.Tables[0].Rows[0]["NSU"]);
        }

        /// <summary>
        /// Stores each resNFe summary from retList in TBLISTDATA, keyed by access key. An unknown
        /// key gets a new row; for a known key, XMLRESNFE is filled only if it was empty. Every
        /// element of retList must be a resNFe, because the foreach casts each one.
        /// </summary>
        public virtual void IntegrateDFeWithTORRELIOConnect(ArrayList retList, string cnpjDest, Business.Integration.TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationStatus TORRELIOConnectIntegrationStatus,
            Business.Integration.TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationKind NDConnectIntegrationKind, JalvaTec.eForms.VO.Job.TorrelioJobVO job)
        {
            // Compression uses UTF-8 when the job's compression encoding is a UTF8Encoding, and
            // UTF-16 (Encoding.Unicode) for anything else.
            var encoding = job.GetEncodingCompressType is System.Text.UTF8Encoding ? Encoding.UTF8 : Encoding.Unicode;

            foreach (JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe.resNFe resNFe in retList)
            {
                var accessKey = resNFe.chNFe.RemoveDocumentKeyPrefix();

                // Items without a usable access key are skipped, and nothing is written for them.
                if (string.IsNullOrWhiteSpace(accessKey))
                    continue;

                // Splits the access key into its document fields. The emission type, model, number
                // and series are passed to the lookup below, whose query matches on the access key
                // alone.
                HelperXml.GetDocumentNumberFields(accessKey, out string cUF, out string modelDocumento, out string numeroDocumento, out string serieDocumento, out string tipoEmissao);

                string xmlResNfe = VO.Util.CoreUtil.Serialize(resNFe);

                if (!string.IsNullOrWhiteSpace(cnpjDest))
                {
                    // When a destination CNPJ is given, a CNPJDest element is placed just before
                    // the closing resNFe tag by InsertCNPJDestValue.
                    if (!string.IsNullOrWhiteSpace(xmlResNfe)) xmlResNfe = InsertCNPJDestValue(cnpjDest, xmlResNfe, "</resNFe>");
                }

                // Blank fields count as 0. A non-numeric field makes Convert throw
                // FormatException, which ends the loop for all remaining items.
                var tipoEmissaoDocumento = string.IsNullOrWhiteSpace(tipoEmissao) ? Convert.ToInt16(0) : Convert.ToInt16(tipoEmissao);
                var modeloDocumento = string.IsNullOrWhiteSpace(modelDocumento) ? Convert.ToInt16(0) : Convert.ToInt16(modelDocumento);
                var numeroSerieDocumento = string.IsNullOrWhiteSpace(numeroDocumento) ? 0 : Convert.ToInt32(numeroDocumento);
                var serie = string.IsNullOrWhiteSpace(serieDocumento) ? Convert.ToInt16(0) : Convert.ToInt16(serieDocumento);

                DataTable dt = FindTORRELIOConnectIntegration(tipoEmissaoDocumento, modeloDocumento, numeroSerieDocumento, serie, accessKey).Tables[0];

                var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

                var sql = string.Empty;

                // An existing row is only completed, never overwritten. If XMLRESNFE is already
                // set, or the new summary is blank, sql stays empty and no statement runs for this
                // item.
                if (dt != null && dt.Rows.Count > 0)
                {
                    var id = dt.Rows[0]["ID"].ToString();

                    // DBNull.ToString returns an empty string, so a NULL column and a blank one
                    // both count as empty here.
                    if (string.IsNullOrWhiteSpace(dt.Rows[0]["XMLRESNFE"].ToString()) && !string.IsNullOrWhiteSpace(xmlResNfe))
                    {
                        sql = @"UPDATE TBLISTDATA SET XMLRESNFE = {0}XMLRESNFE WHERE ID = {0}ID";

                        var compressedValue = Compression.Compress(xmlResNfe, encoding);

                        // The compressed text is a parameter value, not format text, so "{0}" here
                        // stays a literal marker at the start of UTF-8 values. The StartsWith test
                        // keeps it from being added twice.
                        if (encoding == Encoding.UTF8 && !compressedValue.StartsWith("{0}")) compressedValue = "{0}" + compressedValue;

                        parameters.Add("XMLRESNFE", compressedValue);
                    }

                    parameters.Add("ID", id);
                }
                else
                {
                    // A new row gets STATUS 0 and the current job id; no ID column is given in
                    // this insert.
                    sql = @"INSERT INTO TBLISTDATA (XMLRESNFE, STATUS, JOBID, ACCESSKEY) 
                            VALUES ({0}XMLRESNFE, {0}STATUS, {0}JOBID, {0}ACCESSKEY)";

                    if (!string.IsNullOrWhiteSpace(xmlResNfe))
                    {
                        var compressedValue = Compression.Compress(xmlResNfe, encoding);

                        if (encoding == Encoding.UTF8 && !compressedValue.StartsWith("{0}")) compressedValue = "{0}" + compressedValue;

                        xmlResNfe = compressedValue;
                    }

                    // A blank summary is stored as it is, without compression.
                    parameters.Add("XMLRESNFE", xmlResNfe);
                    parameters.Add("STATUS", 0);
                    parameters.Add("JOBID", job.id);
                    parameters.Add("ACCESSKEY", !string.IsNullOrWhiteSpace(accessKey) ? accessKey.RemoveDocumentKeyPrefix() : (object)DBNull.Value);
                }

                if (!string.IsNullOrWhiteSpace(sql))
                {
                    // The prefix is substituted only after the statement has been chosen, and each
                    // item runs its own statement with its own parameter set.
                    sql = string.Format(sql, dbProvider.DBParameterPrefix());

                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
                }
            }
        }

        /// <summary>
        /// Same flow as IntegrateDFeWithTORRELIOConnect, but it reads the ret elements of a
        /// response XML and handles both the resNFe and resCanc summary of each one. xml must be
        /// well-formed, because XDocument.Parse throws otherwise.
        /// </summary>
        public virtual void IntegrateDestConsultWithTORRELIOConnect(string xml, string cnpjDest, Business.Integration.TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationStatus torreLioConnectIntegrationStatus,
            Business.Integration.TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationKind torreLioConnectIntegrationKind, JalvaTec.eForms.VO.Job.TorrelioJobVO job)
        {
            XDocument document = XDocument.Parse(xml);

            var retDistDFeInt = document.FindElements("ret").ToList();

            Encoding encoding = Encoding.Unicode;

            if (job.GetEncodingCompressType is System.Text.UTF8Encoding) encoding = Encoding.UTF8;

            foreach (XElement element in retDistDFeInt)
            {
                // Parameters and sql are created fresh for each element, so values from one
                // element never reach the next statement.
                var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

                var sql = string.Empty;

                var accessKey = element.FindChild("chNFe").ValueOrDefault().RemoveDocumentKeyPrefix();

                // An element with a blank key is skipped, and the loop goes on with the
                // next element.
                if (string.IsNullOrWhiteSpace(accessKey)) continue;

                HelperXml.GetDocumentNumberFields(accessKey, out string cUF, out string modelDocumento, out string numeroDocumento, out string serieDocumento, out string tipoEmissao);

                // Both children are taken as XML text, and blank results count as absent in the
                // checks below.
                string xmlResNfe = element.FindChild("resNFe").ToStringOrEmpty();
                string xmlResCanc = element.FindChild("resCanc").ToStringOrEmpty();

                if (!string.IsNullOrWhiteSpace(cnpjDest))
                {
                    if (!string.IsNullOrWhiteSpace(xmlResNfe)) xmlResNfe = InsertCNPJDestValue(cnpjDest, xmlResNfe, "</resNFe>");
                    // Each summary gets its CNPJDest element before its own closing tag.
                    if (!string.IsNullOrWhiteSpace(xmlResCanc)) xmlResCanc = InsertCNPJDestValue(cnpjDest, xmlResCanc, "</resCanc>");
                }

                var tipoEmissaoDocumento = string.IsNullOrWhiteSpace(tipoEmissao) ? Convert.ToInt16(0) : Convert.ToInt16(tipoEmissao);
                var modeloDocumento = string.IsNullOrWhiteSpace(modelDocumento) ? Convert.ToInt16(0) : Convert.ToInt16(modelDocumento);
                var numeroSerieDocumento = string.IsNullOrWhiteSpace(numeroDocumento) ? 0 : Convert.ToInt32(numeroDocumento);
                var serie = string.IsNullOrWhiteSpace(serieDocumento) ? Convert.ToInt16(0) : Convert.ToInt16(serieDocumento);

                DataSet ds = FindTORRELIOConnectIntegration(tipoEmissaoDocumento, modeloDocumento, numeroSerieDocumento, serie, accessKey);

                // For an existing row, at most one column is filled per element. XMLRESNFE wins
                // when both columns are empty and both summaries are present, and XMLRESCANC is
                // considered only when the resNFe branch does not apply. If neither applies, sql
                // stays empty and nothing runs.
                if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                {
                    var id = ds.Tables[0].Rows[0]["ID"].ToString();

                    if (string.IsNullOrWhiteSpace(ds.Tables[0].Rows[0]["XMLRESNFE"].ToString()) && !string.IsNullOrWhiteSpace(xmlResNfe))
                    {
                        sql = @"UPDATE TBLISTDATA SET XMLRESNFE = {0}XMLRESNFE WHERE ID = {0}ID";

                        var compressedValue = Compression.Compress(xmlResNfe, encoding);

                        if (encoding == Encoding.UTF8 && !compressedValue.StartsWith("{0}")) compressedValue = "{0}" + compressedValue;

                        parameters.Add("XMLRESNFE", compressedValue);
                    }
                    else if (string.IsNullOrWhiteSpace(ds.Tables[0].Rows[0]["XMLRESCANC"].ToString()) && !string.IsNullOrWhiteSpace(xmlResCanc))
                    {
                        sql = @"UPDATE TBLISTDATA SET XMLRESCANC = {0}XMLRESCANC WHERE ID = {0}ID";

                        var compressedValue = Compression.Compress(xmlResCanc, encoding);

                        if (encoding == Encoding.UTF8 && !compressedValue.StartsWith("{0}")) compressedValue = "{0}" + compressedValue;

                        parameters.Add("XMLRESCANC", compressedValue);
                    }

                    parameters.Add("ID", id);
                }
                else
                {
                    // A new row stores both summaries, each compressed when present and kept blank
                    // otherwise, with STATUS 0 and the job's id.
                    sql = @"INSERT INTO TBLISTDATA (XMLRESNFE, XMLRESCANC, STATUS, JOBID, ACCESSKEY ) 
                            VALUES ({0}XMLRESNFE, {0}XMLRESCANC, {0}STATUS, {0}JOBID, {0}ACCESSKEY)";

                    if (!string.IsNullOrWhiteSpace(xmlResNfe))
                    {
                        var compressedValue = Compression.Compress(xmlResNfe, encoding);

                        if (encoding == Encoding.UTF8 && !compressedValue.StartsWith("{0}")) compressedValue = "{0}" + compressedValue;

                        xmlResNfe = compressedValue;
                    }

                    if (!string.IsNullOrWhiteSpace(xmlResCanc))
                    {
                        var compressedValue = Compression.Compress(xmlResCanc, encoding);

                        if (encoding == Encoding.UTF8 && !compressedValue.StartsWith("{0}")) compressedValue = "{0}" + compressedValue;

                        xmlResCanc = compressedValue;
                    }

                    parameters.Add("XMLRESNFE", xmlResNfe);
                    parameters.Add("XMLRESCANC", xmlResCanc);
                    parameters.Add("STATUS", 0);
                    parameters.Add("JOBID", job.id);
                    parameters.Add("ACCESSKEY", !string.IsNullOrWhiteSpace(accessKey) ? accessKey.RemoveDocumentKeyPrefix() : (object)DBNull.Value);
                }

                if (!string.IsNullOrWhiteSpace(sql))
                {
                    sql = string.Format(sql, dbProvider.DBParameterPrefix());

                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
                }
            }
        }

        /// <summary>
        /// Returns every TBLISTDATA row whose ACCESSKEY equals accessKey; the emission type, model,
        /// number and series arguments take no part in the query. The callers read only the first
        /// row's ID, XMLRESNFE and XMLRESCANC.
        /// </summary>
        public DataSet FindTORRELIOConnectIntegration(short emissionType, short model, int documentNumber, short serie, string accessKey)
        { 
            String cmdText = @"SELECT * FROM TBLISTDATA 
                           WHERE ACCESSKEY = {0}ACCESSKEY";

            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("ACCESSKEY", accessKey);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText, parameters);
        }

        /// <summary>
        /// Inserts &lt;CNPJDest&gt;cnpjDest&lt;/CNPJDest&gt; just before the last occurrence of
        /// tag. For content "&lt;resNFe&gt;&lt;a/&gt;&lt;/resNFe&gt;", tag "&lt;/resNFe&gt;" and
        /// CNPJ "123", the result is
        /// "&lt;resNFe&gt;&lt;a/&gt;&lt;CNPJDest&gt;123&lt;/CNPJDest&gt;&lt;/resNFe&gt;". If the
        /// tag is absent, LastIndexOf gives -1 and Insert throws ArgumentOutOfRangeException.
        /// </summary>
        protected string InsertCNPJDestValue(string cnpjDest, string content, string tag)
        {
            return content.Insert(content.LastIndexOf(tag), string.Format("<CNPJDest>{0}</CNPJDest>", cnpjDest));
        }
    }
}
