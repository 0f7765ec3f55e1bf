/*
 * Creates the TBMDFECONTROL table when it is missing. CreateDatabaseStructure checks
 * DatabaseStructureExists first, so calling it again leaves an existing table alone. Both methods
 * turn any exception into a false result instead of throwing. The existence check reads SYSTABLES
 * and compares names case-insensitively.
 */
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO.MDFeControl;
using IfxType = IBM.Data.Informix.IfxType;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxMDFeControlDAOImpl : AbstractMDFeControlDAOImpl
    {
        public override bool CreateDatabaseStructure()
        {
            try
            {
                if (!DatabaseStructureExists())
                {
                    // SERIAL8 lets the database assign ID values on insert.
                    string queryCreate = @"CREATE TABLE TBMDFECONTROL (
                                            ID           SERIAL8 NOT NULL,
                                            LOGDOCID     INT8 NOT NULL,
                                            EMISSIONDATE DATETIME YEAR TO FRACTION(5) NOT NULL,
                                            CNPJEMIT     INT8 NOT NULL,
                                            TPEMIT       SMALLINT NOT NULL,
                                            UFORIG       VARCHAR(2) NOT NULL,
	                                        UFDEST       VARCHAR(2) NOT NULL,
	                                        PLATENUMBER  VARCHAR(7) NOT NULL,
	                                        TOTALROUTES  SMALLINT NOT NULL
                                        );";

                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, queryCreate);
                }

                return true;
            }
            catch
            {
                // The error detail is dropped, so the caller sees only false.
                return false;
            }
        }

        public override bool DatabaseStructureExists()
        {
            try
            {
                string sqlQuery = "SELECT COUNT(*) FROM SYSTABLES WHERE UPPER(TABNAME) = UPPER('TBMDFECONTROL')";

                // Runs with a null transaction, so the check does not go through dbTransaction.
                DataSet result = DataBaseHelper.ExecuteDataSet(dbConnection, null, CommandType.Text, sqlQuery, provider: dbProvider);

                int count;
                // Returns true only when a table came back, its first cell parses as an int, and
                // that count is above zero. A missing row throws and is caught, giving false.
                return result != null && result.Tables.Count > 0 && int.TryParse(result.Tables[0].Rows[0][0].ToString(), out count) && count > 0;

            }
            catch
            {
                return false;
            }
        }

    }
}
