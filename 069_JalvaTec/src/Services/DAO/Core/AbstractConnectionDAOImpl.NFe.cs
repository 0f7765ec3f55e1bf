/*
 * Reads, writes and deletes NF-e connection records and picks MDF-e connections, as one part of a
 * connection DAO whose other parts share the same dbConnection, dbTransaction and dbProvider
 * fields. Each query is built as SQL text, the provider's parameter prefix is put into the {0}
 * placeholders, and the text is run through DataBaseHelper. NF-e rows become an NfeConnectionVO
 * through FillNFeConnection, and SetNfeConnection writes the same columns back. The lookups by CAB
 * version, UF and ambient type can match several rows, so they prefer the first row whose ID is
 * not among the given contingency IDs and otherwise take the first row. RemoveNfeConnection
 * deletes only after every check in its chain passes without throwing.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Linq;
using JalvaTec.Services.Cache.SVCConnectionsCacheManager;
using JalvaTec.eForms.VO;
using static JalvaTec.Services.Cache.SVCConnectionsCacheManager.SVCCacheManager;
using JalvaTec.Services.Util;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractConnectionDAOImpl : AbstractDAOImpl, IConnectionDAO, IDatabaseDAO
    {
        #region Private methods
        /// <summary>
        /// Copies one row from the join of TBNFECONNECTION and TBCONNECTION into an existing
        /// NfeConnectionVO. Every NF-e lookup here uses it, so each of their SELECT lists must
        /// carry these columns. Convert.ToString turns a DBNull cell into an empty string, but
        /// Convert.ToInt32 throws on DBNull, so ID, AMBIENTTYPE and UF must be non-null in any row
        /// passed in.
        /// </summary>
        private void FillNFeConnection(NfeConnectionVO nfe, DataRow row)
        {
            // When no column has this exact name, DataRow lookup falls back to a case-insensitive
            // match, which is how "id" reaches the ID column selected as CON.ID.
            nfe.id = Convert.ToInt32(row["id"]);
            nfe.name = (Convert.ToString(row["NAME"]));
            nfe.nfeReceipt = (Convert.ToString(row["NFERECEIPT"]));
            nfe.nfeRegress = (Convert.ToString(row["NFEREGRESS"]));
            nfe.nfeCanceling = (Convert.ToString(row["NFECANCELING"]));
            nfe.nfeConsultation = (Convert.ToString(row["NFECONSULTATION"]));
            nfe.nfeNullify = (Convert.ToString(row["NFENULLIFY"]));
            nfe.nfeStatus = (Convert.ToString(row["NFESTATUS"]));
            nfe.CabReceipt = (Convert.ToString(row["CABVERSIONRECEIPT"]));
            nfe.CabRegress = (Convert.ToString(row["CABVERSIONREGRESS"]));
            nfe.CabCanceling = (Convert.ToString(row["CABVERSIONCANCELING"]));
            nfe.CabConsultation = (Convert.ToString(row["CABVERSIONCONSULTATION"]));
            nfe.CabNullify = (Convert.ToString(row["CABVERSIONNULLIFY"]));
            nfe.CabStatus = (Convert.ToString(row["CABVERSIONSTATUS"]));
            nfe.NFeEvents = (Convert.ToString(row["NFEEVENT"]));
            nfe.CabEvents = (Convert.ToString(row["CABVERSIONEVENT"]));
            nfe.NfeRegisterConsult = (Convert.ToString(row["NFEREGISTERCONSULT"]));
            nfe.CabRegisterConsult = (Convert.ToString(row["CABVERSIONREGISTERCONSULT"]));
            nfe.NFeDFeConsultation = (Convert.ToString(row["NFEDFECONSULTATION"]));
            nfe.CabDFeConsultation = (Convert.ToString(row["CABVERSIONDFECONSULTATION"]));
            nfe.NfeRecopi = (Convert.ToString(row["NFERECOPI"]));
            nfe.ambientType = Convert.ToInt32(row["AMBIENTTYPE"]);
            nfe.NFeCheckout = (Convert.ToString(row["NFECHECKOUT"]));
            nfe.CabCheckout = (Convert.ToString(row["CABCHECKOUT"]));
            nfe.NFeCancelCheckout = (Convert.ToString(row["NFECANCELCHECKOUT"]));
            nfe.CabCancelCheckout = (Convert.ToString(row["CABCANCELCHECKOUT"]));
            nfe.uf = Convert.ToInt32(row["UF"]);
            // LOTSTOOFFLINE may be null. In that case the conversion is skipped and
            // NumberLotsToOffline keeps whatever value the object already had.
            if (!row.IsNull("LOTSTOOFFLINE"))
                nfe.NumberLotsToOffline = Convert.ToInt32(row["LOTSTOOFFLINE"]);

            // The column must exist and hold a non-null value, so a result set without ACTIVEDSVRS
            // leaves IsSVRSEnabled unchanged. Any positive number reads as true: 1 gives true and
            // 0 gives false, which matches the 1 or 0 that SetNfeConnection writes.
            if (row.Table.Columns.Contains("ACTIVEDSVRS") && !row.IsNull("ACTIVEDSVRS"))
                nfe.IsSVRSEnabled = Convert.ToInt32(row["ACTIVEDSVRS"]) > 0;

            // Runs after the column fields are set and receives the raw CONFIGXML text, which is
            // an empty string when the cell is null. SetNfeConnection produces this text with
            // EncodeNFeConnectionConfigXml.
            DecodeNFeConnectionConfigXml(Convert.ToString(row["CONFIGXML"]), nfe);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Adds one TBSEFAZSTATUS row that records a status value and a certificate name against a
        /// connection ID and name. All four values go in as bound parameters.
        /// </summary>
        public void InsertConnectionStatus(long connectionID, string certName, int status, string connectionName)
        {
            string sqlCommand =
             @"INSERT INTO TBSEFAZSTATUS
                    (CONNECTIONID, CONNECTIONNAME, CERTNAME, STATUS)
                  VALUES
                    ({0}CONNECTIONID, {0}CONNECTIONNAME, {0}CERTNAME, {0}STATUS)";
            // Each {0} becomes the provider's parameter prefix, so with a prefix such as ':' the
            // VALUES list reads :CONNECTIONID, :CONNECTIONNAME and so on. The names passed to
            // parameters.Add below must match these placeholder names.
            sqlCommand = string.Format(sqlCommand, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("CONNECTIONID", connectionID);
            parameters.Add("CONNECTIONNAME", connectionName);
            parameters.Add("CERTNAME", certName);
            parameters.Add("STATUS", status);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand, parameters, false);
        }

        /// <summary>
        /// Loads one NF-e connection by ID from the join of TBNFECONNECTION and TBCONNECTION.
        /// Returns null when no row matches.
        /// </summary>
        public NfeConnectionVO FindNfeByCode(int id)
        {
            String query = @"SELECT
                                CON.ID,CON.NAME,NFERECEIPT,NFEREGRESS,NFECANCELING,NFECONSULTATION,NFENULLIFY,NFESTATUS,CABVERSIONRECEIPT,
                                CABVERSIONREGRESS,CABVERSIONCANCELING, CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,
                                AMBIENTTYPE, UF, LOTSTOOFFLINE, CONFIGXML, NFEEVENT, CABVERSIONEVENT,
                                NFEREGISTERCONSULT,CABVERSIONREGISTERCONSULT, NFEDFECONSULTATION, CABVERSIONDFECONSULTATION, NFERECOPI,
                                NFECHECKOUT, CABCHECKOUT,  NFECANCELCHECKOUT,  CABCANCELCHECKOUT, ACTIVEDSVRS

                           FROM TBNFECONNECTION NFE, TBCONNECTION CON
                           WHERE NFE.ID = CON.ID AND
                                 NFE.ID = {0}ID";

            query = String.Format(query, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("ID", id);
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            // Callers must handle null here rather than an empty object. If several rows came
            // back, only the first would be used.
            if (dataSet.Tables[0].Rows.Count == 0)
                return null;

            NfeConnectionVO nfe = new NfeConnectionVO();

            FillNFeConnection(nfe, dataSet.Tables[0].Rows[0]);

            return nfe;

        }

        /// <summary>
        /// Returns the connection ID from a TBPROCESS row for the given log document whose KIND is
        /// one of the kinds from GetNFeManifestationProcessKinds. Returns 0 when no such row has a
        /// non-null CONNECTIONID, so callers read 0 as "no connection".
        /// </summary>
        public virtual int FindNfeConnectionByLogDocId(long logDocId)
        {
            // logDocId and the kind list are written into the text directly, and both are numbers
            // here. TOP 1 has no ORDER BY, so when several rows match, the database decides which
            // one is returned.
            string query = $"SELECT TOP 1 (CONNECTIONID) FROM TBPROCESS WHERE LOGDOCID = {logDocId} AND KIND IN ({GetNFeManifestationProcessKinds()}) AND CONNECTIONID IS NOT NULL";

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);

            if (dataSet.Tables[0].Rows.Count == 0)
                return 0;

            DataRow row = dataSet.Tables[0].Rows[0];
            // The value is parsed from its string form, so a CONNECTIONID outside int range throws
            // here.
            int connectionId = int.Parse(row["CONNECTIONID"].ToString());
            return connectionId;
        }

        /// <summary>
        /// Builds the comma-separated body of a SQL IN list from twelve ProcessorEnum members,
        /// using each member's GetHashCode as its number. The last member is appended without a
        /// comma, so the text has no trailing separator.
        /// </summary>
        public virtual string GetNFeManifestationProcessKinds()
        {
            StringBuilder procKinds = new StringBuilder();
            procKinds.Append(ProcessorEnum.EntryProcNFe.GetHashCode().ToString() + ",");
            procKinds.Append(ProcessorEnum.EntryProcCancNFe.GetHashCode().ToString() + ",");
            procKinds.Append(ProcessorEnum.EntryProcCTe.GetHashCode().ToString() + ",");
            procKinds.Append(ProcessorEnum.EntryProcCTeSimp.GetHashCode().ToString() + ",");
            procKinds.Append(ProcessorEnum.EntryProcCancCTe.GetHashCode().ToString() + ",");
            procKinds.Append(ProcessorEnum.EntryProcCTeOS.GetHashCode().ToString() + ",");
            procKinds.Append(ProcessorEnum.EntryProcMDFe.GetHashCode().ToString() + ",");
            procKinds.Append(ProcessorEnum.MDFeOperationConfirmEvent.GetHashCode().ToString() + ",");
            procKinds.Append(ProcessorEnum.NFeOperationKnowledgeEvent.GetHashCode().ToString() + ",");
            procKinds.Append(ProcessorEnum.NFeOperationConfirmEvent.GetHashCode().ToString() + ",");
            procKinds.Append(ProcessorEnum.NFeOperationNotConfirmedEvent.GetHashCode().ToString() + ",");
            procKinds.Append(ProcessorEnum.NFeOperationUnknownEvent.GetHashCode());
            return procKinds.ToString();
        }

        /// <summary>
        /// Picks an NF-e connection for a CAB version, UF code and ambient type, and proc decides
        /// which CAB column is compared. Connections whose IDs are in contingencyConnectionsIds are
        /// returned only when no other row matches.
        /// </summary>
        public NfeConnectionVO FindNfeByCabUFAmbient(string cabVersion, int ufCode, int ambType, ProcessorEnum proc, params int[] contingencyConnectionsIds)
        {
            string keyCAB = string.Empty;
            string order = string.Empty;

            // Event processors match on the event CAB version. Every other processor matches on
            // the receipt CAB version.
            if (proc == ProcessorEnum.EntrySearchEventsNFe || proc == ProcessorEnum.NFeEvent)
                keyCAB = "CABVERSIONEVENT";
            else
            {
                keyCAB = "CABVERSIONRECEIPT";
                // For a cancel process, a requested "1.07" is looked up as "1.10", so a caller
                // asking for 1.07 receives a connection stored with 1.10.
                if ((proc == ProcessorEnum.EntryProcCancNFe) && (cabVersion == "1.07"))
                    cabVersion = "1.10";
            }

            // Only for this UF code are rows sorted by descending ID, so the fallback first row is
            // the one with the highest ID. For other codes no ORDER BY is added and row order is
            // left to the database.
            if (ufCode == 92)
            {
                order = "ORDER BY ID DESC";
            }


            // {1} is a column name taken from the fixed choices above, so it goes into the text
            // rather than a parameter, and {2} is the optional ORDER BY. Rows whose
            // NFECONSULTATION contains "scan" are left out. Rows with a null NFECONSULTATION are
            // kept by the explicit IS NULL test, because NOT LIKE on null does not evaluate to
            // true.
            String sqlStr = @"SELECT
                                CON.ID,CON.NAME,NFERECEIPT,NFEREGRESS,NFECANCELING, NFECONSULTATION,NFENULLIFY,NFESTATUS,
                                CABVERSIONRECEIPT,CABVERSIONREGRESS,CABVERSIONCANCELING,CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,
                                AMBIENTTYPE, UF, LOTSTOOFFLINE, CONFIGXML, NFEEVENT, CABVERSIONEVENT,
                                NFEREGISTERCONSULT,CABVERSIONREGISTERCONSULT, NFEDFECONSULTATION, CABVERSIONDFECONSULTATION, NFERECOPI,
                                NFECHECKOUT, CABCHECKOUT,  NFECANCELCHECKOUT,  CABCANCELCHECKOUT, ACTIVEDSVRS

                           FROM TBNFECONNECTION NFE, TBCONNECTION CON
                           WHERE NFE.ID = CON.ID AND
                                 {1} = {0}CABVERSION AND
                                 UF = {0}UF AND
                                 AMBIENTTYPE = {0}AMBIENTTYPE AND
                                 (NFECONSULTATION NOT LIKE '%scan%' OR NFECONSULTATION IS NULL) {2}";

            sqlStr = string.Format(sqlStr, dbProvider.DBParameterPrefix(), keyCAB, order);

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("CABVERSION", cabVersion, ParameterDirection.Input);
            parameters.Add("UF", ufCode, ParameterDirection.Input);
            parameters.Add("AMBIENTTYPE", ambType, ParameterDirection.Input);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlStr, parameters);

            if (dataSet.Tables[0].Rows.Count == 0)
                return null;

            // Prefers the first row whose ID is not among the contingency IDs. If every row is one
            // of them, the fallback below takes the first row anyway, so a contingency connection
            // can still be returned.
            var connectionRow = SelectConnectionWhichIsNotContingency(dataSet.Tables[0].Rows, contingencyConnectionsIds);

            if (connectionRow == null)
                connectionRow = dataSet.Tables[0].Rows[0];

            NfeConnectionVO nfe = new NfeConnectionVO();

            FillNFeConnection(nfe, connectionRow);

            return nfe;

        }

        /// <summary>
        /// MDF-e version of the lookup above: it reads TBMDFECONNECTION and fills an
        /// MdfeConnectionVO through FillMDFeConnection. It has no scan filter and never adds an
        /// ORDER BY.
        /// </summary>
        public MdfeConnectionVO FindMdfeByCabUFAmbient(string cabVersion, int ufCode, int ambType, ProcessorEnum proc, params int[] contingencyConnectionsIds)
        {
            string keyCAB = string.Empty;

            // MDF-e events compare against CABVERSIONEVENT. Any other processor compares against
            // CABVERSIONMDFESYNCHRONOUS.
            if (proc == ProcessorEnum.MDFeEvent)
                keyCAB = "CABVERSIONEVENT";
            else
            {
                keyCAB = "CABVERSIONMDFESYNCHRONOUS";
                if ((proc == ProcessorEnum.EntryProcCancNFe) && (cabVersion == "1.07"))
                    cabVersion = "1.10";
            }

            // CON.ID is selected first, as in the NF-e queries, because
            // SelectConnectionWhichIsNotContingency reads the ID by column position.
            String sqlStr = @"SELECT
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
                                MDFESYNCHRONOUS,
                                CABVERSIONMDFESYNCHRONOUS,
                                AMBIENTTYPE, 
                                UF,
                                LOTSTOOFFLINE,
                                CONFIGXML, 
                                MDFECONSULTNOTCLOSED, 
                                CABVERSIONCONSULTNOTCLOSED, 
                                CABVERSIONDFECONSULTATION

                           FROM TBMDFECONNECTION MDFE, TBCONNECTION CON
                           WHERE MDFE.ID = CON.ID AND
                                 {1} = {0}CABVERSION AND
                                 UF = {0}UF AND
                                 AMBIENTTYPE = {0}AMBIENTTYPE";

            sqlStr = string.Format(sqlStr, dbProvider.DBParameterPrefix(), keyCAB);

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("CABVERSION", cabVersion, ParameterDirection.Input);
            parameters.Add("UF", ufCode, ParameterDirection.Input);
            parameters.Add("AMBIENTTYPE", ambType, ParameterDirection.Input);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlStr, parameters);

            if (dataSet.Tables[0].Rows.Count == 0)
                return null;

            // Same contingency preference as the NF-e lookups, with the same fallback to the first
            // row.
            var connectionRow = SelectConnectionWhichIsNotContingency(dataSet.Tables[0].Rows, contingencyConnectionsIds);

            if (connectionRow == null)
                connectionRow = dataSet.Tables[0].Rows[0];

            MdfeConnectionVO mdfe = new MdfeConnectionVO();

            FillMDFeConnection(mdfe, connectionRow);

            return mdfe;

        }

        /// <summary>
        /// Reads the ID from column index 0 rather than by name, so every query passed to it must
        /// select CON.ID first. Returns null when every row's ID passes the IsIn test against the
        /// contingency IDs, and each caller then falls back to the first row.
        /// </summary>
        private DataRow SelectConnectionWhichIsNotContingency(DataRowCollection rows, int[] contingencyConnectionsIds)
        {
            return rows.Cast<DataRow>().FirstOrDefault(r => !Convert.ToInt32(r[0]).IsIn(contingencyConnectionsIds));
        }

        /// <summary>
        /// Busca todos os EntryXML de jobs que já foram executaados pelo Orchestrator.
        /// </summary>
        /// <returns>Retorna uma lista contendo os EntryXML de todos os jobs que já foram executados pelo Orchestrator</returns>
        public List<string> GetEntryXML()
        {
            // The IS NOT NULL filter keeps DBNull out of the result, so each ToString below yields
            // stored XML text rather than an empty string from a null cell.
            string query = "SELECT ENTRYXML FROM TBNDDJOB WHERE KIND = 10 AND ENTRYXML IS NOT NULL";

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);

            // Rows are added in the order the database returns them. An empty result gives an
            // empty list, not null.
            List<string> dados = new List<string>();
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                dados.Add(row["ENTRYXML"].ToString());
            }

            return dados;
        }

        /// <summary>
        /// Este método busca uma conexão NF-e de saída para uma Entry
        /// </summary>
        /// <param name="cabVersion">Versão do WebService</param>
        /// <param name="ufCode">Código IBGE da UF</param>
        /// <param name="ambType">Tipo de ambiente: homologação (2), produção (1)</param>
        /// <returns>Conexão que habilita o JalvaTec.eForms.Server envia documentos</returns>
        public NfeConnectionVO FindNfeByCabUFAmbient(string cabVersion, int ufCode, int ambType, bool isCancel, params int[] contingencyConnectionsIds)
        {
            // Starts from the cached SVC connection IDs, kept as strings. The two contingency IDs
            // from general settings are then appended, and the whole list is excluded from the
            // search.
            List<String> SVCList = SVCCacheManager.Instance.FindSVCConnections();

            GetGenerallSettingsSVCConfig(SVCList);

            // Joins the IDs into an IN list, so ["5","7"] becomes "5,7". An empty list becomes
            // "0", which keeps the NOT IN clause from being empty.
            string listIds = string.Empty;
            foreach (String connID in SVCList)
                listIds += connID + ",";
            if (listIds.Length > 0)
                listIds = listIds.Remove(listIds.Length - 1);
            else
                listIds = "0";

            string keyCAB = "CABVERSIONRECEIPT";

            // Same 1.07 to 1.10 remap as the ProcessorEnum overload, driven here by isCancel. This
            // overload always compares CABVERSIONRECEIPT.
            if (isCancel && (cabVersion == "1.07"))
                cabVersion = "1.10";
            
            String sqlStr = @"SELECT
                                CON.ID,CON.NAME,NFERECEIPT,NFEREGRESS,NFECANCELING, NFECONSULTATION,NFENULLIFY,NFESTATUS,
                                CABVERSIONRECEIPT,CABVERSIONREGRESS,CABVERSIONCANCELING,CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,
                                AMBIENTTYPE, UF, LOTSTOOFFLINE, CONFIGXML, NFEEVENT, CABVERSIONEVENT,
                                NFEREGISTERCONSULT,CABVERSIONREGISTERCONSULT, NFEDFECONSULTATION, CABVERSIONDFECONSULTATION, NFERECOPI,
                                NFECHECKOUT, CABCHECKOUT,  NFECANCELCHECKOUT,  CABCANCELCHECKOUT, ACTIVEDSVRS


                           FROM TBNFECONNECTION NFE, TBCONNECTION CON
                           WHERE NFE.ID = CON.ID AND
                                 NFE.ID NOT IN ({2}) AND
                                 {1} = {0}CABVERSION AND
                                 UF = {0}UF AND
                                 AMBIENTTYPE = {0}AMBIENTTYPE";

            // The ID list is written into the text at {2}. CAB version, UF and ambient type are
            // bound as parameters.
            sqlStr = string.Format(sqlStr, dbProvider.DBParameterPrefix(), keyCAB, listIds);

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("CABVERSION", cabVersion, ParameterDirection.Input);
            parameters.Add("UF", ufCode, ParameterDirection.Input);
            parameters.Add("AMBIENTTYPE", ambType, ParameterDirection.Input);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlStr, parameters);

            if (dataSet.Tables[0].Rows.Count == 0)
                return null;

            // SVC IDs are already excluded by the query. This step applies only the caller's
            // contingency IDs, with the same fallback to the first row.
            var connectionRow = SelectConnectionWhichIsNotContingency(dataSet.Tables[0].Rows, contingencyConnectionsIds);

            if (connectionRow == null)
                connectionRow = dataSet.Tables[0].Rows[0];

            NfeConnectionVO nfe = new NfeConnectionVO();

            FillNFeConnection(nfe, connectionRow);

            return nfe;

        }

        /// <summary>
        /// Returns the first NF-e connection with this fixed UF code and ACTIVEDSVRS equal to 1 for
        /// the given ambient type, or null if there is none. There is no ORDER BY, so with several
        /// matches the database's order decides.
        /// </summary>
        public NfeConnectionVO FindNfeSVRSByAmbient(int ambType)
        {
            String query = @"SELECT
                                CON.ID,CON.NAME,NFERECEIPT,NFEREGRESS,NFECANCELING, NFECONSULTATION,NFENULLIFY,NFESTATUS,
                                CABVERSIONRECEIPT,CABVERSIONREGRESS,CABVERSIONCANCELING,CABVERSIONCONSULTATION,CABVERSIONNULLIFY,CABVERSIONSTATUS,
                                AMBIENTTYPE, UF, LOTSTOOFFLINE, CONFIGXML, NFEEVENT, CABVERSIONEVENT,
                                NFEREGISTERCONSULT,CABVERSIONREGISTERCONSULT, NFEDFECONSULTATION, CABVERSIONDFECONSULTATION, NFERECOPI,
                                NFECHECKOUT, CABCHECKOUT,  NFECANCELCHECKOUT,  CABCANCELCHECKOUT, ACTIVEDSVRS

                           FROM TBNFECONNECTION NFE, TBCONNECTION CON
                           WHERE NFE.ID = CON.ID AND
                                 UF = 43 AND
                                 ACTIVEDSVRS = 1 AND
                                 AMBIENTTYPE = {0}AMBIENTTYPE";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("AMBIENTTYPE", ambType, ParameterDirection.Input);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            if (dataSet.Tables[0].Rows.Count == 0)
                return null;

            NfeConnectionVO nfe = new NfeConnectionVO();

            FillNFeConnection(nfe, dataSet.Tables[0].Rows[0]);

            return nfe;

        }

        /// <summary>
        /// Appends the SVCAN and SVCRS connection IDs from GeneralSettings to the list passed in.
        /// It skips blank values, the value "-1" and IDs already present, so neither setting adds a
        /// duplicate. It changes its argument, so the caller's list grows.
        /// </summary>
        private static void GetGenerallSettingsSVCConfig(List<string> SVCList)
        {
            string svcan = GeneralSettings.Instance.ContingencyConfig.SVCANNFeConnectionID.ToString();
            string svcrs = GeneralSettings.Instance.ContingencyConfig.SVCRSNFeConnectionID.ToString();

            // IDs are compared as strings, so "5" and "05" would count as different entries.
            if (!string.IsNullOrWhiteSpace(svcan) && svcan != "-1" && (!SVCList.Contains(svcan)))
                SVCList.Add(svcan);
            if (!string.IsNullOrWhiteSpace(svcrs) && svcrs != "-1" && (!SVCList.Contains(svcrs)))
                SVCList.Add(svcrs);
        }

        /// <summary>
        /// Writes a connection back in two steps: UpdateConnection first, then the NF-e columns of
        /// TBNFECONNECTION for the row with this ID. Both use the same dbConnection and
        /// dbTransaction. The column set matches FillNFeConnection, so a new field needs changes in
        /// both methods.
        /// </summary>
        public void SetNfeConnection(NfeConnectionVO objNfeConnection)
        {
            this.UpdateConnection(objNfeConnection);

            string query = @"UPDATE TBNFECONNECTION SET
                        NFERECEIPT = {0}NFERECEIPT,
                        NFEREGRESS = {0}NFEREGRESS,
                        NFECANCELING = {0}NFECANCELING,
                        NFECONSULTATION = {0}NFECONSULTATION,
                        NFENULLIFY = {0}NFENULLIFY,
                        NFESTATUS = {0}NFESTATUS,
                        CABVERSIONRECEIPT = {0}CABVERSIONRECEIPT,
                        CABVERSIONREGRESS = {0}CABVERSIONREGRESS,
                        CABVERSIONCANCELING = {0}CABVERSIONCANCELING,
                        CABVERSIONCONSULTATION = {0}CABVERSIONCONSULTATION,
                        CABVERSIONNULLIFY = {0}CABVERSIONNULLIFY,
                        CABVERSIONSTATUS = {0}CABVERSIONSTATUS,
                        AMBIENTTYPE = {0}AMBIENTTYPE,
                        UF = {0}UF,
                        LOTSTOOFFLINE = {0}LOTSTOOFFLINE,
                        CONFIGXML = {0}CONFIGXML,
                        NFEEVENT = {0}NFEEVENT,
                        CABVERSIONEVENT = {0}CABVERSIONEVENT,
                        NFEREGISTERCONSULT = {0}NFEREGISTERCONSULT,
                        CABVERSIONREGISTERCONSULT = {0}CABVERSIONREGISTERCONSULT,
                        NFEDFECONSULTATION = {0}NFEDFECONSULTATION,
                        CABVERSIONDFECONSULTATION = {0}CABVERSIONDFECONSULTATION,
                        NFERECOPI = {0}NFERECOPI,
                        NFECHECKOUT = {0}NFECHECKOUT,
                        CABCHECKOUT = {0}CABCHECKOUT,
                        NFECANCELCHECKOUT = {0}NFECANCELCHECKOUT,
                        CABCANCELCHECKOUT = {0}CABCANCELCHECKOUT,
                        ACTIVEDSVRS = {0}ACTIVEDSVRS

                  WHERE ID = {0}ID";

            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("NFERECEIPT", objNfeConnection.nfeReceipt);
            parameters.Add("NFEREGRESS", objNfeConnection.nfeRegress);
            parameters.Add("NFECANCELING", objNfeConnection.nfeCanceling);
            parameters.Add("NFECONSULTATION", objNfeConnection.nfeConsultation);
            parameters.Add("NFENULLIFY", objNfeConnection.nfeNullify);
            parameters.Add("NFESTATUS", objNfeConnection.nfeStatus);
            parameters.Add("CABVERSIONRECEIPT", objNfeConnection.CabReceipt);
            parameters.Add("CABVERSIONREGRESS", objNfeConnection.CabRegress);
            parameters.Add("CABVERSIONCANCELING", objNfeConnection.CabCanceling);
            parameters.Add("CABVERSIONCONSULTATION", objNfeConnection.CabConsultation);
            parameters.Add("CABVERSIONNULLIFY", objNfeConnection.CabNullify);
            parameters.Add("CABVERSIONSTATUS", objNfeConnection.CabStatus);
            parameters.Add("AMBIENTTYPE", objNfeConnection.ambientType);
            parameters.Add("UF", objNfeConnection.uf);
            // Written as the object holds it, so a connection read with a null LOTSTOOFFLINE is
            // saved with whatever NumberLotsToOffline held at the time.
            parameters.Add("LOTSTOOFFLINE", objNfeConnection.NumberLotsToOffline);
            // CONFIGXML is built from the object by EncodeNFeConnectionConfigXml, the counterpart
            // of the decode call in FillNFeConnection.
            parameters.Add("CONFIGXML", this.EncodeNFeConnectionConfigXml(objNfeConnection));
            parameters.Add("NFEEVENT", objNfeConnection.NFeEvents);
            parameters.Add("CABVERSIONEVENT", objNfeConnection.CabEvents);
            parameters.Add("NFEREGISTERCONSULT", objNfeConnection.NfeRegisterConsult);
            parameters.Add("CABVERSIONREGISTERCONSULT", objNfeConnection.CabRegisterConsult);
            parameters.Add("NFEDFECONSULTATION", objNfeConnection.NFeDFeConsultation);
            parameters.Add("CABVERSIONDFECONSULTATION", objNfeConnection.CabDFeConsultation);
            parameters.Add("NFERECOPI", objNfeConnection.NfeRecopi);
            parameters.Add("NFECHECKOUT", objNfeConnection.NFeCheckout);
            parameters.Add("CABCHECKOUT", objNfeConnection.CabCheckout);
            parameters.Add("NFECANCELCHECKOUT", objNfeConnection.NFeCancelCheckout);
            parameters.Add("CABCANCELCHECKOUT", objNfeConnection.CabCancelCheckout);
            // Stored as 1 or 0. FillNFeConnection reads any positive value as true.
            parameters.Add("ACTIVEDSVRS", objNfeConnection.IsSVRSEnabled ? 1 : 0);
            parameters.Add("ID", objNfeConnection.id);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }

        /// <summary>
        /// Deletes an NF-e connection only after a chain of checks, and every check shown here
        /// throws BusinessException when it finds the ID still in use. The order is:
        /// VerifyExistProcess, link components, CheckNFeConnectionAreInEntryJob, jobs using it as
        /// SVC connection, lots, the contingency parameters, and finally every job's entry XML.
        /// </summary>
        public void RemoveNfeConnection(int id)
        {
            VerifyExistProcess(id);

            // id is an int written into the query text. Each count is compared through ToString
            // against "0", so any non-zero count leads to a throw.
            string query = "SELECT COUNT(OUTPUTID) FROM TBNDDLINKCOMPONENT WHERE OUTPUTID = " + id.ToString();
            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query);
            // The link-component check and the SVC-job check raise the same message, so the
            // message alone does not show which one failed.
            if (result.ToString() == "0")
            {
                CheckNFeConnectionAreInEntryJob(id);
                query = "SELECT COUNT(SVCCONNECTIONID) FROM TBNDDJOB WHERE SVCCONNECTIONID = " + id.ToString();
                result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query);
                if (result.ToString() == "0")
                {
                    query = "SELECT COUNT(CONNECTIONID) FROM TBLOT WHERE CONNECTIONID = " + id.ToString();
                    result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query);
                    if (result.ToString() == "0")
                    {
                        // Reads the contingency parameters XML. When no such row exists the result
                        // is null, and the null test below lets the delete continue.
                        query = "SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = " + ((int)ParametersType.ParametersContingency).ToString();
                        result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query);
                        // Matches by plain substring on the whole element. Id 7 matches only
                        // "<SVCANNFeConnectionId>7</SVCANNFeConnectionId>" or the SVCRS form, so
                        // whitespace inside the element is not recognized.
                        if (result != null && (result.ToString().Contains("<SVCANNFeConnectionId>" + id.ToString() + "</SVCANNFeConnectionId>") ||
                            result.ToString().Contains("<SVCRSNFeConnectionId>" + id.ToString() + "</SVCRSNFeConnectionId>")))
                        {
                            throw new BusinessException("A Conexão não pode ser excluída pois está vinculada a um Documento de Entrada.");
                        }
                        else
                        {
                            // Scans the entry XML of every job, not only the KIND that GetEntryXML
                            // filters on, using the same two tag tests. The first match throws and
                            // stops the delete.
                            query = "SELECT ENTRYXML FROM TBNDDJOB WHERE ENTRYXML IS NOT NULL";
                            result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
                            // result is reused and now holds a DataSet, hence the cast.
                            foreach (DataRow row in ((DataSet)result).Tables[0].Rows)
                            {
                                string entryxml = row["ENTRYXML"].ToString();

                                if (entryxml.Contains("<SVCANNFeConnectionId>" + id.ToString() + "</SVCANNFeConnectionId>") ||
                                    entryxml.Contains("<SVCRSNFeConnectionId>" + id.ToString() + "</SVCRSNFeConnectionId>"))
                                    throw new BusinessException("A Conexão não pode ser excluída pois está vinculada a um Entry Job.");
                            }

                            // RemoveConnections runs before the TBNFECONNECTION row is deleted,
                            // and both use the same dbConnection and dbTransaction.
                            this.RemoveConnections(new int[] { id });

                            query = "DELETE FROM TBNFECONNECTION WHERE ID = " + id.ToString();
                            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query);
                        }
                    }
                    else
                        throw new BusinessException("A Conexão não pode ser excluída pois existem lotes vinculados a esta conexão de saída.");
                }
                else
                    throw new BusinessException("A Conexão não pode ser excluída pois está vinculada a um TORRELIOJob.");
            }
            else
                throw new BusinessException("A Conexão não pode ser excluída pois está vinculada a um TORRELIOJob.");
        }

        #endregion
    }
}
