/*
 * Checks which expected tables, indexes and index columns exist in a database and notes indexes
 * and columns that exist but are not expected. Compare walks a DataSet of TABLENAME, INDEXNAME and
 * COLUMNNAME rows, flags matches on the DataTableVO tree it is given and collects the extras, then
 * VerifyJobCreated attaches scheduled-job details to indexes still missing. The provider-specific
 * members throw NotImplementedException here and work only where a subclass overrides them.
 */
using JalvaTec.eForms.Services.Business.IndexTool;
using JalvaTec.Services.DAO;
using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public abstract class AbstractIndexCompareDAOImpl : AbstractDAOImpl, IIndexCompareDAO
    {
        public virtual void Compare(List<DataTableVO> tables, JalvaTec.Core.DAL.IProvider provider)
        {
            throw new NotImplementedException();
        }

        public virtual List<IndexJobVO> GetColdSchedules(string dataBase, JalvaTec.Core.DAL.IProvider provider)
        {
            throw new NotImplementedException();
        }
        public virtual List<IndexJobVO> GetProcessingSchedules(string dataBase, JalvaTec.Core.DAL.IProvider provider)
        {
            throw new NotImplementedException();
        }
        public virtual void ScheduleJob(string script, DateTime date, string dataBase, string server, bool isCold)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Mutates the tables list in place. Every TABLENAME in the data must match, once
        /// upper-cased, the Name of a table in tables, and expected index and column names are
        /// matched only when stored in upper case.
        /// </summary>
        public virtual void Compare(List<DataTableVO> tables, DataSet data, List<IndexJobVO> jobs)
        {
            foreach (DataRow dr in data.Tables[0].Rows)
            {
                string tableName = dr["TABLENAME"].ToString();
                string indexName = dr["INDEXNAME"].ToString();
                string columnName = dr["COLUMNNAME"].ToString();
                var isIncluded = Convert.ToBoolean(dr["ISINCLUDED"]);

                DataTableVO tableVO = tables.Find(x => x.Name == tableName.ToUpper());
                tableVO.TableExists = true;
                DataTableIndexVO indexVO = tableVO.Indexs.Find(x => x.Name == indexName.ToUpper());

                if (indexVO != null)
                {
                    indexVO.IndexExists = true;

                    DataTableColumnVO columnVO = indexVO.Columns.Find(x => x.Name == columnName.ToUpper());

                    if (columnVO != null)
                    {
                        columnVO.ColumnExists = true;
                    }
                    else
                    {
                        // A column found in the data but absent from an expected index is recorded
                        // upper-cased in ColumnsNotControled.
                        columnVO = new DataTableColumnVO(columnName.ToUpper());
                        indexVO.ColumnsNotControled.Add(columnVO);
                    }
                }
                else
                {
                    // Indexes absent from the expected list are grouped by their name as read, not
                    // upper-cased: the first row creates the entry in IndexsNotControled and later
                    // rows with the same name add their columns to it.
                    DataTableIndexVO index = tableVO.IndexsNotControled.Find(x => x.Name == indexName);
                    if (index != null)
                        index.Columns.Add(new DataTableColumnVO(columnName));
                    else
                    {
                        index = new DataTableIndexVO(indexName);
                        index.Columns.Add(new DataTableColumnVO(columnName));
                        tableVO.IndexsNotControled.Add(index);
                    }
                }
            }
            VerifyJobCreated(jobs, tables);
        }

        public void VerifyJobCreated(List<IndexJobVO> jobs, List<DataTableVO> tables)
        {
            // With an empty job list no index is checked.
            if (jobs.Count > 0)
            {
                foreach (var table in tables)
                {
                    if (table.Indexs.Exists(x => x.IndexExists == false))
                    {
                        foreach (var index in table.Indexs)
                        {
                            if (!index.IndexExists)
                            {
                                // A job matches when its upper-cased IndexCommand contains the
                                // index name, as stored, followed by "]" or a space; for an index
                                // named IX_A both "CREATE INDEX [IX_A] ON T" and "CREATE INDEX
                                // IX_A ON T" match, and the first matching job sets a message with
                                // its date in dd/MM/yyyy HH:mm form.
                                var job = jobs.Find(x => x.IndexCommand.ToUpper().IndexOf(index.Name + "]") > -1 || x.IndexCommand.ToUpper().IndexOf(index.Name + " ") > -1);
                                if (job != null)
                                {
                                    index.JobCreatedDesc = "Existe um agendamento para a criação desse índice. Data do agendamento: " + job.ExecuteDate.ToString("dd/MM/yyyy HH:mm") + ".";
                                }
                            }
                        }
                    }
                }
            }
        }

        public virtual void CancelSchedule(string scheduleName)
        {
            throw new NotImplementedException();
        }
    }
}
