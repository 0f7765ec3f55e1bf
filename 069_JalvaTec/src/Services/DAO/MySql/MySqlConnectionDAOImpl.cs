using System;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO.Core;
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Connection DAO: the shared SQL of AbstractConnectionDAOImpl, with its own form where
    /// that SQL is provider-specific.
    /// </summary>
    public class MySqlConnectionDAOImpl : AbstractConnectionDAOImpl
    {
        /// <summary>
        /// The shared query with MariaDB's typed NULL (CAST ... AS CHAR) and the tables under their names.
        /// </summary>
        public override DataSet GetInputConnection(int id)
        {
            String SQL = @"
                select CONN.ID ID, CONN.NAME NAME, INP.INPUTFILEPATH INPUTFILEPATH, INP.KIND KIND, INP.NUMBEROFLINES NUMBEROFLINES,
                    cast(null as char(255)) as DBCONNECTIONSTRING, cast(null as char(255)) as DBTABLENAME, cast(null as char(255)) as DBPROVIDERKIND
                from TBINPUTCONNECTION INP, TBCONNECTION CONN
                where INP.ID = CONN.ID {0}
                union
                select CONN.ID ID, CONN.NAME NAME, cast(null as char(255)) as INPUTFILEPATH, 2 as KIND, 0 as NUMBEROFLINES,
                    DBC.CONNECTIONSTRING DBCONNECTIONSTRING, DBC.TABLENAME DBTABLENAME, DBC.PROVIDERKIND DBPROVIDERKIND
                from TBDATABASEINPUTCONNECTION DBC, TBCONNECTION CONN
                where DBC.ID = CONN.ID {0}";

            SQL = id != InitField.iNumberOpt ? string.Format(SQL, "AND CONN.ID = " + id.ToString()) : string.Format(SQL, string.Empty);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, SQL);
        }

        /// <summary>
        /// The connection of one of the document's manifestation processes, 0 when none (LIMIT where the
        /// shared form uses TOP).
        /// </summary>
        public override int FindNfeConnectionByLogDocId(long logDocId)
        {
            string query = string.Format("SELECT CONNECTIONID FROM TBPROCESS WHERE LOGDOCID = {0}LOGDOCID AND KIND IN (" + GetNFeManifestationProcessKinds() + ") AND CONNECTIONID IS NOT NULL LIMIT 1", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("LOGDOCID", logDocId);

            object connectionId = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, parameters);
            return connectionId == null || connectionId is DBNull ? 0 : Convert.ToInt32(connectionId);
        }

        /// <summary>
        /// Adds the CT-e QR code columns in MariaDB's form (one ADD of a column list, as on Oracle; the shared
        /// text adds the second column without ADD).
        /// </summary>
        public override void CreateQrCodeColumnsCTe()
        {
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, "ALTER TABLE TBCTECONNECTION ADD (CTEQRCODE VARCHAR(255), CABVERSIONQRCODE VARCHAR(20))", false);
        }

        /// <summary>
        /// Adds the MDF-e QR code columns in MariaDB's form.
        /// </summary>
        public override void CreateQrCodeColumnsMDFe()
        {
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, "ALTER TABLE TBMDFECONNECTION ADD (MDFEQRCODE VARCHAR(255), CABVERSIONQRCODE VARCHAR(20))", false);
        }

        /// <summary>
        /// Whether the table of the current database has the column (the shared query without the schema reads
        /// every database of the server).
        /// </summary>
        public override bool ExistColumn(string tableName, string columnName)
        {
            string query = string.Format("SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = {0}TABLE_NAME AND COLUMN_NAME = {0}COLUMN_NAME", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("TABLE_NAME", tableName);
            parameters.Add("COLUMN_NAME", columnName);
            return Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, parameters)) > 0;
        }
    }
}
