/*
 * Provides Informix data access for connections. It reads form, input, NFe and cold connection
 * settings, checks and adds table columns, and seeds an NFe event output connection. Every
 * statement goes through DataBaseHelper on the inherited dbConnection and dbTransaction. The cold
 * connection lookups combine two queries: connections granted through TBCOLDPERMISSION, and
 * connections with no permission rows whose metadata yields no allowable fields. CreateOutputNFe
 * depends on step order: it inserts into TBCONNECTION, reads the highest ID back, then inserts the
 * linked TBNFECONNECTION row under that ID.
 */
using JalvaTec.eForms.VO.Util;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxConnectionDAOImpl : AbstractConnectionDAOImpl
    {
        public override void RemoveObjectsAuxiliary(string name, string type)
        {
            string query = "DROP TABLE {0}";
           
            // The name is placed directly into the DROP TABLE text, so it must be a valid Informix
            // table identifier.
            query = string.Format(query, name);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query);
        }

        public override DataSet FindAllFormsConnections()
        {
            string query;

            // Form settings are matched to their base connection by the shared ID through an
            // implicit join. NVL reports PRINTDIRECT as 1 when the stored value is null.
            query = @"
                SELECT CONN.ID AS ID,
                       CONN.NAME AS NAME,
                       FORM.DESTADDRESS AS DESTADDRESS,
                       NVL(FORM.PRINTDIRECT, 1) AS PRINTDIRECT,
                       FORM.LOCALDIRECTORY AS LOCALDIRECTORY,
                       FORM.MAXDOCUMENTSONLOT AS MAXDOCUMENTSONLOT,
                       FORM.LOTTIMEOUT AS LOTTIMEOUT,
                       FORM.SORTDOCUMENTS SORTDOCUMENTS,
                       FORM.SORTKIND SORTKIND
                FROM TBFORMCONNECTION FORM, TBCONNECTION CONN 
                WHERE FORM.ID = CONN.ID";

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
        }
        
        /// <summary>
        /// Buscar as configurações de input de arquvio
        /// </summary>
        public override DataSet GetInputConnection(int id)
        {
            string query;

            // File inputs and database inputs are merged with UNION. The typed NULL casts give
            // both branches matching column types, and database inputs always report KIND 2 and
            // NUMBEROFLINES 0. The same {0} filter appears in both branches.
            query = @"
                SELECT CONN.id AS ID,
                      CONN.NAME AS NAME,
                      INP.INPUTFILEPATH AS INPUTFILEPATH,
                      INP.KIND AS KIND,
                      INP.NUMBEROFLINES AS NUMBEROFLINES,
                      CAST (NULL AS LVARCHAR(255)) AS DBCONNECTIONSTRING,
                      CAST (NULL AS VARCHAR(255)) AS DBTABLENAME,
                      CAST (NULL AS INT8) AS DBPROVIDERKIND
                from tbinputconnection INP, tbconnection CONN
                WHERE INP.id = CONN.id {0}

                UNION 

                SELECT CONN.id AS ID,
                      CONN.NAME AS NAME,
                      CAST (NULL AS VARCHAR(255)) AS INPUTFILEPATH,
                      2 AS KIND,
                      0 AS NUMBEROFLINES,
                      DBC.CONNECTIONSTRING AS DBCONNECTIONSTRING,
                      DBC.TABLENAME AS DBTABLENAME,
                      DBC.PROVIDERKIND AS DBPROVIDERKIND
                from tbdatabaseinputconnection DBC, tbconnection CONN
                WHERE DBC.id = CONN.id {0}";

            // Passing InitField.iNumberOpt as id leaves the filter empty, so every input
            // connection of both kinds is returned. Any other id adds "AND CONN.ID = id" to both
            // branches.
            if (id != InitField.iNumberOpt)
                query = string.Format(query, "AND CONN.ID = " + id);
            else
                query = string.Format(query, "");

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
        }

        public override int FindNfeConnectionByLogDocId(long logDocId)
        {
            // FIRST 1 is Informix's row limit. The process kinds returned by
            // GetNFeManifestationProcessKinds are inserted verbatim into the IN list, and rows
            // without a CONNECTIONID are excluded.
            string query = string.Format("SELECT FIRST 1 CONNECTIONID" +
                                         " FROM TBPROCESS" +
                                         " WHERE LOGDOCID = {0}" +
                                         " AND KIND IN ({1})" +
                                         " AND CONNECTIONID IS NOT NULL", logDocId, GetNFeManifestationProcessKinds());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);

            // No matching process yields connection id 0.
            if (ds.Tables[0].Rows.Count == 0) return 0;

            // get first Record
            DataRow row = ds.Tables[0].Rows[0];

            int conId = int.Parse(row["CONNECTIONID"].ToString());
            return conId;
        }

        public override List<int> FindAllColdConnectionIds(List<int> userIDs)
        {
            DataBaseParameters dbParams = new DataBaseParameters();
            string dbPrefix = dbProvider.DBParameterPrefix();
            // Builds one OR-ed condition per user, each with its own parameter. For example, users
            // [5, 9] give "USERID = <prefix>USERID_0 OR USERID = <prefix>USERID_1", bound to 5 and
            // 9.
            StringBuilder query = new StringBuilder("SELECT DISTINCT(COLDCONNECTIONID) AS ID FROM TBCOLDPERMISSION");
            query.Append(" WHERE (");
            int cont = 0;
            
            foreach (int userID in userIDs)
            {
                if (cont > 0)
                    query.Append(" OR ");
                query.Append(" USERID = " + dbPrefix + "USERID_" + cont);
                dbParams.Add(dbProvider.CreateParameter("USERID_" + cont, userID, ParameterDirection.Input, DbType.Int32));
                ++cont;
            }
            
            query.Append(")");
            List<int>   ids = new List<int>();

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query.ToString(), dbParams);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ids.Add(System.Convert.ToInt32(dr["ID"]));
            }

            // These connections have no permission row at all. Each is kept only when its metadata
            // file, loaded into ColdMetadataVO, produces an empty allowable field list.
            string queryNoPermission = "SELECT ID, METADATAFILE FROM TBCOLDCONNECTION WHERE ID NOT IN(SELECT DISTINCT (COLDCONNECTIONID) FROM TBCOLDPERMISSION)";
            ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, queryNoPermission);
            List<int> idsNoPermission = new List<int>();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ColdMetadataVO metadata = new ColdMetadataVO();
                metadata.LoadFields(dr["METADATAFILE"].ToString(), false);

                List<ColdFieldVO> allowedListAux = metadata.GetAllowebleFieldList();
                if (allowedListAux.Count == 0)
                    idsNoPermission.Add(System.Convert.ToInt32(dr["ID"]));
            }

            // The two id sets cannot overlap, because one comes from TBCOLDPERMISSION and the
            // other excludes every id found there. The result lists unrestricted connections
            // first, then the permitted ones.
            idsNoPermission.AddRange(ids);
            return idsNoPermission;
        }

        public override List<int> FindAllColdConnectionIdsAllowed(List<int> userIDs)
        {
            DataBaseParameters dbParams = new DataBaseParameters();
            // Only the first user id is used, and only grants with DENIED = 0 are counted. userIDs
            // must hold at least one element, because index 0 is read unconditionally.
            string query = "SELECT DISTINCT(COLDCONNECTIONID) FROM TBCOLDPERMISSION WHERE USERID = {0}USERID AND DENIED = 0";
            dbParams.Add("USERID", userIDs[0], ParameterDirection.Input);
            query = string.Format(query, dbProvider.DBParameterPrefix());
            List<int>   ids = new List<int>();

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query.ToString(), dbParams);

            // When that user has at least one grant, the unrestricted connections with no
            // allowable fields are appended after the granted ids. With no grant, the result falls
            // back to FindAllColdConnectionIds over all given users, where the DENIED flag is not
            // filtered.
            if(ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                    ids.Add(System.Convert.ToInt32(dr["COLDCONNECTIONID"]));

                string queryNoPermission = "SELECT ID, METADATAFILE FROM TBCOLDCONNECTION WHERE ID NOT IN(SELECT DISTINCT (COLDCONNECTIONID) FROM TBCOLDPERMISSION)";
                ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, queryNoPermission);

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    ColdMetadataVO metadata = new ColdMetadataVO();
                    metadata.LoadFields(dr["METADATAFILE"].ToString(), false);

                    List<ColdFieldVO> allowedListAux = metadata.GetAllowebleFieldList();
                    if (allowedListAux.Count == 0)
                        ids.Add(System.Convert.ToInt32(dr["ID"]));
                }
            } else
            {
                ids = FindAllColdConnectionIds(userIDs);
            }

            return ids;
        }

        public override bool ExistColumn(string tableName, string columnName)
        {
            string dbPrefix = dbProvider.DBParameterPrefix();
            // Reads the Informix system catalog. tabtype 'T' keeps ordinary tables, and tabid >=
            // 100 skips the catalog's own tables.
            string query = "SELECT c.colname " +
                    "FROM \"informix\".systables AS t, \"informix\".syscolumns AS c " +
                    "WHERE t.tabid = c.tabid " +
                        "AND t.tabtype = 'T' " +
                        "AND t.tabid >= 100 " +
                        "AND t.tabname = " + dbPrefix + "TABNAME " +
                        "AND c.colname = " + dbPrefix + "COLNAME " +
                    "ORDER BY t.tabname, c.colno";

            DataBaseParameters dbParams = new DataBaseParameters();
            // Both names are lower-cased to match the catalog, where undelimited identifiers are
            // stored in lowercase.
            dbParams.Add(dbProvider.CreateParameter("TABNAME", tableName.ToLower(), ParameterDirection.Input, DbType.String));
            dbParams.Add(dbProvider.CreateParameter("COLNAME", columnName.ToLower(), ParameterDirection.Input, DbType.String));

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, dbParams);
            // Returns true as soon as any catalog row matches the table and column pair.
            if (ds.Tables[0].Rows.Count == 0)
                return false;

            return true;
        }

        public override void CreateQrCodeColumnsCTe()
        {
            // Informix's BEFORE clause places the new column ahead of CTEEVENT. Running this
            // statement first, then the CABVERSIONQRCODE one, leaves CTEQRCODE, CABVERSIONQRCODE,
            // CTEEVENT in that order.
            string query = "ALTER TABLE TBCTECONNECTION ADD CTEQRCODE VARCHAR(255) BEFORE CTEEVENT;";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, false);

            query = "ALTER TABLE TBCTECONNECTION ADD CABVERSIONQRCODE VARCHAR(20) BEFORE CTEEVENT;";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, false);
        }

        public override void CreateQrCodeColumnsMDFe()
        {
            // Same pattern as the CTe variant: MDFEQRCODE and then CABVERSIONQRCODE are placed
            // before MDFEEVENT.
            string query = "ALTER TABLE TBMDFECONNECTION ADD MDFEQRCODE VARCHAR(250) BEFORE MDFEEVENT;";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, false);

            query = "ALTER TABLE TBMDFECONNECTION ADD CABVERSIONQRCODE VARCHAR(20) BEFORE MDFEEVENT;";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, false);
        }
        
        public override void UpdateQrcodeColumnsCTe()
        {
        
        }

        public override void UpdateQrcodeColumnsMDFe()
        {
            
        }

        public override void CreateOutputNFe(string tpAmb)
        {
            string nameSVRS = "SVRS Eventos Homologação";
            string pointSVRS = "https://nfe-homologacao.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx";

            // Only tpAmb "1" selects the production name and endpoint. Any other value, such as
            // "2", keeps the homologation pair.
            if (tpAmb == "1")
            {
                nameSVRS = "SVRS Eventos Produção";
                pointSVRS = "https://nfe.svrs.rs.gov.br/ws/recepcaoevento/recepcaoevento4.asmx";
            }

            string query = "INSERT INTO TBCONNECTION (NAME) VALUES ('" + nameSVRS + "');";
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query);

            // The new connection's ID is read back as the highest ID in TBCONNECTION, so this must
            // follow the insert above on the same connection and transaction.
            query = "SELECT MAX(ID) FROM TBCONNECTION";
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, dbProvider);
            long connectionId = 0;
            if (ds.Tables[0].Rows[0][0] != null)
                connectionId = System.Convert.ToInt64(ds.Tables[0].Rows[0][0]);

            // The placeholders take the new ID ({0}), the event endpoint ({1}) and the parameter
            // prefix for AMBIENTTYPE ({2}). UF and the config XML are fixed literals, and the
            // config lists a single supported event.
            query = @"INSERT INTO TBNFECONNECTION (ID,NFEEVENT,CABVERSIONEVENT,AMBIENTTYPE,UF,CONFIGXML) VALUES(
                    {0},         
                    '{1}',
                    '1.00',
                    {2}AMBIENTTYPE,
                    92,
                    '<NFeConnectionConfig><fields><ControlCancelTime>False</ControlCancelTime><TimeLimitCanc>1440</TimeLimitCanc><TimeZone>0</TimeZone><USEONLYDEFAULTNAMESPACE>False</USEONLYDEFAULTNAMESPACE><CurrentStatus>1</CurrentStatus><FillDestFieldsNT>False</FillDestFieldsNT><SupportedEvents><Event><Description>Cancelamento</Description><Code>110111</Code></Event></SupportedEvents><ProcessCancAsEvent>True</ProcessCancAsEvent><CompactedSending>False</CompactedSending></fields></NFeConnectionConfig>');";

            query = string.Format(query, connectionId, pointSVRS, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParams = new DataBaseParameters();
            // tpAmb is bound as a string parameter for AMBIENTTYPE; the other values are already
            // formatted into the text.
            dbParams.Add(dbProvider.CreateParameter("AMBIENTTYPE", tpAmb, ParameterDirection.Input, DbType.String));

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, dbParams, false);
        }
    }
}
