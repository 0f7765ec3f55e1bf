/*
 * Data access for connection records, split across a TBCONNECTION row (id and name) and a
 * TBCOLDCONNECTION row with the same ID that holds the cold settings. Every method runs its SQL
 * through DataBaseHelper on the inherited dbConnection and dbTransaction, so when a caller wraps
 * several calls in one transaction, the base row and the cold row are committed or rolled back
 * together. Adding or updating a cold connection writes the base row first and then the cold row;
 * removing one checks for dependent rows before deleting. Reads either return raw DataSets or turn
 * rows into value objects, parsing the metadata XML and the stored config XML on the way.
 */
using System.Collections.Generic;

using System.Text;
using System.Data;
using System.Data.Common;

using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.Services.Business.Config;

using System;
using JalvaTec.Services.Business.OutputConnection;
using System.Linq;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.Cold;
using System.Xml;
using System.Xml.Linq;
using JalvaTec.Util;
using System.Data.OracleClient;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractConnectionDAOImpl : AbstractDAOImpl, IConnectionDAO, IDatabaseDAO
    {

        #region Connection

        /// <summary>
        /// Refuses deletion while any TBPROCESS row still points at the connection; callers invoke
        /// it before deleting and rely on the exception to stop them.
        /// </summary>
        public void CheckConnectionForDelete(int id)
        {
            string query = "SELECT COUNT(*) FROM TBPROCESS WHERE CONNECTIONID = " + id.ToString();

            // COUNT(*) always returns one row, so the scalar is a number even when nothing
            // matches, and the conversion does not meet a null.
            int count = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query));

            // A single referencing process row is enough to block the delete; a count of zero just
            // returns.
            if (count > 0)
            {
                throw new JalvaTec.eForms.VO.BusinessException("Não é possível excluir a conexão selecionada pois a mesma possui registros de processamento. Realize a limpeza de base para eliminar estes registros.");
            }
        }

        /// <summary>
        /// Retorna lista de conexões frias compiladas
        /// </summary>
        /// <returns>Lista contendo as conexões</returns>
        public virtual List<ColdDatabaseConnectionVO> GetCompiledColdConnections()
        {
            // Inner join, so a cold row without a matching TBCONNECTION row (or the reverse) is
            // left out; only compiled rows are read.
            string sql = @"SELECT 
									NAME,
									DATABASECONNECTION,
									TABLENAME,
                                    PROVIDERKIND,
									COMPILED,
                                    METADATAFILE
								FROM TBCONNECTION CON 
								INNER JOIN TBCOLDCONNECTION COLD ON CON.ID = COLD.ID
								WHERE COMPILED = 1";


            // Reads through the shared connection and transaction, so rows written earlier in the
            // same transaction are visible here.
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            List<ColdDatabaseConnectionVO> lst = new List<ColdDatabaseConnectionVO>();

            // With no result table the method returns an empty list, never null.
            if (ds != null && ds.Tables.Count > 0)
            {

                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    ColdDatabaseConnectionVO vo = new ColdDatabaseConnectionVO();

                    vo.ConnectionName = row["NAME"].ToString();
                    vo.TableName = row["TABLENAME"].ToString();
                    // PROVIDERKIND is stored as an integer and cast straight to the enum; a number
                    // with no matching member still casts, and an empty value makes Convert throw.
                    vo.Provider = (DBProviders)Convert.ToInt32(row["PROVIDERKIND"].ToString());
                    vo.ConnectionString = row["DATABASECONNECTION"].ToString();
                    // The raw string is split into its fields first and the connection string is
                    // then rebuilt from them, so the value left in ConnectionString is the rebuilt
                    // one, not the stored text.
                    vo.SeparateConnectionStringFields();
                    vo.MountConnectionString();

                    // The metadata column must hold parseable XML; XDocument.Parse throws on empty
                    // or malformed text, and that aborts the whole list, not just this row.
                    string xmlMetaData = row["METADATAFILE"].ToString();
                    var xmlcolddatabase = XDocument.Parse(xmlMetaData);

                    // The specialkind attribute of the metadata element picks the document kind
                    // checked below.
                    var specialMetadata = xmlcolddatabase.FindElement("metadata").FindAttribute("specialkind").ValueOrDefault();

                    // The comparison is exact and case-sensitive; any value other than the four
                    // strings tested, including a missing or empty one, falls through to MDFe.
                    if (specialMetadata == "NFe")
                        vo.SpecialMetadataKind = SpecialMetadataKind.NFe;
                    else if (specialMetadata == "CTe")
                        vo.SpecialMetadataKind = SpecialMetadataKind.CTe;
                    else if (specialMetadata == "CTeEntrada")
                        vo.SpecialMetadataKind = SpecialMetadataKind.CTeEntrada;
                    else if (specialMetadata == "CTeOS")
                        vo.SpecialMetadataKind = SpecialMetadataKind.CTeOS;
                    else
                        vo.SpecialMetadataKind = SpecialMetadataKind.MDFe;

                    // allowmultiplepages is optional; when it is absent or blank,
                    // AllowMultiplePages keeps the default the value object gives it.
                    string allowMultiplePages = xmlcolddatabase.FindElement("metadata").FindAttribute("allowmultiplepages").ValueOrDefault();
                    // Convert.ToBoolean accepts only "true" or "false" (any case, surrounding
                    // spaces allowed); something like "1" or "yes" throws FormatException.
                    if (!string.IsNullOrWhiteSpace(allowMultiplePages))
                        vo.AllowMultiplePages = Convert.ToBoolean(allowMultiplePages);

                    lst.Add(vo);
                }


            }

            return lst;
        }

        /// <summary>
        /// Adiciona uma conexão
        /// </summary>
        /// <param name="objConnection">Objeto descrevendo a conexão</param>
        /// <returns>O id da conexão</returns>
        public virtual int AddConnection(ConnectionVO objConnection)
        {
            // The provider's parameter prefix is spliced into the SQL text so that the placeholder
            // matches the parameter name on each database.
            var paramPrefix = dbProvider.DBParameterPrefix();
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            IDataParameter prmName = this.dbProvider.CreateParameter("CONNAME",
                                                                     objConnection.name,
                                                                     ParameterDirection.Input,
                                                                     DbType.String);
            parameters.Add(prmName);

            // Only the name is inserted; the ID comes from the database and is read back right
            // after.
            string sql = string.Format("INSERT INTO TBCONNECTION (NAME) VALUES ({0}CONNAME)", paramPrefix);

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                                           dbTransaction,
                                           CommandType.Text,
                                           sql,
                                           parameters,
                                           false);


            // The new ID is fetched on the same connection and transaction as the insert. Callers
            // such as AddColdConnection reuse it as the primary key of the child row, so no other
            // insert into TBCONNECTION may happen between the two.
            return (int)this.dbProvider.GetIdentity("TBCONNECTION", dbConnection, dbTransaction);
        }

        /// <summary>
        /// Atualiza uma conexão
        /// </summary>
        /// <param name="objConnection">Objeto descrevendo a conexão</param>
        public void UpdateConnection(ConnectionVO objConnection)
        {
            // Same prefix handling as AddConnection; both name and ID are passed as parameters.
            var paramPrefix = dbProvider.DBParameterPrefix();
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            IDataParameter prmName = dbProvider.CreateParameter("CONNAME",
                                                                     objConnection.name,
                                                                     ParameterDirection.Input,
                                                                     DbType.String);

            IDataParameter prmId = dbProvider.CreateParameter("CONID",
                                                                     objConnection.id,
                                                                     ParameterDirection.Input,
                                                                     DbType.Int32);

            parameters.Add(prmName);
            parameters.Add(prmId);

            // When no row has the given ID, nothing changes and no error is raised.
            string sql = string.Format("UPDATE TBCONNECTION SET NAME = {0}CONNAME WHERE ID = {0}CONID", paramPrefix);

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                                           dbTransaction,
                                           CommandType.Text,
                                           sql,
                                           parameters,
                                           false);
        }

        /// <summary>
        /// Remove uma ou mais conexões dado uma lista de identificadores
        /// </summary>
        /// <param name="ids">lista de identificadores</param>
        public void RemoveConnections(int[] ids)
        {
            // Every ID is checked before anything is deleted, so if one fails the check by
            // throwing, none of the connections are removed.
            foreach (var id in ids)
            {
                VerifyExistProcess(id);
            }

            StringBuilder sqlBuffer = new StringBuilder();
            sqlBuffer.Append("DELETE FROM TBCONNECTION WHERE ");

            // uUtil.MountSql appends the condition on the id column for the whole array to the
            // buffer, so a single DELETE covers all IDs.
            uUtil.MountSql("id", ids, sqlBuffer);

            string sqlQuery = sqlBuffer.ToString();

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                                                dbTransaction, CommandType.Text, sqlQuery);
        }
        #endregion

        #region ColdConnection

        /// <summary>
        /// Adiciona uma conexão de saída fria explicitando as propriedades
        /// da classe base
        /// </summary>
        /// <param name="objColdConnection">Conexão de saída fria descrevendo a conexão.</param>
        /// <returns>o id da conexão</returns>
        public virtual int AddColdConnection(ColdConnectionVO objColdConnection)
        {
            // adiciona parcialmente os dados na tabela tbconnection para gerar o id
            // para ser usado pelo insert da tabela tbcoldconnection
            objColdConnection.id = this.AddConnection(objColdConnection);

            // Any positive compiled value is stored as 1; zero or a negative value is stored as 0,
            // so the column holds only those two values.
            int compiled = 0;
            if (objColdConnection.compiled > 0)
                compiled = 1;

            // -1 means no form, and the literal NULL goes into the SQL; any other value, 0
            // included, is written as a number.
            string formid = objColdConnection.formid == -1 ? "NULL" : objColdConnection.formid.ToString();

            // ID, COMPILED, FORMID and PROVIDERKIND are inlined as numbers, while the text and
            // nullable columns use placeholders that carry a {0} for the prefix.
            string sql = "INSERT INTO TBCOLDCONNECTION (ID, DATABASECONNECTION, METADATAFILE, WEBSERVICEADDRESS, TABLENAME, COMPILED, FORMID, PROVIDERKIND, WSDATABASECONNECTION, WSPROVIDERKIND, BIDESTINATIONFILES, CONFIGXML, STORENULLIFYDOCS, EXPORTFILEFORMATID) " +
                         "VALUES (" + objColdConnection.id.ToString() + ", {0}DATABASECONNECTION, {0}METADATAFILE, {0}WS, {0}TABLENAME, " + compiled.ToString() + "," + formid + "," + ((int)objColdConnection.providerKind).ToString() + ", {0}WSDATABASECONNECTION, {0}WSPROVIDERKIND, {0}BIDESTINATIONFILES, {0}CONFIGXML, {0}STORENULLIFYDOCS, {0}EXPORTFILEFORMATID)";

            // string.Format fills every {0} with the prefix. For example, with prefix ':'
            // "{0}TABLENAME" becomes ":TABLENAME". The inlined parts are numbers, so no stray
            // braces reach the format call.
            sql = string.Format(sql, this.dbProvider.DBParameterPrefix());

            IProvider provider = DatabaseContext.Instance.Provider;
            IDataParameter prmDataBaseConnection = provider.CreateParameter("DATABASECONNECTION", objColdConnection.databaseConnection, ParameterDirection.Input, DbType.String);
            IDataParameter prmMetaDataFile = provider.CreateParameter("METADATAFILE", objColdConnection.metadataFile, ParameterDirection.Input, DbType.String);
            IDataParameter prmWebServicesAddress = provider.CreateParameter("WS", objColdConnection.webServiceAddress, ParameterDirection.Input, DbType.String);
            IDataParameter prmTablename = provider.CreateParameter("TABLENAME", objColdConnection.tablename, ParameterDirection.Input, DbType.String);
            IDataParameter prmWSDatabaseConnection = provider.CreateParameter("WSDATABASECONNECTION", objColdConnection.WSDatabaseConnection, ParameterDirection.Input, DbType.String);
            IDataParameter prmWSProviderKind = provider.CreateParameter("WSPROVIDERKIND", (int)objColdConnection.WSProviderKind, ParameterDirection.Input, DbType.Int32);
            // StoreNullifyDocs is converted with Convert.ToInt16 (a boolean gives 1 or 0) but
            // declared as DbType.Int32.
            IDataParameter prmStoreNullify = provider.CreateParameter("STORENULLIFYDOCS", Convert.ToInt16(objColdConnection.StoreNullifyDocs), ParameterDirection.Input, DbType.Int32);

            IDataParameter prmBIDestinationFiles;
            // An empty or whitespace-only BiDestinationFiles is stored as database NULL, not as a
            // blank string.
            if (string.IsNullOrWhiteSpace(objColdConnection.BiDestinationFiles))
                prmBIDestinationFiles = provider.CreateParameter("BIDESTINATIONFILES", DBNull.Value, ParameterDirection.Input, DbType.String);
            else
                prmBIDestinationFiles = provider.CreateParameter("BIDESTINATIONFILES", objColdConnection.BiDestinationFiles, ParameterDirection.Input, DbType.String);

            // The config object is serialized to XML text before it is stored;
            // GetColdConnectionList reads it back with CoreUtil.Deserialize.
            IDataParameter prmConfigXml = provider.CreateParameter("CONFIGXML", CoreUtil.Serialize(objColdConnection.coldConfigXml, null), ParameterDirection.Input, DbType.String);
            IDataParameter prmExportFileFormatId;
            // With no export format, or one whose Id is zero or negative, the column is set to
            // NULL rather than to an invalid key.
            if (objColdConnection.ExportFileFormat != null && objColdConnection.ExportFileFormat.Id > 0)
                prmExportFileFormatId = provider.CreateParameter("EXPORTFILEFORMATID", objColdConnection.ExportFileFormat.Id, ParameterDirection.Input, DbType.Int64);
            else
                prmExportFileFormatId = provider.CreateParameter("EXPORTFILEFORMATID", DBNull.Value, ParameterDirection.Input, DbType.Int64);


            // Parameters are added in the same order their placeholders appear in the INSERT; keep
            // the two lists aligned when adding a column.
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(prmDataBaseConnection);
            parameters.Add(prmMetaDataFile);
            parameters.Add(prmWebServicesAddress);
            parameters.Add(prmTablename);
            parameters.Add(prmWSDatabaseConnection);
            parameters.Add(prmWSProviderKind);
            parameters.Add(prmBIDestinationFiles);
            parameters.Add(prmConfigXml);
            parameters.Add(prmStoreNullify);
            parameters.Add(prmExportFileFormatId);


            // Runs inside the same transaction as the TBCONNECTION insert done by AddConnection,
            // so both rows share the ID set above.
            DataBaseHelper.ExecuteNonQuery(dbConnection,
                                                dbTransaction,
                                                CommandType.Text,
                                                sql,
                                                parameters,
                                                false);

            // This is the ID AddConnection produced; the same value was also assigned to the
            // incoming object.
            return objColdConnection.id;
        }

        /// <summary>
        /// Retorna a conexão fria dado um id
        /// </summary>
        /// <param name="id">id da conexão</param>
        /// <returns>Dataset de conexões</returns>
        public DataSet GetColdConnection(int id)
        {
            string sql = string.Empty;
            string sqlWhere = string.Empty;

            // Only TBCOLDCONNECTION columns are read; the connection name lives in TBCONNECTION
            // and is not part of this result.
            sql = "SELECT ID, DATABASECONNECTION, METADATAFILE, WEBSERVICEADDRESS, FORMID, TABLENAME, COMPILED, PROVIDERKIND," +
                  " WSDATABASECONNECTION, WSPROVIDERKIND, BIDESTINATIONFILES, CONFIGXML FROM TBCOLDCONNECTION ";

            // When id equals InitField.iNumberOpt, no filter is applied and every cold connection
            // row is returned.
            if (id != InitField.iNumberOpt)
            {
                sqlWhere += "AND ID = " + id.ToString() + " ";
            }

            // Each condition starts with "AND ", and Substring(4) removes the first one. For
            // example, id 7 gives "AND ID = 7 ", which becomes " WHERE ID = 7 ".
            sql += sqlWhere.Length > 0 ? " WHERE " + sqlWhere.Substring(4) : string.Empty;

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Atualiza a conexão de uma saída fria.
        /// </summary>
        /// <param name="objColdConnection">Objeto que descreve a conexão fria</param>
        public virtual void SetColdConnection(ColdConnectionVO objColdConnection)
        {
            // The name is updated in TBCONNECTION first, through the shared transaction, and the
            // cold columns second.
            this.UpdateConnection(objColdConnection);

            int compiled = 0;
            if (objColdConnection.compiled > 0) { compiled = 1; }

            string sql = string.Empty;

            // uUtil.nullValidateUp builds the METADATAFILE and WEBSERVICEADDRESS assignments from
            // the current values; the remaining columns are always assigned, with numbers inlined
            // as in AddColdConnection.
            sql = "UPDATE TBCOLDCONNECTION SET DATABASECONNECTION = {0}DATABASECONNECTION" +
                            uUtil.nullValidateUp("METADATAFILE", objColdConnection.metadataFile, "{0}METADATAFILE") +
                            uUtil.nullValidateUp("WEBSERVICEADDRESS", objColdConnection.webServiceAddress, "{0}WS") +
                          ",FORMID= " + ((objColdConnection.formid == -1) ? "NULL" : objColdConnection.formid.ToString()) +
                          ",TABLENAME= {0}TABLENAME," +
                          "COMPILED= " + compiled.ToString() +
                          ",PROVIDERKIND= " + ((int)objColdConnection.providerKind).ToString() +
                          ",WSDATABASECONNECTION = {0}WSDATABASECONNECTION"+
                          ", WSPROVIDERKIND = {0}WSPROVIDERKIND"+
                          ", BIDESTINATIONFILES = {0}BIDESTINATIONFILES"+
                          ", CONFIGXML = {0}CONFIGXML" +
                          ", STORENULLIFYDOCS = {0}STORENULLIFYDOCS" +
                          ", EXPORTFILEFORMATID = {0}EXPORTFILEFORMATID" +
                          " WHERE ID = " + objColdConnection.id.ToString();

            // Fills every {0} with the provider prefix, as in AddColdConnection.
            sql = string.Format(sql, this.dbProvider.DBParameterPrefix());

            IProvider provider = DatabaseContext.Instance.Provider;
            IDataParameter prmDataBaseConnection = provider.CreateParameter("DATABASECONNECTION", objColdConnection.databaseConnection, ParameterDirection.Input, DbType.String);
            IDataParameter prmMetaDataFile = provider.CreateParameter("METADATAFILE", objColdConnection.metadataFile, ParameterDirection.Input, DbType.String);
            IDataParameter prmWebServicesAddress = provider.CreateParameter("WS", objColdConnection.webServiceAddress, ParameterDirection.Input, DbType.String);
            IDataParameter prmTablename = provider.CreateParameter("TABLENAME", objColdConnection.tablename, ParameterDirection.Input, DbType.String);
            IDataParameter prmWSDatabaseConnection = provider.CreateParameter("WSDATABASECONNECTION", objColdConnection.WSDatabaseConnection, ParameterDirection.Input, DbType.String);
            IDataParameter prmWSProviderKind = provider.CreateParameter("WSPROVIDERKIND", (int)objColdConnection.WSProviderKind, ParameterDirection.Input, DbType.Int32);
            // Same encoding as the insert, so reads see the same value whichever method wrote the
            // row.
            IDataParameter prmStoreNullify = provider.CreateParameter("STORENULLIFYDOCS", Convert.ToInt16(objColdConnection.StoreNullifyDocs), ParameterDirection.Input, DbType.Int32);
            IDataParameter prmBIDestinationFiles;
            if (string.IsNullOrWhiteSpace(objColdConnection.BiDestinationFiles))
                prmBIDestinationFiles = provider.CreateParameter("BIDESTINATIONFILES", DBNull.Value, ParameterDirection.Input, DbType.String);
            else
                prmBIDestinationFiles = provider.CreateParameter("BIDESTINATIONFILES", objColdConnection.BiDestinationFiles, ParameterDirection.Input, DbType.String);

            IDataParameter prmConfigXml = provider.CreateParameter("CONFIGXML", CoreUtil.Serialize(objColdConnection.coldConfigXml, null), ParameterDirection.Input, DbType.String);
            IDataParameter prmExportFileFormatId;
            if (objColdConnection.ExportFileFormat != null && objColdConnection.ExportFileFormat.Id > 0)
                prmExportFileFormatId = provider.CreateParameter("EXPORTFILEFORMATID", objColdConnection.ExportFileFormat.Id, ParameterDirection.Input, DbType.Int64);
            else
                prmExportFileFormatId = provider.CreateParameter("EXPORTFILEFORMATID", DBNull.Value, ParameterDirection.Input, DbType.Int64);

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(prmDataBaseConnection);
            parameters.Add(prmMetaDataFile);
            // The WS parameter is bound only when an address is present, while the METADATAFILE
            // parameter is bound in every case.
            if (!string.IsNullOrEmpty(objColdConnection.webServiceAddress))
                parameters.Add(prmWebServicesAddress);
            parameters.Add(prmTablename);
            parameters.Add(prmWSDatabaseConnection);
            parameters.Add(prmWSProviderKind);
            parameters.Add(prmBIDestinationFiles);
            parameters.Add(prmConfigXml);
            parameters.Add(prmStoreNullify);
            parameters.Add(prmExportFileFormatId);

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                                           dbTransaction,
                                           CommandType.Text,
                                           sql,
                                           parameters,
                                           false);
        }

        /// <summary>
        /// Remove a conexão fria dado um identificador
        /// </summary>
        /// <param name="id">identificador da conexão fria a ser removida</param>
        public void RemoveColdConnection(int id)
        {
            //verifica se existe registro de processamento
            VerifyExistProcess(id);

            // result starts as a placeholder object and is replaced by the scalar read below.
            string sql = string.Empty;
            object result = new object();

            // verifica se a conexão não está vinculada a um ndejob
            sql = "SELECT COUNT(OUTPUTID) FROM TBNDDLINKCOMPONENT WHERE OUTPUTID = " + id.ToString();
            // Counts link-component rows whose OUTPUTID is this connection's ID; COUNT always
            // yields one value, so result is not null here.
            result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);

            // The count is compared as text, so exactly "0" allows the delete and any other value
            // blocks it.
            if (result.ToString() == "0")
            {
                // RemoveConnections runs the process check a second time and deletes the
                // TBCONNECTION row before the TBCOLDCONNECTION row is deleted on the next lines.
                RemoveConnections(new int[] { id });                

                // Both deletes use the shared transaction, so a caller that rolls back restores
                // both rows.
                sql = "DELETE FROM TBCOLDCONNECTION WHERE ID = " + id.ToString();
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
            }
            else
            {
                // A linked component blocks the removal with a business exception, and in that
                // case no row has been deleted.
                throw new JalvaTec.eForms.VO.BusinessException("A Conexão não pode ser excluída pois está vinculada a um TORRELIOJob.");
            }
        }

        /// <summary>
        /// Retorna todas as conexões frias existentes no sistema
        /// </summary>
        public DataSet FindAllColdConnections()
        {
            // Returns every cold connection whether or not it is compiled, with the name joined in
            // from TBCONNECTION; the aliases fix the column names that GetColdConnectionList
            // reads.
            string sql = @"
                select
                    CONN.ID ID,
                    CONN.NAME NAME,
                    COLD.DATABASECONNECTION DATABASECONNECTION,
                    COLD.METADATAFILE METADATAFILE,
                    COLD.WEBSERVICEADDRESS WEBSERVICEADDRESS,
                    COLD.FORMID FORMID,
                    COLD.TABLENAME TABLENAME,
                    COLD.COMPILED COMPILED,
                    COLD.PROVIDERKIND PROVIDERKIND,
                    COLD.WSDATABASECONNECTION WSDATABASECONNECTION,
                    COLD.WSPROVIDERKIND WSPROVIDERKIND,
                    COLD.BIDESTINATIONFILES BIDESTINATIONFILES,
                    COLD.CONFIGXML CONFIGXML
                from
                    tbcoldconnection COLD, tbconnection CONN
                where
                    COLD.ID = CONN.ID";

            return JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Builds the distinct list of databases that compiled cold connections point to, each with
        /// a display name taken from its connection string.
        /// </summary>
        public List<DataBaseConnectionVO> FindAllColdDatabase()
        {
            // Reads only compiled rows, and only the two columns needed for deduplication.
            string sql = "SELECT DATABASECONNECTION, PROVIDERKIND FROM TBCOLDCONNECTION WHERE COMPILED = 1";

            DataSet ret = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            List<DataBaseConnectionVO> lstDataBases = new List<DataBaseConnectionVO>();

            foreach (DataRow row in ret.Tables[0].Rows)
            {
                DBProviders provider = (DBProviders)Convert.ToInt32(row["PROVIDERKIND"]);
                string connectionString = row["DATABASECONNECTION"].ToString();

                // A database is a duplicate when its provider matches and its connection string
                // matches ignoring case. For example, "Database=A" and "DATABASE=a" with the same
                // provider produce one entry.
                if (!lstDataBases.Exists(x => x.ConnectionString.ToLower() == connectionString.ToLower() && x.Provider == provider))
                {
                    var dataBase = new DataBaseConnectionVO();
                    dataBase.Provider = provider;
                    dataBase.ConnectionString = connectionString;
                    // The name can be empty when the string has no recognised key or the provider
                    // is not handled in GetConnectionName.
                    dataBase.Name = GetConnectionName(provider, connectionString);
                    lstDataBases.Add(dataBase);
                }
            }

            return lstDataBases;
        }

        /// <summary>
        /// Extracts a database or service name from a connection string, chosen by provider; any
        /// provider without a case returns an empty string.
        /// </summary>
        private string GetConnectionName(DBProviders provider, string connectionString)
        {
            string connName = string.Empty;

            // Any exception raised by the parsing below is swallowed, and the method then returns
            // whatever connName holds, usually empty.
            try
            {
                switch (provider)
                {
                    case DBProviders.Informix:

                        // The whole string is upper-cased before it is split, so the result is
                        // upper case too and key matching ignores case; a space around "="
                        // prevents a match.
                        string[] splitConnString = connectionString.ToUpper().Split(';');

                        foreach (string connStrPart in splitConnString)
                        {
                            if (connStrPart.StartsWith("INITIAL CATALOG="))
                            {
                                // The offset 16 is the length of "INITIAL CATALOG=". For example,
                                // "INITIAL CATALOG=SALES" yields "SALES"; the first matching part
                                // wins.
                                connName = connStrPart.Substring(16, connStrPart.Length - 16);
                                break;
                            }
                            else if (connStrPart.StartsWith("DATABASE="))
                            {
                                connName = connStrPart.Substring(9, connStrPart.Length - 9);
                                break;
                            }
                        }

                        break;
                    case DBProviders.Oracle:

                        // The service-name form is tried first, and the Data Source key is used
                        // only when SERVICE_NAME does not appear at all.
                        if (connectionString.ToUpper().IndexOf("SERVICE_NAME") > -1)
                        {
                            // The position is found in the upper-cased copy but applied to the
                            // original string; upper-casing keeps the length the same here, so the
                            // offsets line up.
                            int initialStrPos = connectionString.ToUpper().IndexOf("SERVICE_NAME=");
                            string connStrPart = connectionString.Substring(initialStrPos, connectionString.Length - initialStrPos);

                            // The name ends at the first ")" after SERVICE_NAME=; with no ")" the
                            // index is -1, Substring throws, and the catch leaves the name empty.
                            int endStrPos = connStrPart.IndexOf(")");

                            // 13 is the length of "SERVICE_NAME=". For example,
                            // "SERVICE_NAME=orcl)))" has ")" at 17, so Substring(13, 4) gives
                            // "orcl", upper-cased to "ORCL".
                            connName = connStrPart.Substring(13, endStrPos - 13).ToUpper();
                        }
                        else
                        {
                            // Without a service name, the Oracle name is the Data Source value; 12
                            // is the length of "DATA SOURCE=".
                            string[] splitConStr = connectionString.ToUpper().Split(';');

                            foreach (string connStrPart in splitConStr)
                            {
                                if (connStrPart.StartsWith("DATA SOURCE="))
                                {
                                    connName = connStrPart.Substring(12, connStrPart.Length - 12);
                                    break;
                                }
                            }
                        }

                        break;
                    // These three providers share one rule: the DATABASE= part, with 9 being the
                    // length of "DATABASE=". "SERVER=X;DATABASE=ERP" yields "ERP".
                    case DBProviders.SQLServer:
                    case DBProviders.DB2:
                    case DBProviders.MySql:

                        string[] splitConStr1 = connectionString.ToUpper().Split(';');

                        foreach (string connStrPart in splitConStr1)
                        {
                            if (connStrPart.StartsWith("DATABASE="))
                            {
                                connName = connStrPart.Substring(9, connStrPart.Length - 9);
                                break;
                            }
                        }

                        break;
                }
            }
            catch
            { }

            // Callers always get a string, and it is empty when no key matched or parsing failed.
            return connName;
        }

        /// <summary>
        /// A lighter variant of FindAllColdConnections that reads only ID, name and compiled flag,
        /// for every cold connection.
        /// </summary>
        public DataSet FindAllColdConnectionsForProcessManager()
        {
            string sql = @"
                select
                    CONN.ID ID,
                    CONN.NAME NAME,
                    COLD.COMPILED COMPILED
                from
                    tbcoldconnection COLD, tbconnection CONN
                where
                    COLD.ID = CONN.ID";

            return JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Maps every row of FindAllColdConnections, compiled or not, into a value object.
        /// BIDESTINATIONFILES is selected but not copied, and STORENULLIFYDOCS and
        /// EXPORTFILEFORMATID are not part of that query.
        /// </summary>
        public List<ColdConnectionVO> GetColdConnectionList()
        {
            // Assumes the result has a first table; FindAllColdConnections returns the DataSet as
            // DataBaseHelper gives it.
            var table = FindAllColdConnections();
            var ret = new List<ColdConnectionVO>();
            foreach (DataRow row in table.Tables[0].Rows)
            {
                var vo = new ColdConnectionVO();
                // Lower-case names find the upper-case aliases because DataTable column lookup
                // ignores case when there is no exact match.
                vo.id = Convert.ToInt32(row["id"]);
                vo.name = Convert.ToString(row["name"]);
                vo.databaseConnection = Convert.ToString(row["databaseconnection"]);
                vo.metadataFile = Convert.ToString(row["metadatafile"]);
                vo.webServiceAddress = Convert.ToString(row["webserviceaddress"]);
                // A NULL FORMID leaves formid at the value object's default; AddColdConnection
                // writes NULL when formid is -1.
                if (row["formid"] != DBNull.Value)
                    vo.formid = Convert.ToInt32(row["formid"]);
                vo.tablename = Convert.ToString(row["tablename"]);
                vo.compiled = Convert.ToInt32(row["compiled"]);
                vo.providerKind = (JalvaTec.Core.DAL.DBProviders)Convert.ToInt32(row["providerkind"]);
                vo.WSDatabaseConnection = Convert.ToString(row["wsdatabaseconnection"]);

                // WSPROVIDERKIND may be NULL, and then WSProviderKind keeps its default.
                if (!row.IsNull("wsproviderkind"))
                    vo.WSProviderKind = (DBProviders)Convert.ToInt32(row["wsproviderkind"]);

                // Without stored config, coldConfigXml keeps whatever the value object initialises
                // it to.
                if (!row.IsNull("configxml"))
                {
                    string sConfigXml = Convert.ToString(row["CONFIGXML"]);
                    // Two stored shapes are accepted: text containing "<ColdConfigXml" is
                    // deserialized whole, and any other text is read as a bare
                    // DirectoryDocsGeneratorConfig and wrapped in a new ColdConfigXml.
                    if (sConfigXml.Contains("<ColdConfigXml"))
                        vo.coldConfigXml = (ColdConfigXml)CoreUtil.Deserialize(sConfigXml, typeof(ColdConfigXml));
                    else
                        vo.coldConfigXml = new ColdConfigXml()
                        { directoryDocsGeneratorConfig = (DirectoryDocsGeneratorConfig)CoreUtil.Deserialize(sConfigXml, typeof(DirectoryDocsGeneratorConfig)) };
                }

                ret.Add(vo);

            }
            return ret;
        }

        /// <summary>
        /// Loads compiled cold connections for the given IDs in batches of 900 per query, also
        /// reading the metadata name, the BI destination files, the nullify flag and the export
        /// format.
        /// </summary>
        public List<ColdConnectionVO> GetColdConnectionList(List<int> ids)
        {
            var ret = new List<ColdConnectionVO>();

            bool fetch = true;
            int page = 0;
            while (fetch)
            {
                // Batch n takes IDs n*900 to n*900+899. For example, 1900 IDs are queried as 900,
                // 900 and 100. The sequence is lazy, so ids is enumerated again on each use below.
                var idsPage = ids.Skip(page * 900).Take(900);
                // An empty batch ends the loop; this happens at once for an empty ids list and
                // after an exact multiple of 900.
                if (!idsPage.Any())
                    break;
                // IDs are integers joined with commas into the IN list. An ID repeated within a
                // batch matches its row only once, but one repeated across batches returns that
                // row again.
                var idsString = string.Join(",", idsPage);
                // Unlike GetColdConnectionList(), this query filters on COMPILED = 1, so requested
                // IDs that are not compiled are silently left out.
                string sql = @"select
                    CONN.ID ID,
                    CONN.NAME NAME,
                    COLD.DATABASECONNECTION DATABASECONNECTION,
                    COLD.METADATAFILE METADATAFILE,
                    COLD.WEBSERVICEADDRESS WEBSERVICEADDRESS,
                    COLD.FORMID FORMID,
                    COLD.TABLENAME TABLENAME,
                    COLD.COMPILED COMPILED,
                    COLD.PROVIDERKIND PROVIDERKIND,
                    COLD.WSDATABASECONNECTION WSDATABASECONNECTION,
                    COLD.WSPROVIDERKIND WSPROVIDERKIND,
                    COLD.BIDESTINATIONFILES BIDESTINATIONFILES,
                    COLD.STORENULLIFYDOCS,
                    COLD.EXPORTFILEFORMATID,
                    COLD.CONFIGXML CONFIGXML
                from
                    tbcoldconnection COLD, tbconnection CONN
                where
                    COLD.ID = CONN.ID AND COLD.COMPILED = 1 AND CONN.ID in (" + idsString + ")";

                // Each batch is a separate query on the shared connection and transaction, and its
                // rows are appended to ret in order.
                var table = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

                foreach (DataRow row in table.Tables[0].Rows)
                {
                    var vo = new ColdConnectionVO();
                    vo.id = Convert.ToInt32(row["id"]);
                    vo.name = Convert.ToString(row["name"]);
                    vo.databaseConnection = Convert.ToString(row["databaseconnection"]);
                    vo.metadataFile = Convert.ToString(row["metadatafile"]);
                    // Metadata must be well-formed XML: LoadXml throws on empty or malformed text,
                    // which ends the whole call.
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(Convert.ToString(row["metadatafile"]));
                    XmlElement root = xmlDoc.DocumentElement;
                    // The root element must carry a name attribute; if it is missing, the indexer
                    // returns null and reading Value throws.
                    vo.MetadataName = root.Attributes["name"].Value; ;
                    vo.webServiceAddress = Convert.ToString(row["webserviceaddress"]);
                    if (row["formid"] != DBNull.Value)
                        vo.formid = Convert.ToInt32(row["formid"]);
                    if (row["BIDESTINATIONFILES"] != DBNull.Value)
                        vo.BiDestinationFiles = Convert.ToString(row["BIDESTINATIONFILES"]);
                    vo.tablename = Convert.ToString(row["tablename"]);
                    vo.compiled = Convert.ToInt32(row["compiled"]);
                    vo.providerKind = (JalvaTec.Core.DAL.DBProviders)Convert.ToInt32(row["providerkind"]);
                    vo.WSDatabaseConnection = Convert.ToString(row["wsdatabaseconnection"]);

                    if (!row.IsNull("wsproviderkind"))
                        vo.WSProviderKind = (DBProviders)Convert.ToInt32(row["wsproviderkind"]);

                    // A NULL STORENULLIFYDOCS keeps the default; otherwise the stored 1 or 0
                    // becomes true or false.
                    if (!row.IsNull("storenullifydocs"))
                        vo.StoreNullifyDocs = Convert.ToBoolean(row["storenullifydocs"]);

                    // Only the Id of the export format is known here, so the format object is
                    // created with nothing else filled in.
                    if (!row.IsNull("EXPORTFILEFORMATID"))
                        vo.ExportFileFormat = new JalvaTec.eForms.VO.ExportFileFormat.ExportFileFormatVO() { Id = Convert.ToInt64(row["EXPORTFILEFORMATID"]) };

                    // Same two accepted config shapes as in GetColdConnectionList().
                    if (!row.IsNull("CONFIGXML"))
                    {
                        string sConfigXml = Convert.ToString(row["CONFIGXML"]);
                        if (sConfigXml.Contains("<ColdConfigXml"))
                            vo.coldConfigXml = (ColdConfigXml)CoreUtil.Deserialize(sConfigXml, typeof(ColdConfigXml));
                        else
                            vo.coldConfigXml = new ColdConfigXml()
                            { directoryDocsGeneratorConfig = (DirectoryDocsGeneratorConfig)CoreUtil.Deserialize(sConfigXml, typeof(DirectoryDocsGeneratorConfig)) };
                    }

                    ret.Add(vo);

                }

                // The next batch starts 900 IDs further on.
                page++;
                // A batch shorter than 900 is the last one, so no empty query is needed after it.
                // For example, with 1900 IDs the third batch holds 100 and fetch becomes false.
                fetch = idsPage.Count() == 900;
            }

            return ret;
        }

        /// <summary>
        /// Passes true for the second argument of the two-argument overload, which does the actual
        /// lookup.
        /// </summary>
        public ColdConnectionVO FindColdConnection(int id)
        {
            return FindColdConnection(id, true);
        }

        /// <summary>
        /// Returns what FindColdConnectionIdsByUserAndPassword returns for these credentials, pairs
        /// of an int and a string, with nothing added.
        /// </summary>
        public List<Tuple<int, string>> FindColdConnectionByUserAndPassword(string user, string password)
        {
            return this.FindColdConnectionIdsByUserAndPassword(user, password);
        }
        #endregion
    }
}
