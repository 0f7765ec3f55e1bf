using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Util;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the EntryDocument DAO: the shared SQL of AbstractEntryDocumentDAOImpl runs as it stands,
    /// but for the queries written with TOP, here with LIMIT.
    /// </summary>
    public class MySqlEntryDocumentDAOImpl : AbstractEntryDocumentDAOImpl
    {
        /// <summary>
        /// The received documents an action of the entry screen works on (manifestations, download, visualize...): the
        /// chosen ones, or all the filter finds; the shared query with LIMIT 1 where it uses TOP 1.
        /// </summary>
        public override List<LogDocumentForActionVO> FindAllLogDocumentForActions(long[] documentIds, bool allSearch, EntryDocumentFilterVO filterData)
        {
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            string whereClause = allSearch ? MountWhereClause(filterData, parameters) : string.Format(" and DOC.LOGDOCID in ( {0} ) ", string.Join(",", documentIds));
            string selectCommand = @"select DISTINCT DOC.LOGDOCID, DOC.ACCESSKEY, DOC.JOBID, DOC.DOCUMENTNUMBER, DS.LOGDOCID COLDED, EDOC.CNPJDESTSTR,
                                (SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (" + _subQueryActualStatus + @") LIMIT 1) KIND, EDOC.CNPJTOMASTR
                            FROM TBLOGDOCUMENT DOC
                                LEFT JOIN TBENTRYDOCUMENT EDOC on EDOC.LOGDOCID = DOC.LOGDOCID
                                LEFT JOIN TBLOGDOCUMENTSTATUS DS on DS.LOGDOCID = DOC.LOGDOCID and ( DS.KIND = 6 or DS.KIND = 52 )
                                LEFT JOIN TBNDDJOB JOB on JOB.ID = DOC.JOBID
                            where (1 = 1) and HIDDEN = 0 {0} ";

            if (!string.IsNullOrWhiteSpace(filterData.KeyList))
            {
                CreateTemporaryTable();
                InsertDataTemporayTable(filterData.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
                CreateTemporaryTableIndexes();
                whereClause = whereClause + AddFilterTempKeys();
            }

            string sqlSelect = string.Format(string.Format(selectCommand, whereClause), dbProvider.DBParameterPrefix());
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelect, parameters);
            List<LogDocumentForActionVO> list = new List<LogDocumentForActionVO>();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                list.Add(new LogDocumentForActionVO()
                {
                    DocumentId = GetLong(dr["LOGDOCID"]),
                    DocKey = HelperXml.GetCompleteDocumentKey(dr),
                    JobId = GetLong(dr["JOBID"]),
                    DocNumber = Convert.ToString(dr["DOCUMENTNUMBER"]),
                    Cold = dr["COLDED"] != null && !(dr["COLDED"] is DBNull),
                    Kind = (LogDocumentStatusEnum)Convert.ToInt32(dr["KIND"]),
                    CNPJDest = Convert.ToString(dr["CNPJDESTSTR"]),
                    CNPJToma = Convert.ToString(dr["CNPJTOMASTR"]),
                });
            }

            return list;
        }
    }
}
