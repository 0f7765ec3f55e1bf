/*
 * SQL Server lookups of a job's documents for cancellation or voiding, built as raw SQL text. Both
 * methods start from TBPROCESS, then optionally narrow by a list of document numbers or ranges
 * plus a series, matched on fixed slices of DOCUMENTKEY, and by an exact key. String values pass
 * through uUtil.ConvertStringDataBase before being embedded. The cancellation lookup also demands
 * an authorized, never-cancelled status log and returns the raw table; the other returns distinct
 * keys only.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
    public class SQLToolDAOImpl : AbstractToolDAOImpl
    {
        /// <summary>
        /// Finds processed NFe and CTe send processes of the job, with their document and returned
        /// XML.
        /// </summary>
        public override DataTable FindDocumentsToGenerateCancellation(DatabaseManagementFilterVO filter)
        {
            // Comma list of the two processor ids, placed inside the IN (...) clause.
            string cteIds = ((int)ProcessorEnum.NFeSend).ToString() + "," + ((int)ProcessorEnum.CTeSend).ToString();

            StringBuilder sSQL = new StringBuilder();

            // A normalised schema keeps document and returned XML in TBPROCESSDATA, joined through
            // PROCESSDATAID; otherwise TBPROCESS holds them and AUTXML is aliased RETXML, so
            // callers see the same three columns.
            if (IsDatabaseNormalised())
            {
                sSQL.Append(string.Format(@"SELECT P.DOCUMENTKEY, PD.DOCUMENT, PD.RETXML 
                                          FROM TBPROCESSDATA PD, TBPROCESS P
                                          WHERE P.PROCESSDATAID = PD.PROCESSDATAID AND
                                          P.STATUS = {0} AND 
                                          P.PROCESSORTYPEID IN ({1}) AND 
                                          P.JOBID = {2} ", (int)NewProcessStatus.Processed, cteIds, filter.JobId));
            }
            else
            {
                sSQL.Append(string.Format(@"SELECT P.DOCUMENTKEY, P.DOCUMENT, P.AUTXML RETXML
                                          FROM TBPROCESS P
                                          WHERE P.STATUS = {0} AND 
                                          P.PROCESSORTYPEID IN ({1}) AND 
                                          P.JOBID = {2} ", (int)NewProcessStatus.Processed, cteIds, filter.JobId));
            }

            // The range filter and the series condition are applied together, only when a range
            // string is given.
            if (!string.IsNullOrEmpty(filter.NrDocumentRange))
            {
                sSQL.Append("AND (");

                List<RangeFilterItem> filterItems = RangeFilterItem.CreateItemsFromString(filter.NrDocumentRange);
                var i = 0;

                foreach (RangeFilterItem item in filterItems)
                {
                    // OR goes before every item but the first, so a row matches if it fits any
                    // item.
                    if (i > 0)
                    {
                        sSQL.Append(" OR ");
                    }

                    // A non-empty Value is a single number; otherwise the item is a MinValue to
                    // MaxValue range.
                    if (item.Value != string.Empty)
                    {
                        // The 9-character slice starting at position 29 is compared as text, so
                        // numbers are padded to 9 digits, e.g. 123 becomes 000000123, which keeps
                        // range comparisons in numeric order.
                        item.Value = item.Value.PadLeft(9, '0');
                        sSQL.Append("SUBSTRING(P.DOCUMENTKEY,29,9) = ").Append(uUtil.ConvertStringDataBase(item.Value));
                    }
                    else
                    {
                        item.MinValue = item.MinValue.PadLeft(9, '0');
                        item.MaxValue = item.MaxValue.PadLeft(9, '0');
                        sSQL.Append("(SUBSTRING(P.DOCUMENTKEY,29,9) >= ").Append(uUtil.ConvertStringDataBase(item.MinValue));
                        sSQL.Append(" AND SUBSTRING(P.DOCUMENTKEY,29,9) <= ").Append(uUtil.ConvertStringDataBase(item.MaxValue));
                        sSQL.Append(")");
                    }
                    i++;
                }

                // Closes the OR group and joins it to the series condition.
                sSQL.Append(") AND ");

                // The series is padded to 3 digits for the slice at position 26, e.g. 1 becomes
                // 001.
                string serie = filter.Serie.ToString().PadLeft(3, '0');

                sSQL.Append("SUBSTRING(P.DOCUMENTKEY,26,3) = ").Append(uUtil.ConvertStringDataBase(serie));
            }

            // An exact key narrows further and may be combined with the range filter.
            if (!string.IsNullOrEmpty(filter.DocumentKey))
                sSQL.Append("AND P.DOCUMENTKEY = " + uUtil.ConvertStringDataBase(filter.DocumentKey));

            // Keeps only processes with no Cancelled entry in TBLOGDOCUMENTSTATUS.
            sSQL.Append(" AND P.PROCESSID NOT IN (SELECT DISTINCT PROCESSID FROM TBLOGDOCUMENTSTATUS WHERE KIND = " + ((int)LogDocumentStatusEnum.Cancelled).ToString() + ")");
            // And only those that do have an Authorized entry.
            sSQL.Append(" AND P.PROCESSID IN (SELECT DISTINCT PROCESSID FROM TBLOGDOCUMENTSTATUS WHERE KIND = " + ((int)LogDocumentStatusEnum.Authorized).ToString() + ")");

            // Runs on the inherited connection and transaction; the first result table is returned
            // unchanged.
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sSQL.ToString());

            return ds.Tables[0];
        }

        /// <summary>
        /// Returns distinct keys of the job's NFe send processes under the same range, series and
        /// key filters; unlike the cancellation lookup it checks neither status nor log entries.
        /// </summary>
        public override List<string> FindDocumentsToGenerateCancInut(DatabaseManagementFilterVO filter)
        {
            StringBuilder sSQL = new StringBuilder();

            // DISTINCT keeps a key once even if several processes share it.
            sSQL.Append(string.Format(@"SELECT DISTINCT P.DOCUMENTKEY
                                      FROM TBPROCESS P
                                      WHERE P.PROCESSORTYPEID = {0} AND 
                                      P.JOBID = {1} ", 
                                      (int)ProcessorEnum.NFeSend,  
                                      filter.JobId));

            if (!String.IsNullOrEmpty(filter.NrDocumentRange))
            {
                sSQL.Append("AND (");

                List<RangeFilterItem> filterItems = RangeFilterItem.CreateItemsFromString(filter.NrDocumentRange);
                var i = 0;
                foreach (RangeFilterItem item in filterItems)
                {
                    if (i > 0)
                    {
                        sSQL.Append(" OR ");
                    }

                    // Single numbers and ranges are padded and compared exactly as in the
                    // cancellation lookup.
                    if (item.Value != string.Empty)
                    {
                        item.Value = item.Value.PadLeft(9, '0');
                        sSQL.Append("SUBSTRING(P.DOCUMENTKEY,29,9) = ").Append(uUtil.ConvertStringDataBase(item.Value));                        
                    }
                    else
                    {
                        item.MinValue = item.MinValue.PadLeft(9, '0');
                        item.MaxValue = item.MaxValue.PadLeft(9, '0');
                        sSQL.Append("(SUBSTRING(P.DOCUMENTKEY,29,9) >= ").Append(uUtil.ConvertStringDataBase(item.MinValue));
                        sSQL.Append(" AND SUBSTRING(P.DOCUMENTKEY,29,9) <= ").Append(uUtil.ConvertStringDataBase(item.MaxValue));                        
                        sSQL.Append(")");                        
                    }
                    i++;                    
                }
                
                sSQL.Append(") AND ");

                // Series padding matches the cancellation lookup, e.g. 12 becomes 012.
                string serie = filter.Serie.ToString().PadLeft(3, '0');

                sSQL.Append("SUBSTRING(P.DOCUMENTKEY,26,3) = ").Append(uUtil.ConvertStringDataBase(serie));
                
            }

            if (!string.IsNullOrEmpty(filter.DocumentKey))
                sSQL.Append("AND P.DOCUMENTKEY = " + uUtil.ConvertStringDataBase(filter.DocumentKey));


            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sSQL.ToString());

            List<string> documentKeys = new List<string>();

            // Each row's DOCUMENTKEY becomes a string; no matching rows give an empty list.
            foreach (DataRow row in ds.Tables[0].Rows)
                documentKeys.Add(row["DOCUMENTKEY"].ToString());

            return documentKeys;

        }
    }
}
