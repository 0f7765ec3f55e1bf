/*
 * Reads, writes and deletes CT-e and MDF-e connection records. Each record is split between a
 * shared TBCONNECTION row and a type-specific row in TBCTECONNECTION or TBMDFECONNECTION that
 * carries the same ID. Every statement issued here goes through DataBaseHelper with the class's
 * dbConnection and dbTransaction, so it joins whatever transaction the caller holds. Writes handle
 * the shared row first (UpdateConnection, AddConnection) and then the type-specific row under that
 * ID; most reads join the two tables and turn each DataRow into a value object through
 * FillCTeConnection or FillMDFeConnection. Deleting a CT-e connection first runs a chain of usage
 * checks, and any of them can abort with a BusinessException before a row is removed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Job;
using System.Linq;
using JalvaTec.Core.DAO;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractConnectionDAOImpl : AbstractDAOImpl, IConnectionDAO, IDatabaseDAO
    {
        #region Cte
        /// <summary>
        /// Finds a CT-e connection whose UF and ambient type match and whose header version, in a
        /// column chosen by the processor, equals cabVersion. Returns null when nothing matches.
        /// When several rows match, contingencyConnectionsIds is passed to
        /// SelectConnectionWhichIsNotContingency to pick one of them.
        /// </summary>
        public CteConnectionVO FindCteByCabUFAmbient(string cabVersion, int ufCode, int ambType, ProcessorEnum proc, params int[] contingencyConnectionsIds)
        {
            var cabVersionColumn = string.Empty;
            // The branches are tested in order, so the processor wins over the version.
            // EntryProcCancNFe with cabVersion "4.00" still compares CABVERSIONCANCELING. Only
            // processors outside the listed ones look at cabVersion: "4.00" selects
            // CABVERSIONCTESYNCHRONOUS, and any other value, "3.00" for example, falls back to
            // CABVERSIONRECEIPT.
            if (proc == ProcessorEnum.EntryProcCancNFe)
                cabVersionColumn = "CABVERSIONCANCELING";
            else if (proc == ProcessorEnum.EntrySearchEventsCTe ||
                     proc == ProcessorEnum.EntrySearchEventsCTeOS ||
                     proc == ProcessorEnum.CTeEvent)
                cabVersionColumn = "CABVERSIONEVENT";
            else if (cabVersion == "4.00")
                cabVersionColumn = "CABVERSIONCTESYNCHRONOUS";
            else
                cabVersionColumn = "CABVERSIONRECEIPT";


            // {1} receives a column name and not a parameter, because a bind parameter cannot name
            // a column. {0} receives the provider's parameter prefix, so the same text works with
            // each database provider.
            var sql = @"SELECT
                                CON.ID, CON.NAME, CTERECEIPT, CTERECEIPTLETTER, CTEREGRESS, CTESYNCHRONOUS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEQRCODE,
                                CABVERSIONRECEIPT, CABVERSIONRECEIPTLETTER, CABVERSIONREGRESS, CABVERSIONCTESYNCHRONOUS, CABVERSIONCANCELING, 
                                CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS,CABVERSIONQRCODE, CTEEVENT, CABVERSIONEVENT, CTEDFECONSULTATION, CABVERSIONDFECONSULTATION, AMBIENTTYPE, UF, LOTSTOOFFLINE, CONFIGXML,
                                CTESIMPRECEIPT, CABVERSIONRECEIPTCTESIMP
                           FROM TBCTECONNECTION CTE, TBCONNECTION CON
                           WHERE CTE.ID = CON.ID AND
                                 {1} = {0}CABVERSION AND
                                 UF = {0}UF AND
                                 AMBIENTTYPE = {0}AMBIENTTYPE";
            // With prefix p and processor CTeEvent, the version clause becomes "CABVERSIONEVENT =
            // pCABVERSION". The parameter names added below must match these placeholders without
            // their prefix.
            sql = string.Format(sql, dbProvider.DBParameterPrefix(), cabVersionColumn);
            var parms = new DataBaseParameters(dbProvider);
            parms.Add("CABVERSION", cabVersion, ParameterDirection.Input);
            parms.Add("UF", ufCode, ParameterDirection.Input);
            parms.Add("AMBIENTTYPE", ambType, ParameterDirection.Input);
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parms);
            // An empty result returns null rather than an empty object, so callers must check for
            // null.
            if (ds.Tables[0].Rows.Count == 0)
                return null;

            // If the helper returns null, the first matching row is used, so a match is returned
            // even when every candidate is listed as contingency.
            var row = SelectConnectionWhichIsNotContingency(ds.Tables[0].Rows, contingencyConnectionsIds) ?? ds.Tables[0].Rows[0];
            var cte = new CteConnectionVO();
            FillCTeConnection(cte, row);
            return cte;
        }

        /// <summary>
        /// Updates an existing CT-e connection. The shared connection row is written by
        /// UpdateConnection before the type-specific row, and both use objCteConnection.id as the
        /// key.
        /// </summary>
        public void SetCteConnection(CteConnectionVO objCteConnection)
        {
            UpdateConnection(objCteConnection);
            var cSql = @"UPDATE TBCTECONNECTION SET
                        CTERECEIPT = {0}CTERECEIPT,
                        CTERECEIPTLETTER = {0}CTERECEIPTLETTER,
                        CTEREGRESS = {0}CTEREGRESS,
                        CTECANCELING = {0}CTECANCELING,
                        CTECONSULTATION = {0}CTECONSULTATION,
                        CTENULLIFY = {0}CTENULLIFY,
                        CTESTATUS = {0}CTESTATUS,
                        CTEQRCODE = {0}CTEQRCODE,
                        CABVERSIONRECEIPT = {0}CABVERSIONRECEIPT,
                        CABVERSIONRECEIPTLETTER = {0}CABVERSIONRECEIPTLETTER,
                        CABVERSIONREGRESS = {0}CABVERSIONREGRESS,
                        CABVERSIONCANCELING = {0}CABVERSIONCANCELING,
                        CABVERSIONCONSULTATION = {0}CABVERSIONCONSULTATION,
                        CABVERSIONNULLIFY = {0}CABVERSIONNULLIFY,
                        CABVERSIONSTATUS = {0}CABVERSIONSTATUS,
                        CABVERSIONQRCODE = {0}CABVERSIONQRCODE,
                        AMBIENTTYPE = {0}AMBIENTTYPE,
                        UF = {0}UF,
                        LOTSTOOFFLINE = {0}LOTSTOOFFLINE,
                        CONFIGXML = {0}CONFIGXML,
                        CTEEVENT = {0}CTEEVENT,
                        CABVERSIONEVENT = {0}CABVERSIONEVENT,
                        CTEDFECONSULTATION = {0}CTEDFECONSULTATION,
                        CABVERSIONDFECONSULTATION = {0}CABVERSIONDFECONSULTATION,
                        CTESYNCHRONOUS = {0}CTESYNCHRONOUS,
                        CABVERSIONCTESYNCHRONOUS = {0}CABVERSIONCTESYNCHRONOUS,
                        CTESIMPRECEIPT = {0}CTESIMPRECEIPT,
                        CABVERSIONRECEIPTCTESIMP = {0}CABVERSIONRECEIPTCTESIMP
                    WHERE ID = {0}ID";

            // Only the parameter prefix is substituted; every value below is sent as a bound
            // parameter.
            cSql = string.Format(cSql,
                                  dbProvider.DBParameterPrefix());

            var cParms = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // Each name added here must equal one placeholder in cSql. Some property names differ
            // from their columns: CteReceiptEpec fills CTERECEIPTLETTER and cteReceiptEvents fills
            // CTEEVENT.
            cParms.Add("CTERECEIPT", objCteConnection.cteReceipt);
            cParms.Add("CTERECEIPTLETTER", objCteConnection.CteReceiptEpec);
            cParms.Add("CTEREGRESS", objCteConnection.cteRegress);
            cParms.Add("CTECANCELING", objCteConnection.cteCanceling);
            cParms.Add("CTECONSULTATION", objCteConnection.cteConsultation);
            cParms.Add("CTENULLIFY", objCteConnection.cteNullify);
            cParms.Add("CTESTATUS", objCteConnection.cteStatus);
            cParms.Add("CTEQRCODE", objCteConnection.cteQrcode);
            cParms.Add("CABVERSIONRECEIPT", objCteConnection.CabReceipt);
            cParms.Add("CABVERSIONRECEIPTLETTER", objCteConnection.CabReceiptEpec);
            cParms.Add("CABVERSIONREGRESS", objCteConnection.CabRegress);
            cParms.Add("CABVERSIONCANCELING", objCteConnection.CabCanceling);
            cParms.Add("CABVERSIONCONSULTATION", objCteConnection.CabConsultation);
            cParms.Add("CABVERSIONNULLIFY", objCteConnection.CabNullify);
            cParms.Add("CABVERSIONSTATUS", objCteConnection.CabStatus);
            cParms.Add("CABVERSIONQRCODE", objCteConnection.CabQrcode);
            cParms.Add("AMBIENTTYPE", objCteConnection.ambientType);
            cParms.Add("UF", objCteConnection.uf);
            cParms.Add("LOTSTOOFFLINE", objCteConnection.NumberLotsToOffline);
            // CONFIGXML is not a property of the object; it is built from it by
            // EncodeCTeConnectionConfigXml on every update.
            cParms.Add("CONFIGXML", EncodeCTeConnectionConfigXml(objCteConnection));
            cParms.Add("CTEEVENT", objCteConnection.cteReceiptEvents);
            cParms.Add("CABVERSIONEVENT", objCteConnection.CabReceiptEvents);
            cParms.Add("CTEDFECONSULTATION", objCteConnection.cteDFeConsultation);
            cParms.Add("CABVERSIONDFECONSULTATION", objCteConnection.CabDFeConsultation);
            cParms.Add("CTESYNCHRONOUS", objCteConnection.CteSynchronous);
            cParms.Add("CABVERSIONCTESYNCHRONOUS", objCteConnection.CabSynchronous);
            cParms.Add("CTESIMPRECEIPT", objCteConnection.CteSimpReceipt);
            cParms.Add("CABVERSIONRECEIPTCTESIMP", objCteConnection.CabVersionReceiptCTeSimp);
            // ID is the WHERE key, so an id with no TBCTECONNECTION row updates nothing and raises
            // no error here.
            cParms.Add("ID", objCteConnection.id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cSql, cParms, false);
        }

        /// <summary>
        /// Deletes a CT-e connection only when no usage is found. Checks run in this order:
        /// processes, link components, destination consultations and Entry CTe jobs, job SVC
        /// references, the TYPE = 4 parameters XML, and finally the ENTRYXML of every job. The
        /// first check that finds a usage throws, and nothing is deleted.
        /// </summary>
        public void RemoveCteConnection(int id)
        {
            // Throws when any TBPROCESS row references the connection, so the later checks never
            // run in that case.
            VerifyExistProcess(id);
            var sql = "SELECT COUNT(OUTPUTID) FROM TBNDDLINKCOMPONENT WHERE OUTPUTID = " + id;
            var count = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);
            // The scalar is compared through its string form, so a count returned as either an
            // integer or a decimal zero passes the same test.
            if (count.ToString() == "0")
            {
                // Checa se a a conexão está cadastrada no entrada da consulta do destinatario
                CheckCTeConnectionAreInEntryJob(id);

                // SVCCONNECTIONID is a job's reference to this connection as its SVC connection.
                sql = "SELECT COUNT(SVCCONNECTIONID) FROM TBNDDJOB WHERE SVCCONNECTIONID = " + id;
                count = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);
                if (count.ToString() == "0")
                {
                    // Checa se a conexão está sendo usada pelo EntryCTeJob
                    sql = "SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 4";
                    var result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);
                    // A missing TYPE = 4 row (null result) counts as "not linked". Matching uses
                    // the full tag, so for id 5 the check looks for
                    // "<SVCRSConnectionId>5</SVCRSConnectionId>" and a stored 15 does not match.
                    if (result == null || !(result.ToString().Contains("<SVCRSConnectionId>" + id + "</SVCRSConnectionId>") ||
                        result.ToString().Contains("<SVCSPConnectionId>" + id + "</SVCSPConnectionId>")))
                    {
                        // result was typed by the scalar call above, so the DataSet stored into it
                        // has to be cast back in the loop.
                        sql = "SELECT ENTRYXML FROM TBNDDJOB WHERE ENTRYXML IS NOT NULL";
                        result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

                        foreach (DataRow dr in ((DataSet)result).Tables[0].Rows)
                        {
                            var entryXml = dr["ENTRYXML"].ToString();

                            // Unlike CheckCTeConnectionAreInEntryJob, this scan covers the
                            // ENTRYXML of every job kind and also looks for the SVC tags.
                            if (entryXml.Contains("<SVCRSConnectionId>" + id + "</SVCRSConnectionId>") ||
                                entryXml.Contains("<SVCSPConnectionId>" + id + "</SVCSPConnectionId>"))
                                throw new BusinessException("A Conexão não pode ser excluída pois está vinculada a um Entry CTe Job.");

                            if (entryXml.Contains("<CTeConnectionDFeID>" + id + "</CTeConnectionDFeID>"))
                                throw new BusinessException("A Conexão não pode ser excluída pois está vinculada a um Entry CTe Job.");
                        }

                        // RemoveConnections runs before the TBCTECONNECTION delete. Both calls
                        // share dbTransaction, so they commit or roll back together with the
                        // caller's transaction.
                        RemoveConnections(new int[] { id });
                        sql = "DELETE FROM TBCTECONNECTION WHERE ID = " + id;
                        DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
                    }
                    else
                        throw new BusinessException("A Conexão não pode ser excluída pois está vinculada a um Documento de Entrada.");
                }
                else
                    throw new BusinessException("A Conexão não pode ser excluída pois está vinculada a um TORRELIOJob.");
            }
            else
                throw new BusinessException("A Conexão não pode ser excluída pois está ligada a um TORRELIOJob.");
        }

        /// <summary>
        /// Throws when the connection is used by a destination-document consultation or named in
        /// the CTeConnectionDFeID tag of an EntryCTe job; returns normally otherwise.
        /// </summary>
        private void CheckCTeConnectionAreInEntryJob(int id)
        {
            var sql = "SELECT COUNT(ID) FROM TBDESTCONSULTATION WHERE CONNECTIONID = " + id;
            var count = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);
            if (count.ToString() != "0")
                throw new BusinessException("A Conexão não pode ser excluída pois está vinculada a uma consulta de documentos destinados.");

            // The job kind is inlined as the integer value of TorrelioJobType.EntryCTe.
            var selectEntryCteJob = string.Format("SELECT ENTRYXML FROM TBNDDJOB WHERE KIND = {0}", ((int)TorrelioJobType.EntryCTe));

            var result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectEntryCteJob);

            foreach (DataRow row in result.Tables[0].Rows)
            {
                // Null and empty ENTRYXML values are skipped, so jobs without XML never block
                // deletion.
                if (!row.IsNull("ENTRYXML"))
                {
                    string entryXml = row["ENTRYXML"].ToString();
                    if (!string.IsNullOrEmpty(entryXml))
                    {
                        if (entryXml.IndexOf(string.Format("<CTeConnectionDFeID>{0}</CTeConnectionDFeID>", id)) != -1)
                            throw new BusinessException("A Conexão não pode ser excluída pois está ligada a um Entry CTe Job.");
                    }
                }
            }
        }

        /// <summary>
        /// Public guard, also called at the start of RemoveCteConnection. It throws when at least
        /// one TBPROCESS row points at the connection and has no other effect.
        /// </summary>
        public void VerifyExistProcess(int connectionId)
        {
            var selectProcess = "SELECT COUNT(CONNECTIONID) FROM TBPROCESS WHERE CONNECTIONID = " + connectionId;
            var countProcess = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, selectProcess);
            if (countProcess.ToString() != "0")
            {
                throw new BusinessException("A Conexão não pode ser excluída pois existem processos atrelados a ela.");
            }

        }

        /// <summary>
        /// Returns the raw joined rows for all CT-e connections. Some columns are aliased: CTEEVENT
        /// comes back as CTERECEIPTEVENTS and CABVERSIONDFECONSULTATION as CABDFECONSULTATION, so
        /// readers of this DataSet must use the alias names.
        /// </summary>
        public DataSet FindAllCteConnections()
        {
            const string cSql = @"
                select
                    con.id as ID,
                    con.name as NAME,
                    cte.CTERECEIPT as CTERECEIPT,
                    cte.CTERECEIPTLETTER as CTERECEIPTLETTER,
                    cte.CTEREGRESS as CTEREGRESS,
                    cte.CTECANCELING as CTECANCELING,
                    cte.CTECONSULTATION as CTECONSULTATION,
                    cte.CTENULLIFY as CTENULLIFY,
                    cte.CTESTATUS as CTESTATUS,
                    cte.CTEQRCODE as CTEQRCODE,
                    cte.CTEEVENT as CTERECEIPTEVENTS,
                    cte.CTEDFECONSULTATION as CTEDFECONSULTATION,
                    cte.cabversionreceipt as CABVERSIONRECEIPT,
                    cte.cabversionreceiptletter as CABVERSIONRECEIPTLETTER,
                    cte.cabversionregress as CABVERSIONREGRESS,
                    cte.cabversioncanceling as CABVERSIONCANCELING,
                    cte.cabversionconsultation as CABVERSIONCONSULTATION,
                    cte.cabversionnullify as CABVERSIONNULLIFY,
                    cte.cabversionstatus as CABVERSIONSTATUS,
                    cte.cabversionqrcode as CABVERSIONQRCODE,
                    cte.CABVERSIONEVENT as CABVERSIONEVENT,
                    cte.CABVERSIONDFECONSULTATION as CABDFECONSULTATION,
                    cte.CTESYNCHRONOUS as CTESYNCHRONOUS,
                    cte.CABVERSIONCTESYNCHRONOUS as CABVERSIONCTESYNCHRONOUS,
                    cte.CTESIMPRECEIPT as CTESIMPRECEIPT,
                    cte.CABVERSIONRECEIPTCTESIMP as CABVERSIONRECEIPTCTESIMP,
                    cte.ambienttype as AMBIENTTYPE,
                    cte.uf as UF,
                    cte.lotstooffline as LOTSTOOFFLINE,
                    cte.configxml as configxml,
                    cte.CTESIMPRECEIPT as CTESIMPRECEIPT,
                    cte.CABVERSIONRECEIPTCTESIMP as CABVERSIONRECEIPTCTESIMP
                from
                    tbconnection con,  tbcteconnection cte
                where
                    con.id = cte.id";

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cSql);
        }
        #endregion

        #region MDFe
        /// <summary>
        /// Creates an MDF-e connection in two steps. AddConnection writes the shared row, and its
        /// return value is stored in objMdfeConnection.id before the TBMDFECONNECTION insert uses
        /// it. The caller's object therefore carries the new id afterwards.
        /// </summary>
        public void AddMdfeConnection(MdfeConnectionVO objMdfeConnection)
        {
            objMdfeConnection.id = AddConnection(objMdfeConnection);
            var sql = @"INSERT INTO TBMDFECONNECTION
                    (ID, MDFERECEIPT, MDFEEVENT, MDFEREGRESS, MDFECONSULTATION,
                    MDFESTATUS,MDFEQRCODE, MDFEDFECONSULTATION, CABVERSIONRECEIPT,CABVERSIONEVENT,
                    CABVERSIONREGRESS, CABVERSIONCONSULTATION, CABVERSIONSTATUS,CABVERSIONQRCODE,AMBIENTTYPE, UF,
                    LOTSTOOFFLINE, CONFIGXML,MDFECONSULTNOTCLOSED,CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION,MDFESYNCHRONOUS,
                    CABVERSIONMDFESYNCHRONOUS)
                  VALUES
                    ({0}ID, {0}MDFERECEIPT, {0}MDFEEVENT, {0}MDFEREGRESS, {0}MDFECONSULTATION,
                    {0}MDFESTATUS,{0}MDFEQRCODE, {0}MDFEDFECONSULTATION, {0}CABVERSIONRECEIPT,{0}CABVERSIONEVENT,
                    {0}CABVERSIONREGRESS, {0}CABVERSIONCONSULTATION, {0}CABVERSIONSTATUS,{0}CABVERSIONQRCODE,
                    {0}AMBIENTTYPE, {0}UF, {0}LOTSTOOFFLINE, {0}CONFIGXML, {0}MDFECONSULTNOTCLOSED, {0}CABVERSIONCONSULTNOTCLOSED, 
                    {0}CABVERSIONDFECONSULTATION,{0}MDFESYNCHRONOUS,{0}CABVERSIONMDFESYNCHRONOUS)";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            // Every placeholder in the INSERT has a matching parameter below. MdfeConsultDFe fills
            // MDFEDFECONSULTATION and CabEvents fills CABVERSIONEVENT.
            var parms = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parms.Add("ID", objMdfeConnection.id);
            parms.Add("MDFERECEIPT", objMdfeConnection.MdfeReceipt);
            parms.Add("MDFEEVENT", objMdfeConnection.MdfeEvent);
            parms.Add("MDFEREGRESS", objMdfeConnection.MdfeRegress);
            parms.Add("MDFECONSULTATION", objMdfeConnection.MdfeConsultation);
            parms.Add("MDFESTATUS", objMdfeConnection.MdfeStatus);
            parms.Add("MDFEQRCODE", objMdfeConnection.MdfeQrcode);
            parms.Add("MDFEDFECONSULTATION", objMdfeConnection.MdfeConsultDFe);
            parms.Add("CABVERSIONRECEIPT", objMdfeConnection.CabReceipt);
            parms.Add("CABVERSIONEVENT", objMdfeConnection.CabEvents);
            parms.Add("CABVERSIONREGRESS", objMdfeConnection.CabRegress);
            parms.Add("CABVERSIONCONSULTATION", objMdfeConnection.CabConsultation);
            parms.Add("CABVERSIONSTATUS", objMdfeConnection.CabStatus);
            parms.Add("CABVERSIONQRCODE", objMdfeConnection.CabQrcode);
            parms.Add("AMBIENTTYPE", objMdfeConnection.AmbientType);
            parms.Add("UF", objMdfeConnection.Uf);
            parms.Add("LOTSTOOFFLINE", objMdfeConnection.NumberLotsToOffline);
            // As with CT-e, CONFIGXML is derived from the object by EncodeMDFeConnectionConfigXml
            // rather than stored as a property.
            parms.Add("CONFIGXML", EncodeMDFeConnectionConfigXml(objMdfeConnection));
            parms.Add("MDFECONSULTNOTCLOSED", objMdfeConnection.MdfeConsultNotClosed);
            parms.Add("CABVERSIONCONSULTNOTCLOSED", objMdfeConnection.CabConsultNotClosed);
            parms.Add("CABVERSIONDFECONSULTATION", objMdfeConnection.CabConsultDFe);
            parms.Add("MDFESYNCHRONOUS", objMdfeConnection.MdfeSynchronous);
            parms.Add("CABVERSIONMDFESYNCHRONOUS", objMdfeConnection.CabSynchronous);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parms, false);
        }

        /// <summary>
        /// Loads one MDF-e connection, with its name from TBCONNECTION, by id. Returns null when no
        /// row has that id.
        /// </summary>
        public MdfeConnectionVO FindMDFeByCode(int id)
        {
            const string sql = @"SELECT
                                CON.ID,
                                CON.NAME,

                                MDFERECEIPT, 
                                MDFEEVENT,

                                MDFEREGRESS, 
                                MDFECONSULTATION,

                                MDFESTATUS, 
                                MDFEQRCODE, 

                                MDFEDFECONSULTATION,
                                CABVERSIONRECEIPT,

                                CABVERSIONEVENT, 
                                CABVERSIONREGRESS,

                                CABVERSIONCONSULTATION,
                                CABVERSIONSTATUS,

                                CABVERSIONQRCODE,
                                AMBIENTTYPE,

                                UF,
                                LOTSTOOFFLINE,

                                CONFIGXML,
                                MDFECONSULTNOTCLOSED,

                                CABVERSIONCONSULTNOTCLOSED,
                                CABVERSIONDFECONSULTATION,

                                MDFESYNCHRONOUS,
                                CABVERSIONMDFESYNCHRONOUS

                           FROM 
                                TBMDFECONNECTION MDFE,
                                TBCONNECTION CON
                           WHERE 
                                 MDFE.ID = CON.ID AND
                                 MDFE.ID = {0}ID";
            // Only the parameter prefix goes into the SQL text; the id itself is bound.
            var cSql = string.Format(sql, dbProvider.DBParameterPrefix());

            var parms = new DataBaseParameters(dbProvider);
            parms.Add("ID", id);

            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cSql, parms);
            if (ds.Tables[0].Rows.Count == 0)
                return null;

            var mdfe = new MdfeConnectionVO();
            FillMDFeConnection(mdfe, ds.Tables[0].Rows[0]);
            return mdfe;
        }

        /// <summary>
        /// Returns TBMDFECONNECTION rows without joining TBCONNECTION, so there is no NAME column.
        /// These rows cannot go through FillMDFeConnection, which reads NAME.
        /// </summary>
        public DataSet GetMdfeConnection(int id)
        {
            var cSql = @"SELECT
                                ID, MDFERECEIPT, MDFEEVENT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEQRCODE, MDFEDFECONSULTATION,
                                CABVERSIONRECEIPT, CABVERSIONEVENT,CABVERSIONREGRESS, CABVERSIONCONSULTATION,
                                CABVERSIONSTATUS, CABVERSIONQRCODE, AMBIENTTYPE, UF, LOTSTOOFFLINE, MDFESYNCHRONOUS, CABVERSIONMDFESYNCHRONOUS, CONFIGXML, MDFECONSULTNOTCLOSED, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION
                            FROM TBMDFECONNECTION";

            var wSql = string.Empty;
            // A filter is added only when id differs from InitField.iNumberOpt; otherwise every
            // row in the table is returned.
            if (id != InitField.iNumberOpt)
            {
                wSql += "AND ID = " + id + " ";
            }

            // Each filter starts with "AND ", and Substring(4) removes it. For id 7, wSql is "AND
            // ID = 7 " and the query ends with " WHERE ID = 7 ".
            cSql += wSql.Length > 0 ? " WHERE " + wSql.Substring(4) : string.Empty;
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cSql);
        }

        /// <summary>
        /// Builds one value object per row from FindAllMdfeConnections; an empty result gives an
        /// empty list, never null.
        /// </summary>
        public List<MdfeConnectionVO> GetAllMdfeConnections()
        {
            var connections = new List<MdfeConnectionVO>();
            var result = FindAllMdfeConnections();

            foreach (DataRow row in result.Tables[0].Rows)
            {
                var conn = new MdfeConnectionVO();
                FillMDFeConnection(conn, row);
                connections.Add(conn);
            }

            return connections;
        }
        /// <summary>
        /// Same pattern as GetAllMdfeConnections, using the rows from FindAllCteConnections.
        /// </summary>
        public List<CteConnectionVO> GetAllCteConnections()
        {
            var connections = new List<CteConnectionVO>();
            var result = FindAllCteConnections();

            foreach (DataRow row in result.Tables[0].Rows)
            {
                var conn = new CteConnectionVO();
                FillCTeConnection(conn, row);
                connections.Add(conn);
            }

            return connections;
        }

        /// <summary>
        /// Copies one joined row into the object. Direct (string) casts throw InvalidCastException
        /// on DBNull, so NAME, MDFECONSULTATION, MDFESTATUS and CABVERSIONCONSULTATION must be
        /// non-null. Columns read through Convert.ToString turn DBNull into an empty string, and
        /// the explicit DBNull checks do the same.
        /// </summary>
        private void FillMDFeConnection(MdfeConnectionVO mdfe, DataRow row)
        {
            // The lowercase "id" still finds the ID column, because DataTable column lookup falls
            // back to a case-insensitive match.
            mdfe.id = Convert.ToInt32(row["id"]);
            mdfe.name = (string)row["NAME"];
            mdfe.MdfeReceipt = Convert.ToString(row["MDFERECEIPT"]);
            mdfe.MdfeEvent = Convert.ToString(row["MDFEEVENT"]);
            mdfe.MdfeRegress = Convert.ToString(row["MDFEREGRESS"]);
            mdfe.MdfeConsultation = (string)row["MDFECONSULTATION"];
            mdfe.MdfeStatus = (string)row["MDFESTATUS"];
            mdfe.MdfeQrcode = row["MDFEQRCODE"] is DBNull ? string.Empty : (string)row["MDFEQRCODE"];
            mdfe.CabReceipt = Convert.ToString(row["CABVERSIONRECEIPT"]);
            mdfe.CabEvents = Convert.ToString(row["CABVERSIONEVENT"]);
            mdfe.CabRegress = Convert.ToString(row["CABVERSIONREGRESS"]);
            mdfe.CabConsultation = (string)row["CABVERSIONCONSULTATION"];
            mdfe.CabStatus = row["CABVERSIONSTATUS"] is DBNull ? string.Empty : (string)row["CABVERSIONSTATUS"];
            mdfe.CabQrcode = row["CABVERSIONQRCODE"] is DBNull ? string.Empty : (string)row["CABVERSIONQRCODE"];
            // Convert.ToInt32 throws on DBNull, so AMBIENTTYPE and UF must be set on every row
            // read here.
            mdfe.AmbientType = Convert.ToInt32(row["AMBIENTTYPE"]);
            mdfe.Uf = Convert.ToInt32(row["UF"]);

            // A null LOTSTOOFFLINE leaves NumberLotsToOffline at the value the object already
            // holds rather than setting it to zero.
            if (!row.IsNull("LOTSTOOFFLINE"))
                mdfe.NumberLotsToOffline = Convert.ToInt32(row["LOTSTOOFFLINE"]);

            // A null CONFIGXML reaches the decoder as an empty string, not as null.
            DecodeMDFeConnectionConfigXml(Convert.ToString(row["CONFIGXML"]), mdfe);
            // These columns may be null; a null becomes an empty string.
            mdfe.CabConsultNotClosed = (row["CABVERSIONCONSULTNOTCLOSED"] == DBNull.Value ? string.Empty : (string)row["CABVERSIONCONSULTNOTCLOSED"]);
            mdfe.MdfeConsultNotClosed = (row["MDFECONSULTNOTCLOSED"] == DBNull.Value ? string.Empty : (string)row["MDFECONSULTNOTCLOSED"]);
            mdfe.CabConsultDFe = (row["CABVERSIONDFECONSULTATION"] == DBNull.Value ? string.Empty : (string)row["CABVERSIONDFECONSULTATION"]);
            mdfe.MdfeConsultDFe = (row["MDFEDFECONSULTATION"] == DBNull.Value ? string.Empty : (string)row["MDFEDFECONSULTATION"]);
            mdfe.MdfeSynchronous = (row["MDFESYNCHRONOUS"] == DBNull.Value ? string.Empty : (string)row["MDFESYNCHRONOUS"]);
            mdfe.CabSynchronous = (row["CABVERSIONMDFESYNCHRONOUS"] == DBNull.Value ? string.Empty : (string)row["CABVERSIONMDFESYNCHRONOUS"]);
        }
        /// <summary>
        /// Loads one MDF-e connection by id with the same columns as FindMDFeByCode, and also
        /// returns null when no row matches.
        /// </summary>
        public MdfeConnectionVO FindMdfeByCode(int id)
        {
            const string cSql = @"SELECT
                                CON.ID,CON.NAME, MDFERECEIPT, MDFEEVENT, MDFEREGRESS, MDFECONSULTATION, MDFESTATUS, MDFEQRCODE, MDFEDFECONSULTATION,
                                CABVERSIONRECEIPT, CABVERSIONEVENT, CABVERSIONREGRESS, CABVERSIONCONSULTATION,
                                 CABVERSIONSTATUS, CABVERSIONQRCODE, AMBIENTTYPE, UF, LOTSTOOFFLINE, CONFIGXML, MDFECONSULTNOTCLOSED, CABVERSIONCONSULTNOTCLOSED, CABVERSIONDFECONSULTATION, MDFESYNCHRONOUS, CABVERSIONMDFESYNCHRONOUS
                           FROM TBMDFECONNECTION MDFE, TBCONNECTION CON
                           WHERE MDFE.ID = CON.ID AND
                                 MDFE.ID = {0}ID";
            var sql = string.Format(cSql, dbProvider.DBParameterPrefix());

            var parms = new DataBaseParameters(dbProvider);
            parms.Add("ID", id);

            // Only the first row is used; ID is the join key, so at most one row is expected.
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parms);
            if (ds.Tables[0].Rows.Count == 0)
                return null;

            var mdfe = new MdfeConnectionVO();
            FillMDFeConnection(mdfe, ds.Tables[0].Rows[0]);
            return mdfe;
        }
        #endregion
    }
}
