/*
 * Informix data access for jobs and printers, run on the inherited dbConnection and dbTransaction.
 * The two removal methods first clear references in TBNDDJOB and then delete the thread or
 * executor row. Printer lookups resolve each printer's key as its PRINTERKEY or, when that is
 * null, the linked user's name. GetPrinter filters in SQL, while the key lookups load every
 * printer row and filter it in memory, ignoring case, into a newly built table.
 * ExistJobByEventInputFilePath maps an input file path to connection IDs and then searches job
 * entry XML for those IDs.
 */
using System;
using System.Data;
using System.Data.OleDb;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxJobDAOImpl : AbstractJobDAOImpl
    {

        /// <summary>
        /// Job rows have THREADID set to null before the thread row is deleted, so no job is left
        /// pointing at the removed thread. Both statements run on the same dbTransaction.
        /// </summary>
        public override void RemoveThreadJob(int id)
        {
            //Atualiza tabela job colocando o id da thread igual a nulo
            string sql = "UPDATE TBNDDJOB SET THREADID = NULL WHERE THREADID = " + id;
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);

            //Exclui a referencia da thread na tabela
            sql = "DELETE FROM TBTHREADJOB WHERE ID = " + id;
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Uses the same two-step order as RemoveThreadJob, applied to ENTRYEXECUTORID and
        /// TBENTRYEXECUTOR.
        /// </summary>
        public override void RemoveEntryExecutor(int id)
        {
            //Atualiza tabela job colocando o id do executor igual a nulo
            string sql = "UPDATE TBNDDJOB SET ENTRYEXECUTORID = NULL WHERE ENTRYEXECUTORID = " + id;
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);

            //Exclui a referencia do executor na tabela
            sql = "DELETE FROM TBENTRYEXECUTOR WHERE ID = " + id;
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        public override DataSet GetPrinter(int id, string name)
        {
            //QUERY DE LEITURA DE IMPRESSORAS
            string sql = String.Empty;
            // NVL applies the same key fallback as the in-memory lookups: PRINTERKEY, or the user
            // name when it is null.
            string select = @"SELECT P.ID, P.NAME, P.DRIVERID, NVL(PK.PRINTERKEY,U.NAME) AS PRINTERKEY, U.ID AS USERID  FROM TBPRINTER P
                            LEFT JOIN TBPRINTERKEYS PK ON P.ID = PK.PRINTERID
                            LEFT JOIN TBUSER U ON U.ID = PK.USERID ";
            DataBaseParameters pList = new DataBaseParameters(DatabaseContext.Instance.Provider);

            //PARAMETROS DE PESQUISA
            if (id != InitField.iNumberOpt)
            {
                // Each filter starts with "AND " so the WHERE built below can drop the first four
                // characters. With id 5 and name left at its default, the clause becomes "WHERE
                // P.ID = {0}ID ".
                sql += "AND P.ID = {0}ID ";
                pList.Add("ID", id);
            }

            // A name equal to InitField.iTextOpt adds no filter. If both arguments are defaults,
            // every printer is returned.
            if (name != InitField.iTextOpt)
            {
                sql += "AND P.NAME = {0}NAME ";
                pList.Add("NAME", name);
            }

            select += sql.Length > 0 ? " WHERE " + sql.Substring(4) : string.Empty;
            // Sorts by printer ID, then by the resolved key.
            select += " ORDER BY 1, 4";
            // Replaces {0} with the provider's parameter prefix so the placeholders match the
            // names added to pList.
            select = string.Format(select, dbProvider.DBParameterPrefix());
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, select, pList);
        }

        public override DataSet GetPrinterByPrinterKey(string printerKey)
        {
            string select = @"SELECT P.ID, P.NAME, P.DRIVERID, PK.PRINTERKEY, U.ID AS USERID, U.NAME AS USERNAME  FROM TBPRINTER P
                            LEFT JOIN TBPRINTERKEYS PK ON P.ID = PK.PRINTERID
                            LEFT JOIN TBUSER U ON U.ID = PK.USERID ";

            // The query has no WHERE clause, so every printer row is loaded and filtered below.
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, select);

            DataSet returnDataSet = new DataSet();
            DataTable returnDataTable = new DataTable();
            returnDataTable.Columns.Add("ID");
            returnDataTable.Columns.Add("NAME");
            returnDataTable.Columns.Add("DRIVERID");
            returnDataTable.Columns.Add("PRINTERKEY");
            returnDataTable.Columns.Add("USERID");
            returnDataTable.Columns.Add("USERNAME");
            returnDataSet.Tables.Add(returnDataTable);

            if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
            {
                foreach(DataRow row in dataSet.Tables[0].Rows)
                {
                    // Falls back to USERNAME when PRINTERKEY is null, and lowercases the key so
                    // the comparison ignores case.
                    string key =  row.IsNull("PRINTERKEY") ? row["USERNAME"].ToString().ToLower() : row["PRINTERKEY"].ToString().ToLower();

                    if(key == printerKey.ToLower()) 
                    {
                        // Copies the raw PRINTERKEY, which stays DBNull when the match came from
                        // the user name.
                        returnDataTable.Rows.Add(new object[]{
                            row["ID"],
                            row["NAME"],
                            row["DRIVERID"],
                            row["PRINTERKEY"],
                            row["USERID"],
                            row["USERNAME"],
                        });
                    }
                }
            }

            return returnDataSet;
        }

        /// <summary>
        /// Works like GetPrinterByPrinterKey, but keeps each row whose resolved key equals any
        /// entry of keys, ignoring case. A row is added once even when keys holds duplicates.
        /// </summary>
        public override DataSet GetPrintersByPrinterKeys(System.Collections.Generic.List<string> keys)
        {
            string select = @"SELECT P.ID, P.NAME, PK.PRINTERKEY, U.NAME AS USERNAME  FROM TBPRINTER P
                            LEFT JOIN TBPRINTERKEYS PK ON P.ID = PK.PRINTERID
                            LEFT JOIN TBUSER U ON U.ID = PK.USERID";

            select = string.Format(select, dbProvider.DBParameterPrefix());
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, select);

            DataSet returnDataSet = new DataSet();
            DataTable returnDataTable = new DataTable();
            returnDataTable.Columns.Add("ID");
            returnDataTable.Columns.Add("NAME");
            returnDataTable.Columns.Add("PRINTERKEY");
            returnDataTable.Columns.Add("USERNAME");
            returnDataSet.Tables.Add(returnDataTable);

            if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
            {
                foreach(DataRow row in dataSet.Tables[0].Rows)
                {
                    string key =  row.IsNull("PRINTERKEY") ? row["USERNAME"].ToString().ToLower() : row["PRINTERKEY"].ToString().ToLower();

                    if(keys.Exists(x => x.ToLower() == key)) 
                    {
                        returnDataTable.Rows.Add(new object[]{
                            row["ID"],
                            row["NAME"],
                            row["PRINTERKEY"],
                            row["USERNAME"],
                        });
                    }
                }
            }

            return returnDataSet;
        }

        public override bool ExistJobByEventInputFilePath(string inputFilePath)
        {
            // Both the stored path and the argument are lowercased, so the match ignores case.
            string sql = @"SELECT ID FROM TBINPUTCONNECTION INP 
                           WHERE LOWER(INP.INPUTFILEPATH) = {0}INPUTFILEPATH";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parms = new DataBaseParameters();
            parms.Add("INPUTFILEPATH", inputFilePath.ToLower());

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parms);

            // When no input connection has this path, the method returns false without reading any
            // jobs.
            if (dataSet.Tables[0].Rows.Count > 0)
            {
                string sqlJob = @"SELECT JOB.ENTRYXML FROM TBNDDJOB JOB WHERE JOB.KIND IN (10,11)";
                DataSet dsJob = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlJob);

                foreach (DataRow row in dsJob.Tables[0].Rows)
                {
                    foreach (DataRow r in dataSet.Tables[0].Rows)
                    {
                        int id = Convert.ToInt32(r[0]);
                        // The closing tag is part of the search text, so ID 1 does not match an
                        // entry holding <EventInputConnectionId>12</EventInputConnectionId>.
                        string entryXmlId = string.Format("<EventInputConnectionId>{0}</EventInputConnectionId>", id);

                        // Returns at the first job whose entry XML holds any of the matching
                        // connection IDs.
                        if (row[0].ToString().IndexOf(entryXmlId) > -1)
                            return true;
                    }                
                }
            }  
            
            return false;
        }

        
    }
}
