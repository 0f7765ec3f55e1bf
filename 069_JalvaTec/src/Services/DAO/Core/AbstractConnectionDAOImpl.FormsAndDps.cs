/*
 * Data access for three kinds of output connection, all in one partial class: cold connections,
 * forms connections and DPS connections. Cold lookups filter TBCOLDCONNECTION by compile state, by
 * a marker in the metadata text and by per-user rows in TBCOLDPERMISSION, and map one joined row
 * into a ColdConnectionVO. Forms and DPS connections each keep a shared record, written through
 * AddConnection/UpdateConnection/RemoveConnections, plus a row of their own keyed by the same ID.
 * Every statement runs on the instance's dbConnection and dbTransaction, so all calls share one
 * transaction. Removals first refuse to delete a connection that jobs or link components still
 * reference.
 */
using JalvaTec.eForms.VO.Util;
using System;
using System.Data;
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.Cold;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.OutputConnection;
using System.Collections.Generic;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractConnectionDAOImpl : AbstractDAOImpl, IConnectionDAO
    {
        /// <summary>
        /// Returns compiled cold connections whose metadata lacks the allowable="True" marker, plus
        /// any connection that has a permission row for one of the given users. Each user ID gets
        /// its own numbered parameter inside an OR chain. For example, [7, 9] yields the subquery
        /// "WHERE ( USERID = &lt;prefix&gt;USERID_0 OR  USERID = &lt;prefix&gt;USERID_1)", which is
        /// then placed into the IN (...) slot of the outer query.
        /// </summary>
        public virtual List<int> FindAllColdConnectionIds(List<int> userIDs)
        {
            DataBaseParameters param = new DataBaseParameters();
            string prefix = dbProvider.DBParameterPrefix();
            string sqlCond = "SELECT ID FROM TBCOLDCONNECTION WHERE COMPILED = 1 AND (METADATAFILE NOT LIKE '%allowable=\"True\"%' or ID in ({0}))";
            // Holds the subquery text; it is formatted into the {0} slot of sqlCond once the loop
            // has added every user.
            StringBuilder sbQueryCond = new StringBuilder("SELECT DISTINCT(COLDCONNECTIONID) FROM TBCOLDPERMISSION WHERE (");

            int cont = 0;
            foreach (var userID in userIDs)
            {
                // The separator goes in before every term except the first, so the chain never
                // starts with OR.
                if (cont > 0) sbQueryCond.Append(" OR ");
                sbQueryCond.Append(" USERID = " + prefix + "USERID_" + cont.ToString());
                // Parameter names use the loop counter, so each one stays unique even when userIDs
                // holds the same user more than once.
                param.Add(dbProvider.CreateParameter("USERID_" + cont.ToString(), userID, ParameterDirection.Input, DbType.Int32));
                cont++;
            }
            sbQueryCond.Append(")");

            sqlCond = string.Format(sqlCond, sbQueryCond.ToString());

            List<int> result = new List<int>();
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCond.ToString(), param);
            foreach (DataRow row in ds.Tables[0].Rows)
                result.Add(Convert.ToInt32(row["ID"]));
            return result;
        }


        /// <summary>
        /// Only userIDs[0] is used to look up explicit grants, so the list must hold at least one
        /// element. If that user has non-denied permission rows, the result is those connection IDs
        /// followed by every compiled connection without the allowable marker. An ID in both sets
        /// appears twice. If the user has no such rows, the method falls back to
        /// FindAllColdConnectionIds for the whole list.
        /// </summary>
        public virtual List<int> FindAllColdConnectionIdsAllowed(List<int> userIDs)
        {
            DataBaseParameters param = new DataBaseParameters();

            // DENIED = 0 keeps only permission rows that grant access.
            string sqlCond = "SELECT DISTINCT(COLDCONNECTIONID) FROM TBCOLDPERMISSION WHERE USERID = {0}USERID AND DENIED = 0";

            param.Add("USERID", userIDs[0], ParameterDirection.Input);
            sqlCond = string.Format(sqlCond, dbProvider.DBParameterPrefix());

            List<int> result = new List<int>();
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCond.ToString(), param);
            // A non-empty grant list selects the grants-plus-unrestricted path; an empty one
            // selects the fallback further down.
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                    result.Add(Convert.ToInt32(row["COLDCONNECTIONID"]));

                // This second query needs no parameters; it picks up compiled connections whose
                // metadata is not marked allowable="True".
                sqlCond = "SELECT ID FROM TBCOLDCONNECTION WHERE COMPILED = 1 AND (METADATAFILE NOT LIKE '%allowable=\"True\"%')";
                sqlCond = string.Format(sqlCond, dbProvider.DBParameterPrefix());
                ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCond.ToString());
                foreach (DataRow row in ds.Tables[0].Rows)
                    result.Add(Convert.ToInt32(row["ID"]));
            }
            else
            {
                result = FindAllColdConnectionIds(userIDs);
            }

            return result;
        }


        /// <summary>
        /// Finds the cold connections a user can reach by matching name and password against TBUSER
        /// and joining through TBCOLDPERMISSION. Each hit is returned as an (ID, TABLENAME) pair.
        /// It returns null, not an empty list, when nothing matches.
        /// </summary>
        public virtual List<Tuple<int, string>> FindColdConnectionIdsByUserAndPassword(string user, string password)
        {
            // The password is encrypted before it is compared, so a row matches only when
            // TBUSER.PASSWORD holds the value in that same encrypted form.
            var pswCrypt = JalvaTec.Security.Cryptography.Encrypt(JalvaTec.Security.Cryptography.DefaultKey, password);
            var sqlCond = @"
                    SELECT DISTINCT TBCOLDCONNECTION.ID, TBCOLDCONNECTION.TABLENAME 
                    FROM TBCOLDPERMISSION
                    INNER JOIN TBUSER
                    ON TBUSER.ID = TBCOLDPERMISSION.USERID
                    INNER JOIN TBCOLDCONNECTION
                    ON TBCOLDCONNECTION.ID = TBCOLDPERMISSION.COLDCONNECTIONID
                    WHERE TBUSER.NAME = {0}USERNAME AND TBUSER.PASSWORD = {0}PASSWORD";
            sqlCond = string.Format(sqlCond, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(dbProvider);
            // A null user or encrypted password is bound as an empty string, so the parameter is
            // never null.
            param.Add("USERNAME", user ?? string.Empty);
            param.Add("PASSWORD", pswCrypt ?? string.Empty);

            List<Tuple<int, string>> result = new List<Tuple<int, string>>();
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCond.ToString(), param);
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    var coldId = Convert.ToInt32(row["ID"]);
                    var coldTableName = Convert.ToString(row["TABLENAME"]);
                    result.Add(new Tuple<int, string>(coldId, coldTableName));
                }

                return result;
            }
            return null;
        }


        /// <summary>
        /// Retorna os dados de uma conexão(ColdConnectionVO)
        /// </summary>
        /// <param name="id"></param>
        /// <param name="loadMetadata">Se verdadeiro, retorna o Metadado completo, se falso só o nome do Metadado</param>
        /// <returns></returns>
        public ColdConnectionVO FindColdConnection(int id, bool loadMetadata)
        {
            // Joins the cold-specific row to the shared TBCONNECTION row on ID, so a cold
            // connection with no shared record is not found.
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
                    COLD.CONFIGXML CONFIGXML,
                    COLD.STORENULLIFYDOCS,
                    COLD.EXPORTFILEFORMATID
                from
                    tbcoldconnection COLD, tbconnection CONN
                where
                    COLD.ID = CONN.ID AND CONN.ID = " + id.ToString();

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            // A missing ID returns null rather than throwing.
            if (ds.Tables[0].Rows.Count == 0) return null;

            DataRow row = ds.Tables[0].Rows[0];
            ColdConnectionVO connection = new ColdConnectionVO();
            connection.id = Convert.ToInt32(row["id"]);
            connection.name = Convert.ToString(row["name"]);
            connection.databaseConnection = Convert.ToString(row["databaseconnection"]);

            // With loadMetadata false, METADATAFILE must parse as XML whose root element carries a
            // "name" attribute. Only that attribute's value is kept, in MetadataName.
            if (loadMetadata)
            {
                connection.metadataFile = Convert.ToString(row["metadatafile"]);
            }
            else
            {
                System.Xml.XmlDocument xdoc = new System.Xml.XmlDocument();
                xdoc.LoadXml(Convert.ToString(row["metadatafile"]));
                System.Xml.XmlElement root = xdoc.DocumentElement;
                connection.MetadataName = root.Attributes["name"].Value;
            }

            connection.webServiceAddress = Convert.ToString(row["webserviceaddress"]);

            // Nullable columns are checked against DBNull before conversion, and the VO keeps its
            // default value when the column is null.
            if (!(row["formid"] == DBNull.Value))
                connection.formid = Convert.ToInt32(row["formid"]);

            if (!(row["BIDESTINATIONFILES"] == DBNull.Value))
                connection.BiDestinationFiles = Convert.ToString(row["BIDESTINATIONFILES"]);

            connection.tablename = Convert.ToString(row["tablename"]);
            connection.compiled = Convert.ToInt32(row["compiled"]);
            connection.providerKind = (JalvaTec.Core.DAL.DBProviders)Convert.ToInt32(row["providerkind"]);
            connection.WSDatabaseConnection = Convert.ToString(row["wsdatabaseconnection"]);

            // A null STORENULLIFYDOCS reads as false.
            connection.StoreNullifyDocs = row["storenullifydocs"] != DBNull.Value && Convert.ToBoolean(row["storenullifydocs"]);

            if (!row.IsNull("wsproviderkind"))
                connection.WSProviderKind = (JalvaTec.Core.DAL.DBProviders)Convert.ToInt32(row["wsproviderkind"]);

            if (!(row["CONFIGXML"] == DBNull.Value))
            {
                string configXml = Convert.ToString(row["CONFIGXML"]);
                // CONFIGXML can hold either a full ColdConfigXml document or a bare
                // DirectoryDocsGeneratorConfig. The element-name test picks which one to
                // deserialize, and the bare form is wrapped in a new ColdConfigXml.
                if (configXml.Contains("<ColdConfigXml"))
                    connection.coldConfigXml = (ColdConfigXml)eForms.VO.Util.CoreUtil.Deserialize(configXml, typeof(ColdConfigXml));
                else
                    connection.coldConfigXml = new ColdConfigXml
                    {
                        directoryDocsGeneratorConfig = (DirectoryDocsGeneratorConfig)eForms.VO.Util.CoreUtil.Deserialize(configXml, typeof(DirectoryDocsGeneratorConfig))
                    };
            }

            // A null or non-positive EXPORTFILEFORMATID leaves ExportFileFormat unset. A positive
            // one creates a VO with only Id filled in.
            var exportFileFormatId = 0L;
            if (!(row["EXPORTFILEFORMATID"] == DBNull.Value)) exportFileFormatId = Convert.ToInt64(row["EXPORTFILEFORMATID"]);

            if (exportFileFormatId > 0)
                connection.ExportFileFormat = new eForms.VO.ExportFileFormat.ExportFileFormatVO
                {
                    Id = exportFileFormatId
                };

            return connection;
        }
        /// <summary>
        /// Returns the raw metadata XML of one cold connection. It reads Rows[0] without checking
        /// the row count, so the ID must exist.
        /// </summary>
        public string FindMetadataFile(int connectionId)
        {
            string sql = @"SELECT METADATAFILE FROM TBCOLDCONNECTION WHERE ID = " + connectionId.ToString();
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            return Convert.ToString(ds.Tables[0].Rows[0]["METADATAFILE"]);
        }

        /// <summary>
        /// Replaces the whole METADATAFILE text of the cold connection whose ID equals
        /// alterMetadata.oid.
        /// </summary>
        public virtual void UpdateMetadata(ColdMetadataVO alterMetadata, string metadataXml)
        {
            string sql = @"UPDATE TBCOLDCONNECTION SET METADATAFILE = {0}METADATAFILE
                           WHERE ID = {0}ID";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(dbProvider);
            param.Add("METADATAFILE", metadataXml);
            param.Add("ID", alterMetadata.oid);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, param, false);
        }

        /// <summary>
        /// Returns only the forms connections that some link component uses as its OUTPUTID.
        /// </summary>
        public DataSet FindAllActiveFormsConnections()
        {
            string sql = @"SELECT ID, DESTADDRESS FROM TBFORMCONNECTION WHERE ID IN (SELECT OUTPUTID FROM TBNDDLINKCOMPONENT)";
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        public virtual DataSet FindAllFormsConnections()
        {
            // COALESCE makes a null PRINTDIRECT read as 1, which FillFormsConnection then maps to
            // Print = true.
            string sql = @"
                SELECT CONN.ID ID,
                    CONN.NAME NAME,
                    FORM.DESTADDRESS DESTADDRESS,
                    COALESCE(FORM.PRINTDIRECT, 1) AS PRINTDIRECT,
                    FORM.LOCALDIRECTORY LOCALDIRECTORY,
                    FORM.MAXDOCUMENTSONLOT MAXDOCUMENTSONLOT,
                    FORM.LOTTIMEOUT LOTTIMEOUT,
                    FORM.SORTDOCUMENTS SORTDOCUMENTS,
                    FORM.SORTKIND SORTKIND
                FROM TBFORMCONNECTION FORM, TBCONNECTION CONN
                WHERE FORM.ID = CONN.ID";
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Always returns at least one item: a fixed entry with id 0, placed first, that stands for
        /// the job's or document's own default server. The stored connections follow it in query
        /// order.
        /// </summary>
        public List<FormConnectionVO> GetAllFormsConnections()
        {
            DataSet ds = this.FindAllFormsConnections();
            FormConnectionVO job = new FormConnectionVO();
            job.id = 0;
            job.name = "Servidor padrão do Job/documento";
            List<FormConnectionVO> outConnList = new List<FormConnectionVO>();
            outConnList.Add(job);
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    outConnList.Add(this.FillFormsConnection(row));
                }
            }
            return outConnList;
        }

        /// <summary>
        /// AddConnection runs first because the ID it returns becomes the key of the
        /// TBFORMCONNECTION row. The shared record and the forms row therefore share one ID.
        /// </summary>
        public void AddFormConnection(FormConnectionVO objFormConnection)
        {
            objFormConnection.id = AddConnection(objFormConnection);

            string sql = @"INSERT INTO TBFORMCONNECTION (ID, DESTADDRESS, PRINTDIRECT, LOCALDIRECTORY, MAXDOCUMENTSONLOT, LOTTIMEOUT, SORTDOCUMENTS, SORTKIND)
                            VALUES ({0}ID, {0}DESTADDRESS, {0}PRINTDIRECT, {0}LOCALDIRECTORY, {0}MAXDOCUMENTSONLOT, {0}LOTTIMEOUT, {0}SORTDOCUMENTS, {0}SORTKIND)";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(dbProvider);
            param.Add("ID", objFormConnection.id);
            param.Add("DESTADDRESS", objFormConnection.destAddress);
            // Boolean flags are stored as 1/0. SortKind is written through GetHashCode, and
            // FillFormsConnection reads it back by casting the stored number to FormsSortEnum.
            param.Add("PRINTDIRECT", objFormConnection.Print == true ? 1 : 0);
            param.Add("LOCALDIRECTORY", objFormConnection.LocalDirectory);
            param.Add("MAXDOCUMENTSONLOT", objFormConnection.MaxDocumentsOnLot);
            param.Add("LOTTIMEOUT", objFormConnection.LotTimeout);
            param.Add("SORTDOCUMENTS", objFormConnection.SortDocuments == true ? 1 : 0);
            param.Add("SORTKIND", objFormConnection.SortKind.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, param, false);
        }

        /// <summary>
        /// Passing InitField.iNumberOpt returns every forms row; any other id filters to that one
        /// ID.
        /// </summary>
        public DataSet GetFormConnection(int id)
        {
            string sql = string.Empty;
            string sqlWhere = string.Empty;

            sql = @"SELECT ID, DESTADDRESS, COALESCE(TBFORMCONNECTION.printdirect, 1) as PRINTDIRECT, LOCALDIRECTORY, MAXDOCUMENTSONLOT, LOTTIMEOUT, SORTDOCUMENTS, SORTKIND FROM TBFORMCONNECTION ";

            if (id != InitField.iNumberOpt)
            {
                // Each condition is written with a leading "AND " so that conditions can be
                // chained.
                sqlWhere = sqlWhere + "AND ID = " + id.ToString() + " ";
            }

            // Substring(4) strips the first "AND ". For id 5, "AND ID = 5 " becomes " WHERE ID = 5
            // ". An empty sqlWhere adds no WHERE clause at all.
            sql += sqlWhere.Length > 0 ? " WHERE " + sqlWhere.Substring(4) : string.Empty;

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Updates the shared record through UpdateConnection first, then the forms-specific
        /// columns, which are encoded the same way as in AddFormConnection.
        /// </summary>
        public void SetFormConnection(FormConnectionVO form)
        {
            UpdateConnection(form);
            string sql = @"UPDATE TBFORMCONNECTION SET DESTADDRESS = {0}DESTADDRESS, PRINTDIRECT = {0}PRINTDIRECT, LOCALDIRECTORY = {0}LOCALDIRECTORY,
                                MAXDOCUMENTSONLOT = {0}MAXDOCUMENTSONLOT, LOTTIMEOUT = {0}LOTTIMEOUT, SORTDOCUMENTS = {0}SORTDOCUMENTS, SORTKIND = {0}SORTKIND WHERE ID = {0}ID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(dbProvider);
            param.Add("DESTADDRESS", form.destAddress);
            param.Add("PRINTDIRECT", form.Print == true ? 1 : 0);
            param.Add("LOCALDIRECTORY", form.LocalDirectory);
            param.Add("MAXDOCUMENTSONLOT", form.MaxDocumentsOnLot);
            param.Add("LOTTIMEOUT", form.LotTimeout);
            param.Add("SORTDOCUMENTS", form.SortDocuments == true ? 1 : 0);
            param.Add("SORTKIND", form.SortKind.GetHashCode());
            param.Add("ID", form.id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, param, false);
        }

        /// <summary>
        /// Deletion runs three checks in order: VerifyExistProcess, then entry jobs, then link
        /// components. Any failing check throws before anything is deleted.
        /// </summary>
        public void RemoveFormConnection(int id)
        {
            VerifyExistProcess(id);

            // Loads every job of the EntryNFe kind so their entry XML can be searched for a
            // reference to this connection.
            string sql = string.Format($"SELECT ID, ENTRYXML FROM TBNDDJOB WHERE KIND = {TorrelioJobType.EntryNFe.GetHashCode()}");
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // This is a plain text match on the exact element
                // <FormsConnectionId>id</FormsConnectionId>. A reference written with other
                // spacing or formatting would not be found.
                var hasConnection = row["ENTRYXML"].ToString().Contains(string.Format($"<FormsConnectionId>{id}</FormsConnectionId>"));
                if (hasConnection)
                    throw new BusinessException(String.Format($"A conexão não pode ser excluída pois está vinculada a um Job de entrada NFe. ID: {Convert.ToInt32(row["ID"])}"));
            }

            sql = "SELECT COUNT(OUTPUTID) FROM TBNDDLINKCOMPONENT WHERE OUTPUTID = " + id.ToString();
            object nRows = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);
            // The scalar count is compared as a string, so only a count that prints as "0" allows
            // the delete.
            if (nRows.ToString() == "0")
            {
                this.RemoveConnections(new int[] { id });

                sql = "DELETE FROM TBFORMCONNECTION WHERE ID = " + id.ToString();
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
            }
            else
            {
                throw new BusinessException("A Conexão não pode ser excluída pois está vinculada a um TORRELIOJob.");
            }
        }

        /// <summary>
        /// Unlike FindAllFormsConnections, this query has no COALESCE. FillFormsConnection's own
        /// null check still makes a null PRINTDIRECT read as Print = true.
        /// </summary>
        public FormConnectionVO FindFormsConnection(int id)
        {
            string sql = @"
                SELECT CONN.ID ID,
                    CONN.NAME NAME,
                    FORM.DESTADDRESS DESTADDRESS,
                    FORM.PRINTDIRECT PRINTDIRECT,
                    FORM.LOCALDIRECTORY LOCALDIRECTORY,
                    FORM.MAXDOCUMENTSONLOT MAXDOCUMENTSONLOT,
                    FORM.LOTTIMEOUT LOTTIMEOUT,
                    FORM.SORTDOCUMENTS SORTDOCUMENTS,
                    FORM.SORTKIND SORTKIND
                FROM TBFORMCONNECTION FORM, TBCONNECTION CONN
                WHERE FORM.ID = CONN.ID AND CONN.ID = {0}ID";

            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
            param.Add("ID", id);

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, param);
            if (ds.Tables[0].Rows.Count == 0) return null;

            return FillFormsConnection(ds.Tables[0].Rows[0]);
        }

        /// <summary>
        /// Maps a joined forms row to a VO, with defaults for null columns: Print true,
        /// LocalDirectory "", MaxDocumentsOnLot 1, LotTimeout 1, SortDocuments false and SortKind
        /// 0.
        /// </summary>
        private FormConnectionVO FillFormsConnection(DataRow row)
        {
            FormConnectionVO form = new FormConnectionVO();
            form.id = Convert.ToInt32(row["ID"]);
            form.name = Convert.ToString(row["NAME"]);
            form.destAddress = Convert.ToString(row["DESTADDRESS"]);
            form.Print = row.IsNull("PRINTDIRECT") ? true : GetInt(row["PRINTDIRECT"]) == 1;
            form.LocalDirectory = row.IsNull("LOCALDIRECTORY") ? "" : Convert.ToString(row["LOCALDIRECTORY"]);
            form.MaxDocumentsOnLot = row.IsNull("MAXDOCUMENTSONLOT") ? 1 : Convert.ToInt32(row["MAXDOCUMENTSONLOT"]);
            form.LotTimeout = row.IsNull("LOTTIMEOUT") ? 1 : Convert.ToInt32(row["LOTTIMEOUT"]);
            form.SortDocuments = !row.IsNull("SORTDOCUMENTS") && Convert.ToBoolean(row["SORTDOCUMENTS"]) ? true : false;
            form.SortKind = (FormsSortEnum)(row.IsNull("SORTKIND") ? 0 : Convert.ToInt16(row["SORTKIND"]));

            return form;
        }

        /// <summary>
        /// Matches a connection whose DESTADDRESS equals the address and that has no local
        /// directory, or one whose LOCALDIRECTORY equals the address. Only the first returned row
        /// is used. A null address is bound as an empty string.
        /// </summary>
        public FormConnectionVO FindFormByAddress(string address)
        {
            string sql =
                    @"SELECT 
	                            CONN.ID ID, 
	                            CONN.NAME NAME, 
	                            FORM.DESTADDRESS DESTADDRESS, 
	                            FORM.PRINTDIRECT PRINTDIRECT, 
	                            FORM.LOCALDIRECTORY LOCALDIRECTORY,
	                            FORM.MAXDOCUMENTSONLOT MAXDOCUMENTSONLOT, 
	                            FORM.LOTTIMEOUT LOTTIMEOUT, 
	                            FORM.SORTDOCUMENTS SORTDOCUMENTS,
                                FORM.SORTKIND SORTKIND
                            FROM 
	                            TBFORMCONNECTION FORM INNER JOIN TBCONNECTION CONN 
                            ON	
	                            FORM.ID = CONN.ID
                            WHERE 
	                            (DESTADDRESS = {0}ADDRESS_0 AND LOCALDIRECTORY is NULL) OR LOCALDIRECTORY = {0}ADDRESS_1";

            // The same address is bound under two names, one for each placeholder in the WHERE
            // clause.
            DataBaseParameters param = new DataBaseParameters(dbProvider);
            param.Add("ADDRESS_0", address ?? string.Empty);
            param.Add("ADDRESS_1", address ?? string.Empty);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, string.Format(sql, dbProvider.DBParameterPrefix()), param);
            if (ds.Tables[0].Rows.Count == 0) return null;

            DataRow row = ds.Tables[0].Rows[0];
            FormConnectionVO form = new FormConnectionVO();
            form.id = Convert.ToInt32(row["ID"]);
            form.name = Convert.ToString(row["NAME"]);
            form.destAddress = Convert.ToString(row["DESTADDRESS"]);
            int printdirect = 1; //Default
            if (!row.IsNull("PRINTDIRECT")) printdirect = GetInt(row["PRINTDIRECT"]);
            form.Print = printdirect == 1 ? true : false;
            // Apart from PRINTDIRECT, these columns are converted with no null defaults, so it
            // does not behave like FillFormsConnection on null values.
            form.LocalDirectory = Convert.ToString(row["LOCALDIRECTORY"]);
            form.MaxDocumentsOnLot = Convert.ToInt32(row["MAXDOCUMENTSONLOT"]);
            form.LotTimeout = Convert.ToInt32(row["LOTTIMEOUT"]);
            form.SortDocuments = Convert.ToBoolean(row["SORTDOCUMENTS"]);
            form.SortKind = (FormsSortEnum)Convert.ToInt16(row["SORTKIND"]);
            return form;
        }

        //Métodos TBDPSConnection

        public DataSet FindAllDPSConnections()
        {
            // The inner join to TBPRINTER leaves out DPS connections whose PRINTERID matches no
            // printer row.
            string sql = @"
                SELECT CONN.ID, CONN.NAME, DPS.DESTADDRESS, DPS.PRINTERID, pr.NAME AS PRINTERNAME
                FROM   TBDPSCONNECTION DPS
                    INNER JOIN TBCONNECTION CONN ON DPS.ID = CONN.ID
                    INNER JOIN TBPRINTER pr ON DPS.PRINTERID = pr.ID";
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// As with forms connections, the ID from AddConnection keys the DPS row. The VO's ID and
        /// Printer.id are written into the SQL as literals, so Printer must be set. Only
        /// DESTADDRESS is bound as a parameter.
        /// </summary>
        public void AddDPSConnection(DPSConnectionVO objDPSConnection)
        {
            objDPSConnection.id = AddConnection(objDPSConnection);

            string sql = string.Empty;
            sql = "INSERT INTO TBDPSCONNECTION (ID, DESTADDRESS, PRINTERID)" +
                   " VALUES (" + objDPSConnection.id.ToString() + ", {0}DESTADDRESS, " + objDPSConnection.Printer.id.ToString() + ")";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(dbProvider);
            param.Add("DESTADDRESS", objDPSConnection.DestAddress);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, param, false);
        }

        /// <summary>
        /// Uses the same filter-building scheme as GetFormConnection: InitField.iNumberOpt means no
        /// WHERE clause, and any other id filters to that ID.
        /// </summary>
        public DataSet GetDPSConnection(int id)
        {
            string sql = string.Empty;
            string sqlWhere = string.Empty;

            sql = @"SELECT ID, DESTADDRESS, PRINTERID FROM TBDPSCONNECTION ";

            if (id != InitField.iNumberOpt)
            {
                sqlWhere = sqlWhere + "AND ID = " + id.ToString() + " ";
            }

            sql += sqlWhere.Length > 0 ? " WHERE " + sqlWhere.Substring(4) : string.Empty;

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Updates the shared record first. A null DestAddress is stored as an empty string, and
        /// Printer must not be null because its ID is read directly.
        /// </summary>
        public void SetDPSConnection(DPSConnectionVO dps)
        {
            UpdateConnection(dps);

            StringBuilder sb = new StringBuilder();
            sb.Append("UPDATE TBDPSCONNECTION SET ");
            sb.Append("DESTADDRESS = ").Append(dbProvider.DBParameterPrefix()).Append("DESTADDRESS, ");
            sb.Append("PRINTERID = ").Append(dps.Printer.id).Append(" ");
            sb.Append(" WHERE ID = ").Append(dps.id);

            string sql = sb.ToString();

            DataBaseParameters param = new DataBaseParameters(dbProvider);
            param.Add("DESTADDRESS", dps.DestAddress ?? string.Empty);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, param, false);
        }

        /// <summary>
        /// Uses the same guards as RemoveFormConnection except for the entry-job scan. The shared
        /// record and the DPS row are removed only when no link component uses this ID as OUTPUTID.
        /// </summary>
        public void RemoveDPSConnection(int id)
        {
            VerifyExistProcess(id);

            string sql = string.Empty;
            object objNRows = new object();

            sql = "SELECT COUNT(OUTPUTID) FROM TBNDDLINKCOMPONENT WHERE OUTPUTID = " + id.ToString();
            objNRows = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql);
            if (objNRows.ToString() == "0")
            {
                this.RemoveConnections(new int[] { id });
                sql = "DELETE FROM TBDPSCONNECTION WHERE ID = " + id.ToString();
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
            }
            else
            {
                throw new BusinessException("A Conexão não pode ser excluída pois está vinculada a um TORRELIOJob.");
            }
        }

        /// <summary>
        /// Returns null when there is no joined row, and the inner join to TBPRINTER counts toward
        /// that. The printer is then reloaded through the job DAO, on the same connection and
        /// transaction, and only its ID and name are copied into the VO.
        /// </summary>
        public DPSConnectionVO FindDPSConnection(int id)
        {
            string sql = @"
                SELECT CONN.ID, CONN.NAME, DPS.DESTADDRESS, DPS.PRINTERID, pr.NAME AS PRINTERNAME
                FROM   TBDPSCONNECTION DPS
                    INNER JOIN TBCONNECTION CONN ON DPS.ID = CONN.ID
                    INNER JOIN TBPRINTER pr ON DPS.PRINTERID = pr.ID
                WHERE CONN.ID = " + id.ToString();

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count == 0) return null;

            DataRow row = ds.Tables[0].Rows[0];
            DPSConnectionVO dps = new DPSConnectionVO();
            dps.id = Convert.ToInt32(row["ID"]);
            dps.name = Convert.ToString(row["NAME"]);
            dps.DestAddress = Convert.ToString(row["DESTADDRESS"]);

            if (!(row["PRINTERID"] == DBNull.Value))
            {
                IJobDAO jobDao = (IJobDAO)DatabaseContext.Instance.Provider.GetDAO(DAOConst.JobDAO, dbConnection, dbTransaction);
                DataSet printerData = jobDao.GetPrinter(Convert.ToInt32(row["PRINTERID"]), InitField.iTextOpt);

                // If the job DAO returns no printer row, dps.Printer keeps whatever value a new
                // DPSConnectionVO gives it.
                if (printerData.Tables[0].Rows.Count > 0)
                {
                    eForms.VO.Printer.PrinterVO objPrinter = new eForms.VO.Printer.PrinterVO();
                    objPrinter.id = Convert.ToInt32(printerData.Tables[0].Rows[0]["ID"]);
                    objPrinter.name = Convert.ToString(printerData.Tables[0].Rows[0]["NAME"]);
                    dps.Printer = objPrinter;
                }
            }

            return dps;
        }
    }
}
