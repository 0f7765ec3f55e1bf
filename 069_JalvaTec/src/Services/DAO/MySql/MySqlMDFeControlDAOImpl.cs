using System;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the MDFeControl DAO: the shared SQL of AbstractMDFeControlDAOImpl runs as it stands; the
    /// control table, created at run time as on the other engines, is looked up in the current schema's catalogue and
    /// created in MariaDB's DDL.
    /// </summary>
    public class MySqlMDFeControlDAOImpl : AbstractMDFeControlDAOImpl
    {
        /// <summary>
        /// Whether TBMDFECONTROL exists in the current database; any error reports false.
        /// </summary>
        public override bool DatabaseStructureExists()
        {
            try
            {
                string sql = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = DATABASE() AND UPPER(TABLE_NAME) = 'TBMDFECONTROL'";
                return Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql)) > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Creates TBMDFECONTROL when missing (ID by AUTO_INCREMENT, the issuer as the split CNPJ columns the DAO writes
        /// beside the old CNPJEMIT); true when it exists afterwards, false on any error.
        /// </summary>
        public override bool CreateDatabaseStructure()
        {
            try
            {
                if (!DatabaseStructureExists())
                {
                    string sql = @"CREATE TABLE TBMDFECONTROL (
                                    ID BIGINT AUTO_INCREMENT NOT NULL,
                                    LOGDOCID BIGINT NOT NULL,
                                    EMISSIONDATE DATETIME(3) NOT NULL,
                                    CNPJEMIT BIGINT,
                                    TPEMIT SMALLINT NOT NULL,
                                    UFORIG VARCHAR(2) NOT NULL,
                                    UFDEST VARCHAR(2) NOT NULL,
                                    PLATENUMBER VARCHAR(7) NOT NULL,
                                    TOTALROUTES SMALLINT NOT NULL,
                                    CNPJEMITSTR VARCHAR(14),
                                    CNPJEMITBASE BIGINT,
                                    CNPJEMITORDEM INT,
                                    CNPJEMITDV SMALLINT,
                                    PRIMARY KEY (ID))";
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
