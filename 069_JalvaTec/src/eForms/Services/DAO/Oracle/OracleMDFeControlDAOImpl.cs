/*
 * Creates and detects the TBMDFECONTROL table in Oracle. CreateDatabaseStructure first calls
 * DatabaseStructureExists and, if the table is missing, runs the DDL for the table, then the
 * sequence, then the trigger, on the inherited connection. Both methods turn any exception into
 * false.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO;
using System.Dynamic;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleMDFeControlDAOImpl : AbstractMDFeControlDAOImpl
    {

        #region Implementation of IComponentDAO

        /// <summary>
        /// Returns true both when the structure already existed and when it was just created. Each
        /// Oracle DDL statement commits on its own, so a failure after the table step leaves the
        /// table in place and the method returns false.
        /// </summary>
        public override bool CreateDatabaseStructure()
        {
            try
            {
                if (!this.DatabaseStructureExists())
                {
                    #region Criação tabela MDFeControl
                    string strSql = @"CREATE TABLE  TBMDFECONTROL 
                               (
                                    ID NUMBER(20, 0) NOT NULL ENABLE,
                                    LOGDOCID NUMBER(20, 0) NOT NULL ENABLE,
                                    EMISSIONDATE TIMESTAMP(6) NOT NULL ENABLE,
                                    CNPJEMIT NUMBER(20, 0) NOT NULL ENABLE,
                                    TPEMIT SMALLINT NOT NULL ENABLE,
                                    UFORIG VARCHAR(2) NOT NULL ENABLE,
                                    UFDEST VARCHAR(2) NOT NULL ENABLE,
                                    PLATENUMBER VARCHAR(7) NOT NULL ENABLE,
                                    TOTALROUTES SMALLINT NOT NULL ENABLE,
                                    CONSTRAINT PK_TBMDFECONTROL PRIMARY KEY(ID) ENABLE
                                )";

                    DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, strSql);

                    #region Sequence e Trigger de incremento automatico
                    // The sequence starts at 1, steps by 1 and caches 20 values; cached values
                    // still unused at shutdown are skipped, so IDs can have gaps.
                    strSql = @"CREATE SEQUENCE ""TBMDFECONTROL_SEQ""  MINVALUE 1 MAXVALUE 999999999999999999999999999 INCREMENT BY 1 START WITH 1 CACHE 20 ORDER  NOCYCLE";
                    DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, strSql);
                    // The trigger fills ID from the sequence only when an insert leaves it NULL;
                    // an insert that supplies an explicit ID bypasses the sequence.
                    strSql = @"CREATE OR REPLACE TRIGGER ""TBMDFECONTROL_BI"" BEFORE INSERT ON TBMDFECONTROL FOR EACH ROW WHEN(new.ID IS NULL) BEGIN SELECT TBMDFECONTROL_SEQ.NEXTVAL INTO :new.ID FROM dual; END;";
                    DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, strSql);
                    // Enables the trigger explicitly after it is created.
                    strSql = @"ALTER TRIGGER ""TBMDFECONTROL_BI"" ENABLE";
                    DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, strSql);
                    #endregion

                    #endregion
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        public override bool DatabaseStructureExists()
        {
            // USER_TABLES lists only the current schema's tables and stores unquoted names in
            // upper case, which is why the literal is upper case.
            string strSql = @"SELECT COUNT(*) FROM USER_TABLES WHERE TABLE_NAME = 'TBMDFECONTROL'";
            try
            {
                System.Data.DataSet ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, strSql, this.dbProvider);
                // True only when the count parses and is positive; a missing table gives a count
                // of 0.
                return ds != null && ds.Tables.Count > 0 && int.TryParse(ds.Tables[0].Rows[0][0].ToString(), out int count) && count > 0;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
