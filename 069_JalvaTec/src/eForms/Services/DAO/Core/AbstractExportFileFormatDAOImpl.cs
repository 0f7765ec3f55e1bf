/*
 * Reads and writes export file format records in the TBEXPORTFILEFORMAT table, each made of an id,
 * a name and a configuration object stored as XML text. Every statement runs on the inherited
 * dbConnection and dbTransaction, so the calls join whatever transaction the caller has open.
 * Queries are written with a {0} placeholder before each parameter name, and string.Format fills
 * in the provider's parameter prefix before the statement runs. Reads send every row through
 * FillExportFileFormat, which deserializes CONFIGXML; Insert and Update serialize Config into that
 * same column, so the two directions have to stay matched.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.Services.DAO;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public class AbstractExportFileFormatDAOImpl : AbstractDAOImpl, IExportFileFormatDAO
    {
        /// <summary>
        /// Deletes by id and does not check for jobs or connections that still reference the
        /// format; callers can ask CanDelete first.
        /// </summary>
        public void Delete(long id)
        {
            string query = "DELETE FROM TBEXPORTFILEFORMAT WHERE ID = {0}ID";
            query = string.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("ID", id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }

        /// <summary>
        /// Returns true when some other record has the same name, ignoring letter case. Pass the
        /// record's own id so it is not counted against itself; an id that matches no row makes
        /// every row count.
        /// </summary>
        public bool ExistByName(long id, string name)
        {
            string query = "SELECT COUNT(ID) FROM TBEXPORTFILEFORMAT WHERE ID <> {0}ID AND LOWER(NAME) = {0}NAME";
            query = string.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("ID", id);
            // Both sides are lowercased, so "Invoice" and "INVOICE" count as the same name. A null
            // name throws here, before any query runs.
            parameters.Add("NAME", name.ToLower());

            var count = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            return Convert.ToInt32(count) > 0;
        }

        /// <summary>
        /// Returns true only when no TBNDDJOB row and no TBCOLDCONNECTION row points to the format
        /// through EXPORTFILEFORMATID.
        /// </summary>
        public bool CanDelete(long id)
        {
            // Both tables are LEFT JOINed, so the format row stays in the result even when it has
            // no references, and the WHERE clause then keeps only joined rows that hold a
            // reference. For example, one job and no connections gives a count of 1, so CanDelete
            // returns false.
            string query = @"SELECT COUNT(EX.ID) FROM TBEXPORTFILEFORMAT EX
                           LEFT JOIN TBNDDJOB JOB ON EX.ID = JOB.EXPORTFILEFORMATID
                           LEFT JOIN TBCOLDCONNECTION COLD ON EX.ID = COLD.EXPORTFILEFORMATID
                           WHERE EX.ID = {0}ID AND (JOB.ID IS NOT NULL OR COLD.ID IS NOT NULL)";
            query = string.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("ID", id);

            var count = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            return Convert.ToInt32(count) == 0;
        }

        /// <summary>
        /// Returns the formats sorted by name; an empty table gives an empty list rather than null.
        /// </summary>
        public List<ExportFileFormatVO> GetAll()
        {
            var list = new List<ExportFileFormatVO>();

            string query = "SELECT ID, NAME, CONFIGXML FROM TBEXPORTFILEFORMAT ORDER BY NAME ASC";
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);

            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    var export = new ExportFileFormatVO();
                    FillExportFileFormat(ds.Tables[0].Rows[i], export);

                    list.Add(export);
                }
            }

            return list;
        }

        /// <summary>
        /// Copies one row into the given VO. The CONFIGXML text is deserialized into
        /// ExportFileFormatConfigXmlVO, which is the reverse of Config.Serialize in Insert and
        /// Update.
        /// </summary>
        private void FillExportFileFormat(DataRow row, ExportFileFormatVO export)
        {
            export.Id = Convert.ToInt64(row["ID"]);
            export.Name = row["NAME"].ToString();
            export.Config = row["CONFIGXML"].ToString().Deserialize<ExportFileFormatConfigXmlVO>();
        }

        public ExportFileFormatVO GetById(long id)
        {
            string query = "SELECT ID, NAME, CONFIGXML FROM TBEXPORTFILEFORMAT WHERE ID = {0}ID";
            query = string.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("ID", id);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            // A missing id gives null instead of throwing.
            if (ds.Tables[0].Rows.Count == 0) return null;

            var export = new ExportFileFormatVO();
            FillExportFileFormat(ds.Tables[0].Rows[0], export);

            return export;
        }

        /// <summary>
        /// Finds the format through the job's EXPORTFILEFORMATID column. If the job does not exist
        /// or that column is NULL, the subquery yields NULL, no row matches and the method returns
        /// null.
        /// </summary>
        public ExportFileFormatVO GetByJobId(long jobId)
        {
            string query = "SELECT ID, NAME, CONFIGXML FROM TBEXPORTFILEFORMAT WHERE ID = (SELECT EXPORTFILEFORMATID FROM TBNDDJOB WHERE ID = {0}JOBID)";
            query = string.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("JOBID", jobId);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            if (ds.Tables[0].Rows.Count == 0) return null;

            var export = new ExportFileFormatVO();
            FillExportFileFormat(ds.Tables[0].Rows[0], export);

            return export;
        }

        /// <summary>
        /// No ID is written, so the new row's id comes from the database, and exportFile.Id is not
        /// updated here.
        /// </summary>
        public void Insert(ExportFileFormatVO exportFile)
        {
            string query = "INSERT INTO TBEXPORTFILEFORMAT (NAME, CONFIGXML) VALUES ({0}NAME, {0}CONFIGXML)";
            query = string.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NAME", exportFile.Name);
            parameters.Add("CONFIGXML", exportFile.Config.Serialize());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }

        /// <summary>
        /// Overwrites both name and configuration of the row whose ID equals exportFile.Id; if no
        /// row has that id, nothing changes and no error is raised.
        /// </summary>
        public void Update(ExportFileFormatVO exportFile)
        {
            string query = "UPDATE TBEXPORTFILEFORMAT SET NAME = {0}NAME, CONFIGXML= {0}CONFIGXML WHERE ID = {0}ID";
            query = string.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NAME", exportFile.Name);
            parameters.Add("CONFIGXML", exportFile.Config.Serialize());
            parameters.Add("ID", exportFile.Id);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }
    }
}
