/*
 * Reads, creates and maintains NFe and CTe output-connection records, plus a few schema and
 * seed-data upkeep steps. Each TBNFECONNECTION or TBCTECONNECTION row shares its ID with a
 * TBCONNECTION row, so writes insert the parent first and reads join on ID. NFe listing methods
 * pull every NFe row through FindAllNfeConnections and map each row with FillNFeConnection. CTe
 * lookups map a single row with FillCTeConnection, which ends by handing CONFIGXML to
 * DecodeCTeConnectionConfigXml. Upkeep methods add QR-code columns and fill them per UF and
 * ambient type. Every statement runs on the dbConnection and dbTransaction fields, so they share
 * one connection and transaction state.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractConnectionDAOImpl : AbstractDAOImpl, IConnectionDAO, JalvaTec.Core.DAO.IDatabaseDAO
    {
        /// <summary>
        /// Blocks deletion of connection id by throwing a BusinessException when either of two
        /// links exists. The first is a destined-documents consultation row in TBDESTCONSULTATION.
        /// The second is an EntryNFe job whose ENTRYXML names the connection. The first check runs
        /// first, so its message wins when both links exist. Returning normally means neither link
        /// was found.
        /// </summary>
        private void CheckNFeConnectionAreInEntryJob(int id)
        {
            // id is an int, so the interpolated text is always a plain number.
            string query = $"SELECT COUNT(ID) FROM TBDESTCONSULTATION WHERE CONNECTIONID = {id}";
            
            // The scalar comes back as a count, so comparing its text with "0" separates "no
            // consultation uses it" from one or more.
            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query);
            if (result.ToString() != "0")
                throw new eForms.VO.BusinessException("A Conexão não pode ser excluída pois está vinculada a uma consulta de documentos destinados.");

            // Only jobs whose KIND equals the GetHashCode value of the EntryNFe job-type member
            // are loaded. Other job kinds are never inspected.
            query = $"SELECT ENTRYXML FROM TBNDDJOB WHERE KIND = {TorrelioJobType.EntryNFe.GetHashCode()}";
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
            // Each matching job is checked in turn, and the first job that references the
            // connection ends the scan with an exception.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Null and empty ENTRYXML values are skipped, so jobs without stored XML never
                // block deletion.
                if (!row.IsNull("ENTRYXML"))
                {
                    string entryXml = row["ENTRYXML"].ToString();
                    if (!String.IsNullOrEmpty(entryXml))
                    {
                        // This is a plain text search, not an XML parse. For id 5 it looks for
                        // "<ConnectionID>5</ConnectionID>". A job holding
                        // "<ConnectionID>15</ConnectionID>" does not match, because the opening
                        // tag is part of the search text. Whitespace or attributes inside the tag
                        // would also prevent a match.
                        if (entryXml.IndexOf($"<ConnectionID>{id}</ConnectionID>") != -1)
                            throw new eForms.VO.BusinessException("A Conexão não pode ser excluída pois está ligada a um Entry NFe Job.");
                    }
                }
            }
        }


        /// <summary>
        /// Returns every NFe connection joined to its TBCONNECTION name as a raw DataSet, with no
        /// filter. The comma join with con.ID = nfe.ID drops TBNFECONNECTION rows that have no
        /// parent and parents that have no NFe row. NFEEVENT and CABVERSIONEVENT are each selected
        /// twice, under the aliases NFEEVENTS/NFEEVENT and CABEVENTS/CABVERSIONEVENT. A reader can
        /// therefore use either column name.
        /// </summary>
        public DataSet FindAllNfeConnections()
        {
            string query = @"
                select
                    con.ID as ID,
                    con.NAME as NAME,
                    nfe.NFERECEIPT as NFERECEIPT,
                    nfe.NFEREGRESS as NFEREGRESS,
                    nfe.NFECANCELING as NFECANCELING,
                    nfe.NFECONSULTATION as NFECONSULTATION,
                    nfe.NFENULLIFY as NFENULLIFY,
                    nfe.NFESTATUS as NFESTATUS,
                    nfe.CABVERSIONRECEIPT as CABVERSIONRECEIPT,
                    nfe.CABVERSIONREGRESS as CABVERSIONREGRESS,
                    nfe.CABVERSIONCANCELING as CABVERSIONCANCELING,
                    nfe.CABVERSIONCONSULTATION as CABVERSIONCONSULTATION,
                    nfe.CABVERSIONNULLIFY as CABVERSIONNULLIFY,
                    nfe.CABVERSIONSTATUS as CABVERSIONSTATUS,
                    nfe.AMBIENTTYPE as AMBIENTTYPE,
                    nfe.UF as UF,
                    nfe.LOTSTOOFFLINE as LOTSTOOFFLINE,
                    nfe.NFEEVENT as NFEEVENTS,
                    nfe.CABVERSIONEVENT as CABEVENTS,
                    nfe.CONFIGXML as CONFIGXML,
                    nfe.NFEEVENT as NFEEVENT,
                    nfe.CABVERSIONEVENT as CABVERSIONEVENT,
                    nfe.NFEREGISTERCONSULT as NFEREGISTERCONSULT,
                    nfe.CABVERSIONREGISTERCONSULT as CABVERSIONREGISTERCONSULT,
                    nfe.NFEDFECONSULTATION as NFEDFECONSULTATION, 
                    nfe.CABVERSIONDFECONSULTATION as CABVERSIONDFECONSULTATION,
                    nfe.NFERECOPI as NFERECOPI,
                    nfe.NFECHECKOUT as NFECHECKOUT,
                    nfe.CABCHECKOUT as CABCHECKOUT, 
                    nfe.NFECANCELCHECKOUT as NFECANCELCHECKOUT, 
                    nfe.CABCANCELCHECKOUT as CABCANCELCHECKOUT
                from
                    tbconnection con,  tbnfeconnection nfe
                where
                    con.ID = nfe.ID";

            // The result always has one table, possibly empty. GetAllNfeConnection and
            // FindAllNfeConnectionsByUF read Tables[0] directly.
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
        }

        /// <summary>
        /// Recupera todas as conexões de NFe.
        /// </summary>
        /// <returns>Lista de NfeConnectionVO com todas as conexões de NFe.</returns>
        public List<NfeConnectionVO> GetAllNfeConnection()
        {
            // The list starts empty, so no NFe rows yields an empty list rather than null.
            List<NfeConnectionVO> nfeConnectionList = new List<NfeConnectionVO>();
            DataSet ds = FindAllNfeConnections();

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                NfeConnectionVO nfe = new NfeConnectionVO();
                // FillNFeConnection does the column-to-property mapping. The order of the returned
                // list follows the row order of the unordered query.
                FillNFeConnection(nfe, row);

                nfeConnectionList.Add(nfe);
            }

            return nfeConnectionList;
        }

        /// <summary>
        /// Loads all NFe connections and filters them in memory rather than in SQL. A connection is
        /// kept only when both its UF and AMBIENTTYPE text equal the arguments. No match gives an
        /// empty list.
        /// </summary>
        public List<NfeConnectionVO> FindAllNfeConnectionsByUF(string UF, string tpAmb)
        {
            List<NfeConnectionVO> nfeConnectionList = new List<NfeConnectionVO>();
            DataSet ds = FindAllNfeConnections();

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // The comparison uses the column values' string forms with case-sensitive ordinal
                // Equals. A UF stored as 35 only matches the argument "35", and "035" or " 35" do
                // not. A null UF or tpAmb argument never matches.
                if (row["UF"].ToString().Equals(UF) && row["AMBIENTTYPE"].ToString().Equals(tpAmb))
                {
                    NfeConnectionVO nfe = new NfeConnectionVO();
                    FillNFeConnection(nfe, row);

                    nfeConnectionList.Add(nfe);
                }
            }

            return nfeConnectionList;
        }

        /// <summary>
        /// Stores a CTe connection in two steps. AddConnection creates the parent row, and its
        /// returned id is written back onto objCteConnection before the TBCTECONNECTION insert uses
        /// it as the child key. The object therefore carries its new id after the call.
        /// </summary>
        public void AddCteConnection(Business.OutputConnection.CteConnectionVO objCteConnection)
        {
            objCteConnection.id = AddConnection(objCteConnection);
            // Each {0} is later replaced by the provider's parameter prefix, so one query text
            // works for every supported database.
            string query = @"INSERT INTO TBCTECONNECTION
                    (ID, CTERECEIPT, CTERECEIPTLETTER, CTEREGRESS, CTECANCELING, CTECONSULTATION,
                    CTENULLIFY, CTESTATUS, CTEQRCODE, CABVERSIONRECEIPT,CABVERSIONRECEIPTLETTER,
                    CABVERSIONREGRESS, CABVERSIONCANCELING, CABVERSIONCONSULTATION,
                    CABVERSIONNULLIFY,CABVERSIONSTATUS,CABVERSIONQRCODE, AMBIENTTYPE, UF, LOTSTOOFFLINE, CONFIGXML, CTEEVENT, CABVERSIONEVENT, CTEDFECONSULTATION, CABVERSIONDFECONSULTATION,  CTESYNCHRONOUS, CABVERSIONCTESYNCHRONOUS, CTESIMPRECEIPT, CABVERSIONRECEIPTCTESIMP)
                  VALUES
                    ({0}ID, {0}CTERECEIPT, {0}CTERECEIPTLETTER, {0}CTEREGRESS, {0}CTECANCELING, {0}CTECONSULTATION,
                    {0}CTENULLIFY, {0}CTESTATUS,{0}CTEQRCODE, {0}CABVERSIONRECEIPT,{0}CABVERSIONRECEIPTLETTER,
                    {0}CABVERSIONREGRESS, {0}CABVERSIONCANCELING, {0}CABVERSIONCONSULTATION,
                    {0}CABVERSIONNULLIFY,{0}CABVERSIONSTATUS,{0}CABVERSIONQRCODE, {0}AMBIENTTYPE, {0}UF, {0}LOTSTOOFFLINE, 
                    {0}CONFIGXML, {0}CTEEVENT, {0}CABVERSIONEVENT, {0}CTEDFECONSULTATION, {0}CABVERSIONDFECONSULTATION,
                    {0}CTESYNCHRONOUS, {0}CABVERSIONCTESYNCHRONOUS, {0}CTESIMPRECEIPT, {0}CABVERSIONRECEIPTCTESIMP)";

            // This formatting must run before execution. Otherwise the literal "{0}ID"
            // placeholders would reach the database.
            query = string.Format(query, dbProvider.DBParameterPrefix());
            // Parameter names match the placeholders after the prefix. CTERECEIPTLETTER and
            // CABVERSIONRECEIPTLETTER are filled from the CteReceiptEpec and CabReceiptEpec
            // properties.
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider)
            {
                { "ID", objCteConnection.id },
                { "CTERECEIPT", objCteConnection.cteReceipt },
                { "CTERECEIPTLETTER", objCteConnection.CteReceiptEpec },
                { "CTEREGRESS", objCteConnection.cteRegress },
                { "CTECANCELING", objCteConnection.cteCanceling },
                { "CTECONSULTATION", objCteConnection.cteConsultation },
                { "CTENULLIFY", objCteConnection.cteNullify },
                { "CTESTATUS", objCteConnection.cteStatus },
                { "CTEQRCODE", objCteConnection.cteQrcode },
                { "CABVERSIONRECEIPT", objCteConnection.CabReceipt },
                { "CABVERSIONRECEIPTLETTER", objCteConnection.CabReceiptEpec },
                { "CABVERSIONREGRESS", objCteConnection.CabRegress },
                { "CABVERSIONCANCELING", objCteConnection.CabCanceling },
                { "CABVERSIONCONSULTATION", objCteConnection.CabConsultation },
                { "CABVERSIONNULLIFY", objCteConnection.CabNullify },
                { "CABVERSIONSTATUS", objCteConnection.CabStatus },
                { "CABVERSIONQRCODE", objCteConnection.CabQrcode },
                { "AMBIENTTYPE", objCteConnection.ambientType },
                { "UF", objCteConnection.uf },
                { "LOTSTOOFFLINE", objCteConnection.NumberLotsToOffline },
                { "CONFIGXML", EncodeCTeConnectionConfigXml(objCteConnection) },
                { "CTEEVENT", objCteConnection.cteReceiptEvents },
                { "CABVERSIONEVENT", objCteConnection.CabReceiptEvents },
                { "CTEDFECONSULTATION", objCteConnection.cteDFeConsultation },
                { "CABVERSIONDFECONSULTATION", objCteConnection.CabDFeConsultation },
                
                { "CTESYNCHRONOUS", objCteConnection.CteSynchronous },
                { "CABVERSIONCTESYNCHRONOUS", objCteConnection.CabSynchronous },
                
                { "CTESIMPRECEIPT", objCteConnection.CteSimpReceipt },
                { "CABVERSIONRECEIPTCTESIMP", objCteConnection.CabVersionReceiptCTeSimp }
            };

            // This runs inside dbTransaction together with the AddConnection insert, so both rows
            // share the same transaction state.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }

        /// <summary>
        /// Reports whether the schema views list a column with this exact table and column name.
        /// Any returned row means true, and zero rows means false. The placeholders use "@"
        /// directly instead of dbProvider.DBParameterPrefix().
        /// </summary>
        public virtual bool ExistColumn(string tableName, string columnName)
        {
            string query = @"SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS
                            WHERE   TABLE_NAME = @TABLE_NAME and COLUMN_NAME = @COLUMN_NAME";


            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("TABLE_NAME", tableName);
            parameters.Add("COLUMN_NAME", columnName);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);
            if (ds.Tables[0].Rows.Count == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Reports whether at least one NFe connection exists for the given UF and ambient type.
        /// The SQL COUNT is turned to text and compared with "0".
        /// </summary>
        public virtual bool ExistOutput(string uf, string tpAmb)
        {
            string query = @"SELECT COUNT(*) FROM TBNFECONNECTION 
                           WHERE UF = {0}UF AND AMBIENTTYPE = {0}AMBIENTTYPE";

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("UF", uf);
            parameters.Add("AMBIENTTYPE", tpAmb);
            query = string.Format(query, dbProvider.DBParameterPrefix());

            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, parameters);
            if (result.ToString() == "0")
                return false;
            else
                return true;

        }

        /// <summary>
        /// Adds the MDFEQRCODE and CABVERSIONQRCODE columns to TBMDFECONNECTION. Adding a column
        /// that already exists makes the ALTER statement fail, so ExistColumn can tell beforehand
        /// whether this step is still needed. UpdateQrcodeColumnsMDFe writes into MDFEQRCODE, so
        /// the columns must exist first.
        /// </summary>
        public virtual void CreateQrCodeColumnsMDFe()
        {
            string query = @"ALTER TABLE TBMDFECONNECTION
                            ADD MDFEQRCODE VARCHAR(255), CABVERSIONQRCODE VARCHAR(20)";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, false);

        }

        /// <summary>
        /// Adds the CTEQRCODE and CABVERSIONQRCODE columns to TBCTECONNECTION, with the same
        /// already-exists caveat as the MDFe variant. The UpdateQrcodeColumnsCTe overloads write
        /// these columns and fail if they are missing.
        /// </summary>
        public virtual void CreateQrCodeColumnsCTe()
        {
            string query = @"ALTER TABLE TBCTECONNECTION
                            ADD CTEQRCODE VARCHAR(255), CABVERSIONQRCODE VARCHAR(20)";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, false);

        }

        /// <summary>
        /// Seeds one NFe event connection for the given ambient type. The tpAmb value "1" selects
        /// the production name and service address. Any other value, including null, keeps the
        /// homologation defaults.
        /// </summary>
        public virtual void CreateOutputNFe(string tpAmb)
        {
            string nomeNFe = "SVRS Eventos Homologação";
            string urlNFe = "https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx";
            if (tpAmb == "1")
            {
                nomeNFe = "SVRS Eventos Produção";
                urlNFe = "https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx";
            }
            // The parent row goes in first, because the child insert below takes its ID from
            // TBCONNECTION.
            string query = "INSERT INTO TBCONNECTION (NAME) VALUES ({0}NAME)";
            query = string.Format(query, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NAME", nomeNFe);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);

            // The child row's ID is MAX(ID) over TBCONNECTION, so it relies on the row just
            // inserted having the highest ID. Both statements share dbTransaction. CABVERSIONEVENT
            // is fixed at '1.00' and UF at 92. CONFIGXML is a fixed configuration document with a
            // single supported event, code 110111 described as cancellation. Only the service
            // address and ambient type come from parameters.
            query = @"INSERT INTO TBNFECONNECTION (ID,NFEEVENT,CABVERSIONEVENT,AMBIENTTYPE,UF,CONFIGXML)
                    SELECT MAX(ID),         
                    {0}URL,
                    '1.00',
                    {0}TPAMB,
                    92,
                    '<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>' 
                    FROM TBCONNECTION";
            // The {0} placeholders become the provider prefix here, and the URL and TPAMB
            // parameters are bound next.
            query = string.Format(query, dbProvider.DBParameterPrefix());
            parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("URL", urlNFe);
            parameters.Add("TPAMB", tpAmb);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }


        /// <summary>
        /// Sets one fixed MDFe QR-code address on every TBMDFECONNECTION row, since the statement
        /// has no WHERE clause. CABVERSIONQRCODE is left unchanged.
        /// </summary>
        public virtual void UpdateQrcodeColumnsMDFe()
        {
            string query = @"UPDATE TBMDFECONNECTION SET MDFEQRCODE = @MDFEQRCODE ";
            query = string.Format(query, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("MDFEQRCODE", "https://dfe-portal.svrs.rs.gov.br/mdfe/qrCode");
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);

        }

        /// <summary>
        /// Fills CTe QR-code columns for fixed UF groups, running two updates per UF, one for
        /// ambient type 1 and one for ambient type 2. The 20 UFs in ufC get the same address for
        /// both ambients and an empty version. The 4 UFs in ufCv3 and the four single UFs get
        /// version "3.00", and some of them use a different address per ambient. In total 56 UPDATE
        /// statements run. UFs not listed keep their stored values.
        /// </summary>
        public virtual void UpdateQrcodeColumnsCTe()
        {
            List<int> ufC = new List<int>() { 12, 27, 13, 28, 29, 23, 53, 32, 52, 21, 15, 25, 22, 33, 24, 11, 43, 42, 17, 18 };
            List<int> ufCv3 = new List<int>() { 16, 14, 26, 35 };
            int ufMG = 31;
            int ufMS = 50;
            int ufMT = 51;
            int ufPR = 41;

            foreach (int ufCurrent in ufC)
            {
                UpdateQrcodeColumnsCTe(ufCurrent, 1, "https://dfe-portal.svrs.rs.gov.br/cte/qrCode", "");
                UpdateQrcodeColumnsCTe(ufCurrent, 2, "https://dfe-portal.svrs.rs.gov.br/cte/qrCode", "");
            }

            foreach (int ufCurrent in ufCv3)
            {
                UpdateQrcodeColumnsCTe(ufCurrent, 1, "https://nfe.fazenda.sp.gov.br/CTeConsulta/qrCode", "3.00");
                UpdateQrcodeColumnsCTe(ufCurrent, 2, "https://homologacao.nfe.fazenda.sp.gov.br/CTeConsulta/qrCode", "3.00");
            }

            UpdateQrcodeColumnsCTe(ufMG, 1, "https://portalcte.fazenda.mg.gov.br/portalcte/sistema/qrcode.xhtml", "3.00");
            UpdateQrcodeColumnsCTe(ufMG, 2, "https://hcte.fazenda.mg.gov.br/portalcte/sistema/qrcode.xhtml", "3.00");

            UpdateQrcodeColumnsCTe(ufMS, 1, "http://www.dfe.ms.gov.br/cte/qrcode", "3.00");
            UpdateQrcodeColumnsCTe(ufMS, 2, "http://www.dfe.ms.gov.br/cte/qrcode", "3.00");

            UpdateQrcodeColumnsCTe(ufMT, 1, "https://www.sefaz.mt.gov.br/cte/qrcode", "3.00");
            UpdateQrcodeColumnsCTe(ufMT, 2, "https://homologacao.sefaz.mt.gov.br/cte/qrcode", "3.00");

            UpdateQrcodeColumnsCTe(ufPR, 1, "http://www.fazenda.pr.gov.br/cte/qrcode", "3.00");
            UpdateQrcodeColumnsCTe(ufPR, 2, "http://www.fazenda.pr.gov.br/cte/qrcode", "3.00");

        }

        /// <summary>
        /// Updates every TBCTECONNECTION row that matches both the UF and ambient type, setting the
        /// QR-code address and its version. Zero matching rows is not an error. The statement text
        /// uses "@" directly, so the string.Format call has no placeholder to replace.
        /// </summary>
        private void UpdateQrcodeColumnsCTe(int Uf, int AmbientType, string CTEQRCODE, string CABVERSIONQRCODE)
        {
            string query = @"UPDATE TBCTECONNECTION SET CTEQRCODE = @CTEQRCODE  , CABVERSIONQRCODE = @CABVERSIONQRCODE where UF = @Uf and AMBIENTTYPE = @AmbientType";
            query = string.Format(query, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("CTEQRCODE", CTEQRCODE);
            parameters.Add("CABVERSIONQRCODE", CABVERSIONQRCODE);
            parameters.Add("Uf", Uf);
            parameters.Add("AmbientType", AmbientType);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);

        }

        /// <summary>
        /// Returns raw TBCTECONNECTION rows without joining TBCONNECTION, so NAME is not part of
        /// the result. Passing InitField.iNumberOpt as id returns every row, and any other value
        /// filters to that ID.
        /// </summary>
        public DataSet GetCteConnection(int id)
        {
            string query = @"SELECT
                                ID, CTERECEIPT, CTERECEIPTLETTER, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS,CTEQRCODE,
                                CABVERSIONRECEIPT, CABVERSIONRECEIPTLETTER,CABVERSIONREGRESS, CABVERSIONCANCELING, CABVERSIONCONSULTATION,
                                CABVERSIONNULLIFY,CABVERSIONSTATUS,CABVERSIONQRCODE, AMBIENTTYPE, UF, LOTSTOOFFLINE, CONFIGXML, CTEEVENT, CABVERSIONEVENT, CTEDFECONSULTATION, CTESIMPRECEIPT,
                                CABVERSIONRECEIPTCTESIMP
                            FROM TBCTECONNECTION";

            string filter = string.Empty;
            if (id != InitField.iNumberOpt)
            {
                // Each condition is prefixed with "AND ", and the first four characters are
                // removed when the WHERE clause is built. For id 7 the filter "AND ID = 7 "
                // becomes " WHERE ID = 7 ". With no condition nothing is appended and all rows
                // come back.
                filter += "AND ID = " + id.ToString() + " ";
            }
            query += (filter.Length > 0 ? " WHERE " + filter.Substring(4) : string.Empty);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
        }

        /// <summary>
        /// Copies one joined CTe row into cte, then decodes CONFIGXML into the same object. Most
        /// nullable text columns become string.Empty. CTECONSULTATION, CTESTATUS,
        /// CABVERSIONCONSULTATION and CABVERSIONSTATUS are cast directly, so a null in any of them
        /// throws InvalidCastException. The row must include NAME, so rows from GetCteConnection,
        /// which lacks NAME, cannot be passed here.
        /// </summary>
        private void FillCTeConnection(Business.OutputConnection.CteConnectionVO cte, DataRow row)
        {
            cte.id = Convert.ToInt32(row["id"]);
            cte.name = (string)row["NAME"];
            cte.cteReceipt = row["CTERECEIPT"] is DBNull ? string.Empty : (string)row["CTERECEIPT"];
            // Convert.ToString turns DBNull into an empty string, giving the same null handling as
            // the explicit checks.
            cte.CteReceiptEpec = Convert.ToString(row["CTERECEIPTLETTER"]);
            cte.cteRegress = row["CTEREGRESS"] is DBNull ? string.Empty : (string)row["CTEREGRESS"];
            cte.CteSynchronous = row["CTESYNCHRONOUS"] is DBNull ? string.Empty : (string)row["CTESYNCHRONOUS"];
            cte.CteSimpReceipt = row["CTESIMPRECEIPT"] is DBNull ? string.Empty : (string)row["CTESIMPRECEIPT"];
            cte.cteCanceling = row["CTECANCELING"] is DBNull ? string.Empty : (string)row["CTECANCELING"];
            cte.cteConsultation = (string)row["CTECONSULTATION"];
            cte.cteNullify = row["CTENULLIFY"] is DBNull ? string.Empty : (string)row["CTENULLIFY"];
            cte.cteStatus = (string)row["CTESTATUS"];
            cte.cteQrcode = row["CTEQRCODE"] is DBNull ? string.Empty : (string)row["CTEQRCODE"];
            cte.CabReceipt = row["CABVERSIONRECEIPT"] is DBNull ? string.Empty : (string)row["CABVERSIONRECEIPT"];
            cte.CabReceiptEpec = Convert.ToString(row["CABVERSIONRECEIPTLETTER"]);
            cte.CabRegress = row["CABVERSIONREGRESS"] is DBNull ? string.Empty : (string)row["CABVERSIONREGRESS"];
            cte.CabSynchronous = row["CABVERSIONCTESYNCHRONOUS"] is DBNull ? string.Empty : (string)row["CABVERSIONCTESYNCHRONOUS"];
            cte.CabVersionReceiptCTeSimp = row["CABVERSIONRECEIPTCTESIMP"] is DBNull ? string.Empty : (string)row["CABVERSIONRECEIPTCTESIMP"];
            cte.CabCanceling = row["CABVERSIONCANCELING"] is DBNull ? string.Empty : (string)row["CABVERSIONCANCELING"];
            cte.CabConsultation = (string)row["CABVERSIONCONSULTATION"];
            cte.CabNullify = row["CABVERSIONNULLIFY"] is DBNull ? string.Empty : (string)row["CABVERSIONNULLIFY"];
            cte.CabStatus = (string)row["CABVERSIONSTATUS"];
            cte.CabQrcode = row["CABVERSIONQRCODE"] is DBNull ? string.Empty : (string)row["CABVERSIONQRCODE"];
            cte.ambientType = Convert.ToInt32(row["AMBIENTTYPE"]);
            cte.uf = Convert.ToInt32(row["UF"]);
            // Either of two column names is accepted for the event address, the event version and
            // the DFe consultation version. Rows from queries that use the older names can
            // therefore be mapped too.
            cte.cteReceiptEvents = Convert.ToString(row.Table.Columns.Contains("CTEEVENT") ? row["CTEEVENT"] : row["CTERECEIPTEVENTS"]);
            cte.CabReceiptEvents = Convert.ToString(row.Table.Columns.Contains("CABVERSIONEVENT") ? row["CABVERSIONEVENT"] : row["CABRECEIPTEVENTS"]);
            cte.cteDFeConsultation = Convert.ToString(row["CTEDFECONSULTATION"]);
            cte.CabDFeConsultation = Convert.ToString(row.Table.Columns.Contains("CABVERSIONDFECONSULTATION") ? row["CABVERSIONDFECONSULTATION"] : row["CABDFECONSULTATION"]);
            // CabEvents reads the same CABVERSIONEVENT column as CabReceiptEvents when that column
            // is present.
            cte.CabEvents = row["CABVERSIONEVENT"] is DBNull ? string.Empty : (string)row["CABVERSIONEVENT"];
            // When LOTSTOOFFLINE is null, NumberLotsToOffline is not touched and keeps whatever
            // value the new object already had.
            if (!row.IsNull("LOTSTOOFFLINE"))
                cte.NumberLotsToOffline = Convert.ToInt32(row["LOTSTOOFFLINE"]);
            // The config XML is decoded last, so any property DecodeCTeConnectionConfigXml sets
            // overrides the column-based values written above.
            DecodeCTeConnectionConfigXml(Convert.ToString(row["CONFIGXML"]), cte);
        }

        /// <summary>
        /// Busca uma conexão de CTe por código.
        /// </summary>
        /// <param name="id">Código da conexão de CTe</param>
        /// <returns>Objeto da conexão de CTe por código</returns>
        public Business.OutputConnection.CteConnectionVO FindCteByCode(int id)
        {
            string query = @"SELECT
                                CON.ID, CON.NAME, CTERECEIPT, CTERECEIPTLETTER, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEQRCODE,
                                CABVERSIONRECEIPT, CABVERSIONRECEIPTLETTER, CABVERSIONREGRESS, CABVERSIONCANCELING, 
                                CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS,CABVERSIONQRCODE, CTEEVENT, CABVERSIONEVENT, CTEDFECONSULTATION,CABVERSIONDFECONSULTATION, CTESYNCHRONOUS, CABVERSIONCTESYNCHRONOUS, AMBIENTTYPE, UF, LOTSTOOFFLINE, CONFIGXML,
                                CTESIMPRECEIPT, CABVERSIONRECEIPTCTESIMP
                           FROM TBCTECONNECTION CTE, TBCONNECTION CON
                           WHERE CTE.ID = CON.ID AND
                                 CTE.ID = {0}ID";

            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("ID", id);

            // The ID equality makes zero or one row expected. No row returns null rather than an
            // empty object, so callers must check for null.
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);
            if (ds.Tables[0].Rows.Count == 0)
                return null;
            Business.OutputConnection.CteConnectionVO cte = new Business.OutputConnection.CteConnectionVO();
            FillCTeConnection(cte, ds.Tables[0].Rows[0]);
            return cte;
        }

        /// <summary>
        /// Finds the CTe connection for a layout version, UF and ambient type. The value "4.00" is
        /// matched against the synchronous version column, and every other value is matched against
        /// the receipt version column. For example, ("4.00", 35, 1) filters on
        /// CABVERSIONCTESYNCHRONOUS = '4.00', UF = 35 and AMBIENTTYPE = 1. The method returns null
        /// when nothing matches.
        /// </summary>
        public Business.OutputConnection.CteConnectionVO FindCteByCabUFAmbient(string cabVersion, int ufCode, int ambType, params int[] contingencyConnectionsIds)
        {
            string cabVersionColumnName = "CABVERSIONRECEIPT";
            if (cabVersion == "4.00")
                cabVersionColumnName = "CABVERSIONCTESYNCHRONOUS";

            string query = @"SELECT
                                CON.ID, CON.NAME, CTERECEIPT, CTERECEIPTLETTER, CTEREGRESS, CTECANCELING, CTECONSULTATION, CTENULLIFY, CTESTATUS, CTEQRCODE,
                                CABVERSIONRECEIPT, CABVERSIONRECEIPTLETTER, CABVERSIONREGRESS, CABVERSIONCANCELING, 
                                CABVERSIONCONSULTATION, CABVERSIONNULLIFY, CABVERSIONSTATUS,CABVERSIONQRCODE, CTEEVENT, CABVERSIONEVENT, CTEDFECONSULTATION, CABVERSIONDFECONSULTATION, CTESYNCHRONOUS, CABVERSIONCTESYNCHRONOUS, AMBIENTTYPE, UF, LOTSTOOFFLINE, CONFIGXML,
                                CTESIMPRECEIPT, CABVERSIONRECEIPTCTESIMP
                           FROM TBCTECONNECTION CTE, TBCONNECTION CON
                           WHERE CTE.ID = CON.ID AND
                                 {1} = {0}CABVERSION AND
                                 UF = {0}UF AND
                                 AMBIENTTYPE = {0}AMBIENTTYPE";

            // {1} receives one of the two fixed column names above, never caller text, while the
            // values themselves go in as parameters.
            query = string.Format(query, dbProvider.DBParameterPrefix(), cabVersionColumnName);

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("CABVERSION", cabVersion, ParameterDirection.Input);
            parameters.Add("UF", ufCode, ParameterDirection.Input);
            parameters.Add("AMBIENTTYPE", ambType, ParameterDirection.Input);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);
            if (ds.Tables[0].Rows.Count == 0)
                return null;

            // Several connections can match. SelectConnectionWhichIsNotContingency is asked for a
            // row whose ID is not among contingencyConnectionsIds. If it returns null, the first
            // matching row is used, including when the ID list is empty.
            DataRow configurationToBeUsed = SelectConnectionWhichIsNotContingency(ds.Tables[0].Rows, contingencyConnectionsIds)
                ?? ds.Tables[0].Rows[0];

            Business.OutputConnection.CteConnectionVO cte = new Business.OutputConnection.CteConnectionVO();
            FillCTeConnection(cte, configurationToBeUsed);
            return cte;
        }
    }
}
