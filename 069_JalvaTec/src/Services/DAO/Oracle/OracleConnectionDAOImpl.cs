/*
 * Oracle-specific data access for connection records, run on the class's dbConnection and
 * dbTransaction fields. SQL text carries {0} slots that are filled with dbProvider's parameter
 * prefix before values are bound. Insert routines first call AddConnection to get the shared base
 * id and then write the type-specific row. Update routines call UpdateConnection first and then
 * update their own table. Large text is bound as Oracle CLOB parameters, and separate helpers add,
 * check and fill QR-code columns on the CTe and MDFe tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.Util;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Validation;
using JalvaTec.Security;
using log4net;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Business.OutputConnection;

namespace JalvaTec.Services.DAO.Oracle
{
    public class OracleConnectionDAOImpl : AbstractConnectionDAOImpl
    {
        /// <summary>
        /// Drops the table called name. When type is exactly "MASTER" it first drops name_BI and
        /// name_SEQ, in that order, before dropping the table; any other type drops only the table.
        /// The name goes straight into the DDL text because object names cannot be bound as
        /// parameters. For example, name "T1" with type MASTER runs DROP TRIGGER T1_BI, DROP
        /// SEQUENCE T1_SEQ, then DROP TABLE T1.
        /// </summary>
        public override void RemoveObjectsAuxiliary(String name, string type)
        {
            string query = string.Empty;

            if (type == "MASTER")
            {
                query = "DROP TRIGGER {0}_BI";
                query = string.Format(query, name);
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query);

                query = "DROP SEQUENCE {0}_SEQ";
                query = string.Format(query, name);
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query);
            }

            query = "DROP TABLE {0}";
            query = string.Format(query, name);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query);
        }

        public override int AddColdConnection(ColdConnectionVO objColdConnection)
        {
            // AddConnection writes the base connection row, and its returned id becomes the key
            // for the TBCOLDCONNECTION row inserted below.
            objColdConnection.id = AddConnection(objColdConnection);
            int compiled = 0;

            // Any positive compiled value is stored as 1, and zero or a negative value is stored
            // as 0; for example, 7 becomes 1.
            if (objColdConnection.compiled > 0)
                compiled = 1;

            // A formid of -1 is written as the SQL literal NULL. Any other value is placed in the
            // text as a number.
            string formid = objColdConnection.formid == -1 ? "NULL" : objColdConnection.formid.ToString();

            // ID, COMPILED, FORMID and PROVIDERKIND are concatenated into the text. Every
            // {0}-prefixed name must match a parameter added below.
            string cmdText = "INSERT INTO TBCOLDCONNECTION (ID, DATABASECONNECTION, METADATAFILE, WEBSERVICEADDRESS, TABLENAME, COMPILED, FORMID, PROVIDERKIND, WSDATABASECONNECTION, WSPROVIDERKIND, BIDESTINATIONFILES, CONFIGXML, STORENULLIFYDOCS, EXPORTFILEFORMATID) VALUES (" + objColdConnection.id.ToString() + ", {0}DATABASECONNECTION, {0}METADATAFILE, {0}WS, {0}TABLENAME, " + compiled.ToString() + "," + formid + "," + ((int)objColdConnection.providerKind).ToString() + ", {0}WSDATABASECONNECTION, {0}WSPROVIDERKIND, {0}BIDESTINATIONFILES, {0}CONFIGXML, {0}STORENULLIFYDOCS, {0}EXPORTFILEFORMATID)";
            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParameters.Add("DATABASECONNECTION", objColdConnection.databaseConnection);
            // The CLOB parameters are built directly as OracleParameter objects named with a
            // leading colon, so they bypass the name-based Add calls.
            OracleParameter metadaFileParameter = new OracleParameter(":METADATAFILE", objColdConnection.metadataFile);
            metadaFileParameter.OracleType = OracleType.Clob;
            dbParameters.Add(metadaFileParameter);
            dbParameters.Add("WS", objColdConnection.webServiceAddress);
            dbParameters.Add("TABLENAME", objColdConnection.tablename);
            dbParameters.Add("WSDATABASECONNECTION", objColdConnection.WSDatabaseConnection);
            dbParameters.Add("WSPROVIDERKIND", (int)objColdConnection.WSProviderKind);
            dbParameters.Add("STORENULLIFYDOCS", Convert.ToInt16(objColdConnection.StoreNullifyDocs));
            // Null, empty or whitespace-only values are stored as database NULL instead of as
            // text.
            if (string.IsNullOrWhiteSpace(objColdConnection.BiDestinationFiles))
                dbParameters.Add("BIDESTINATIONFILES", DBNull.Value);
            else
                dbParameters.Add("BIDESTINATIONFILES", objColdConnection.BiDestinationFiles);
            OracleParameter configXmlParameter = new OracleParameter(":CONFIGXML", CoreUtil.Serialize(objColdConnection.coldConfigXml, null));
            configXmlParameter.OracleType = OracleType.Clob;            
            dbParameters.Add(configXmlParameter);
            // A missing ExportFileFormat, or an Id of 0 or below, gives a NULL foreign key.
            if (objColdConnection.ExportFileFormat != null && objColdConnection.ExportFileFormat.Id > 0)
                dbParameters.Add("EXPORTFILEFORMATID", objColdConnection.ExportFileFormat.Id);
            else
                dbParameters.Add("EXPORTFILEFORMATID", DBNull.Value);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParameters, false);

            // The id assigned by AddConnection is narrowed to int for the caller.
            return (int)objColdConnection.id;
        }

        public override void CreateQrCodeColumnsMDFe()
        {
            // Oracle rejects this ALTER if either column already exists. ExistColumn can be used
            // to test for that first.
            string cmdText = "ALTER TABLE TBMDFECONNECTION ADD (MDFEQRCODE VARCHAR2(250),CABVERSIONQRCODE varchar2(20) )";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, false);
        }

        public override void UpdateQrcodeColumnsMDFe()
        {
            // There is no WHERE clause, so every TBMDFECONNECTION row gets the same MDFEQRCODE and
            // CABVERSIONQRCODE is left untouched.
            string cmdText = "UPDATE TBMDFECONNECTION SET MDFEQRCODE = {0}MDFEQRCODE ";
            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());
            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);            
            dbParameters.Add("MDFEQRCODE", "https://dfe-portal.svrs.rs.gov.br/mdfe/qrCode");
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParameters, false);
        }
        
        /// <summary>
        /// Looks the column up in ALL_TAB_COLUMNS, which also covers tables in other schemas that
        /// the session user can see. The lookup compares exact text, so "tbcteconnection" will not
        /// match a table that Oracle stored as TBCTECONNECTION.
        /// </summary>
        public override bool ExistColumn(string tableName, string columnName)
        {
            // Doubling each single quote keeps the value inside the literal. A null argument
            // becomes an empty string, which matches no row and so returns false.
            string cmdText = "SELECT * FROM  ALL_TAB_COLUMNS WHERE TABLE_NAME = '" + (tableName ?? string.Empty).Replace("'", "''") +
                             "' AND COLUMN_NAME ='" + (columnName ?? string.Empty).Replace("'", "''") + "'";
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText, dbProvider);
            if (ds.Tables[0].Rows.Count == 0)
                return false;
            return true;
        }

        public override void CreateQrCodeColumnsCTe()
        {
            // This adds the same two kinds of column to the CTe table. The parameter set is
            // created but left empty.
            string cmdText = "ALTER TABLE TBCTECONNECTION ADD (CTEQRCODE VARCHAR2(250),CABVERSIONQRCODE varchar2(20) )";
            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParameters, false);

        }

        public override void UpdateQrcodeColumnsCTe()
        {
            // Runs 54 UPDATE statements: each of 27 UF codes is updated once for AmbientType 1 and
            // once for AmbientType 2. Any UF code not listed here keeps its current values.
            List<int> UfEstadoBruxnor = new List<int>() { 12, 27, 13, 28, 29, 23, 53, 32, 52, 21, 15, 25, 22, 33, 24, 11, 43, 42, 17 };
            List<int> UfEstadoSCAN = new List<int>() { 16, 14, 26, 35 };

            int UfEstadoMG = 31;
            int UfEstadoMS = 50;
            int UfEstadoMT = 51;
            int UfEstadoPR = 41;

            foreach (var Uf in UfEstadoBruxnor)
            {
                // UFs in this list get the same address for both ambient types and an empty
                // CABVERSIONQRCODE.
                UpdateQrcodeColumnsCTe(Uf, 1, "https://dfe-portal.svrs.rs.gov.br/cte/qrCode", "");
                UpdateQrcodeColumnsCTe(Uf, 2, "https://dfe-portal.svrs.rs.gov.br/cte/qrCode", "");
            }

            foreach (var Uf in UfEstadoSCAN)
            {
                // UFs in this list get a different address per ambient type, with version "3.00".
                UpdateQrcodeColumnsCTe(Uf, 1, "https://nfe.fazenda.sp.gov.br/CTeConsulta/qrCode", "3.00");
                UpdateQrcodeColumnsCTe(Uf, 2, "https://homologacao.nfe.fazenda.sp.gov.br/CTeConsulta/qrCode", "3.00");
            }

            UpdateQrcodeColumnsCTe(UfEstadoMG, 1, "https://portalcte.fazenda.mg.gov.br/portalcte/sistema/qrcode.xhtml", "3.00");
            UpdateQrcodeColumnsCTe(UfEstadoMG, 2, "https://hcte.fazenda.mg.gov.br/portalcte/sistema/qrcode.xhtml", "3.00");

            UpdateQrcodeColumnsCTe(UfEstadoMS, 1, "http://www.dfe.ms.gov.br/cte/qrcode", "3.00");
            UpdateQrcodeColumnsCTe(UfEstadoMS, 2, "http://www.dfe.ms.gov.br/cte/qrcode", "3.00");

            UpdateQrcodeColumnsCTe(UfEstadoMT, 1, "https://www.sefaz.mt.gov.br/cte/qrcode", "3.00");
            UpdateQrcodeColumnsCTe(UfEstadoMT, 2, "https://homologacao.sefaz.mt.gov.br/cte/qrcode", "3.00");

            UpdateQrcodeColumnsCTe(UfEstadoPR, 1, "http://www.fazenda.pr.gov.br/cte/qrcode", "3.00");
            UpdateQrcodeColumnsCTe(UfEstadoPR, 2, "http://www.fazenda.pr.gov.br/cte/qrcode", "3.00");
        }

        private void UpdateQrcodeColumnsCTe(int Uf, int AmbientType, string CTEQRCODE, string CABVERSIONQRCODE)
        {
            // Only rows that match both UF and AMBIENTTYPE change. If no row matches, nothing is
            // updated and no error is raised.
            string cmdText = "UPDATE TBCTECONNECTION SET CTEQRCODE = {0}CTEQRCODE  , CABVERSIONQRCODE = {0}CABVERSIONQRCODE where UF = {0}Uf and AMBIENTTYPE = {0}AmbientType";
            cmdText = string.Format(cmdText, dbProvider.DBParameterPrefix());
            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParameters.Add("CTEQRCODE", CTEQRCODE);
            dbParameters.Add("CABVERSIONQRCODE", CABVERSIONQRCODE);
            dbParameters.Add("Uf", Uf);
            dbParameters.Add("AmbientType", AmbientType);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParameters, false);

        }

        /// <summary>
        /// Mirrors AddColdConnection: it updates the base row, then rewrites every TBCOLDCONNECTION
        /// column for the row whose ID equals objColdConnection.id.
        /// </summary>
        public override void SetColdConnection(ColdConnectionVO objColdConnection)
        {
            UpdateConnection(objColdConnection);
            int compiled = 0;

            if (objColdConnection.compiled > 0)
                compiled = 1;

            string strCmd = string.Empty;           
            // The METADATAFILE assignment is produced by uUtil.nullValidateUp, while the
            // :METADATAFILE parameter below is always added.
            strCmd = "UPDATE TBCOLDCONNECTION SET DATABASECONNECTION = {0}DATABASECONNECTION, WEBSERVICEADDRESS = {0}WS" + uUtil.nullValidateUp("METADATAFILE", objColdConnection.metadataFile, "{0}METADATAFILE") + ",FORMID= " + (objColdConnection.formid == -1 ? "NULL" : objColdConnection.formid.ToString()) + ",TABLENAME= {0}TABLENAME,COMPILED= " + compiled.ToString() + ",PROVIDERKIND= " + ((int)objColdConnection.providerKind).ToString() + ",WSDATABASECONNECTION = {0}WSDATABASECONNECTION, WSPROVIDERKIND = {0}WSPROVIDERKIND, BIDESTINATIONFILES = {0}BIDESTINATIONFILES, CONFIGXML = {0}CONFIGXML, STORENULLIFYDOCS = {0}STORENULLIFYDOCS,  EXPORTFILEFORMATID = {0}EXPORTFILEFORMATID WHERE ID = " + objColdConnection.id.ToString();
            strCmd = string.Format(strCmd, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParameters.Add("DATABASECONNECTION", objColdConnection.databaseConnection);
            OracleParameter metadaFileParameter = new OracleParameter(":METADATAFILE", objColdConnection.metadataFile);
            metadaFileParameter.OracleType = OracleType.Clob;
            dbParameters.Add(metadaFileParameter);
            dbParameters.Add("WS", objColdConnection.webServiceAddress);
            dbParameters.Add("TABLENAME", objColdConnection.tablename);
            dbParameters.Add("WSDATABASECONNECTION", objColdConnection.WSDatabaseConnection);
            dbParameters.Add("WSPROVIDERKIND", (int)objColdConnection.WSProviderKind);
            dbParameters.Add("STORENULLIFYDOCS", Convert.ToInt16(objColdConnection.StoreNullifyDocs));
            if (string.IsNullOrWhiteSpace(objColdConnection.BiDestinationFiles))
                dbParameters.Add("BIDESTINATIONFILES", DBNull.Value);
            else
                dbParameters.Add("BIDESTINATIONFILES", objColdConnection.BiDestinationFiles);
            OracleParameter configXmlParameter = new OracleParameter(":CONFIGXML", CoreUtil.Serialize(objColdConnection.coldConfigXml, null));
            configXmlParameter.OracleType = OracleType.Clob;
            dbParameters.Add(configXmlParameter);
            if (objColdConnection.ExportFileFormat != null && objColdConnection.ExportFileFormat.Id > 0)
                dbParameters.Add("EXPORTFILEFORMATID", objColdConnection.ExportFileFormat.Id);
            else
                dbParameters.Add("EXPORTFILEFORMATID", DBNull.Value);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strCmd, dbParameters, false);
        }

        public override DataSet GetInputConnection(int id)
        {
            string strSQL;

            // A UNION of file-based and database-based inputs gives one row shape. The columns
            // that do not apply to a row's kind are cast NULLs, and database inputs always report
            // KIND 2 and NUMBEROFLINES 0.
            strSQL = @"
                select
                    CONN.id ID,
                    CONN.NAME NAME,
                    INP.INPUTFILEPATH INPUTFILEPATH,
                    INP.KIND KIND,
                    INP.NUMBEROFLINES  NUMBEROFLINES,
                    cast(null as varchar2(255)) as DBCONNECTIONSTRING,
                    cast(null as varchar2(255)) as DBTABLENAME,
                    cast(null as number(10,0)) as DBPROVIDERKIND
                from tbinputconnection INP, tbconnection CONN
                where INP.id = CONN.id {0}

                union

                select
                    CONN.id ID,
                    CONN.NAME NAME,
                    cast(null as varchar2(255)) as INPUTFILEPATH,
                    2 as KIND,
                    0 as NUMBEROFLINES,
                    DBC.CONNECTIONSTRING DBCONNECTIONSTRING,
                    DBC.TABLENAME DBTABLENAME,
                    DBC.PROVIDERKIND DBPROVIDERKIND
                from tbdatabaseinputconnection DBC, tbconnection CONN
                where DBC.id = CONN.id {0}";

            // Both {0} slots receive the same filter. When id equals InitField.iNumberOpt, they
            // are left empty and every input connection is returned.
            if (id != InitField.iNumberOpt)
                strSQL = string.Format(strSQL, "AND CONN.ID = " + id.ToString());
            else
                strSQL = string.Format(strSQL, "");

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSQL);
        }

        public override void InsertWayConnection(WayConnectionVO way)
        {
            // The base row must exist first so that way.id is set before the ID parameter is
            // bound.
            way.id = AddConnection(way);

            // EncodeWayFields refreshes XmlData from the way object, and that value is what gets
            // stored as a CLOB.
            way.XmlData = EncodeWayFields(way);


            string query = "INSERT INTO TBWAYCONNECTION (ID, XMLDATA) VALUES({0}ID, {0}XMLDATA)";
            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParameters = new DataBaseParameters();
            // Unlike the cold-connection code, this DataBaseParameters is created without a
            // provider, and the ID is bound explicitly as Int64.
            dbParameters.Add(dbProvider.CreateParameter("ID", way.id, ParameterDirection.Input, DbType.Int64));
            var oracleParameter = new OracleParameter("XMLDATA", OracleType.Clob);
            oracleParameter.Value = way.XmlData;
            dbParameters.Add(oracleParameter);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, dbParameters, false);
        }

        public override void UpdateWayConnection(WayConnectionVO way)
        {
            // The base row is updated before the XML is re-encoded and written, using the same
            // binding as the insert.
            UpdateConnection(way);

            string insertSQL = "UPDATE TBWAYCONNECTION SET XMLDATA = {0}XMLDATA WHERE ID = {0}ID";
            insertSQL = string.Format(insertSQL, dbProvider.DBParameterPrefix());

            way.XmlData = EncodeWayFields(way);

            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(dbProvider.CreateParameter("ID", way.id, ParameterDirection.Input, DbType.Int64));

            var oracleParameter = new OracleParameter("XMLDATA", OracleType.Clob);
            oracleParameter.Value = way.XmlData;
            dbParameters.Add(oracleParameter);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, insertSQL, dbParameters, false);
        }

        public override int FindNfeConnectionByLogDocId(long logDocId)
        {
            // ROWNUM = 1 with no ORDER BY returns at most one matching row, and which one is not
            // defined. The process kinds from GetNFeManifestationProcessKinds are placed into the
            // IN list as text.
            string query = string.Format("SELECT CONNECTIONID FROM TBPROCESS WHERE LOGDOCID = {0} AND  KIND IN ({1})  AND CONNECTIONID IS NOT NULL AND  ROWNUM = 1", logDocId, GetNFeManifestationProcessKinds());
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
            // When no process row matches, 0 is returned to mean no connection was found.
            if (ds.Tables[0].Rows.Count == 0)
                return 0;

            DataRow dr = ds.Tables[0].Rows[0];
            int id = int.Parse(dr["CONNECTIONID"].ToString());

            return id;
        }
    }
}
