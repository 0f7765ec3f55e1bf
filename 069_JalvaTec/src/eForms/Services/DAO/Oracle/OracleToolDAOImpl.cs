/*
 * Oracle queries that find document keys for cancellation work within one job. The SQL is built as
 * text with filter values inlined and runs on the inherited connection and transaction. Both
 * methods share one filter on number ranges and series, applied to fixed substrings of
 * P.DOCUMENTKEY. Values are zero-padded so the text comparison lines up with the stored digits.
 * FindDocumentsToGenerateCancellation returns processed NFeSend or CTeSend rows with their
 * document and return XML, limited to processes with an Authorized record and no Cancelled one.
 * FindDocumentsToGenerateCancInut returns only the distinct keys of the job's NFeSend processes.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Util;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleToolDAOImpl : AbstractToolDAOImpl
    {
        /// <summary>
        /// Localiza xml's NFe e CTe a partir de um XML de cancelamento/inutilização 
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public override DataTable FindDocumentsToGenerateCancellation(DatabaseManagementFilterVO filter)
        {
            // The two processor types are inlined as a comma list of their GetHashCode values.
            string processorsType = ProcessorEnum.NFeSend.GetHashCode() + "," + ProcessorEnum.CTeSend.GetHashCode();
            StringBuilder sqlSelect = new StringBuilder();

            // In the normalised layout the document and return XML live in TBPROCESSDATA.
            // Otherwise TBPROCESS holds them and AUTXML is aliased to RETXML, so both branches
            // yield DOCUMENTKEY, DOCUMENT and RETXML.
            if (IsDatabaseNormalised())
            {
                sqlSelect.Append($@"SELECT P.DOCUMENTKEY, PD.DOCUMENT, PD.RETXML 
                                          FROM TBPROCESSDATA PD, TBPROCESS P
                                          WHERE P.PROCESSDATAID = PD.PROCESSDATAID AND
                                          P.STATUS = {NewProcessStatus.Processed.GetHashCode()} AND 
                                          P.PROCESSORTYPEID IN ({processorsType}) AND 
                                          P.JOBID = {filter.JobId} ");
            }
            else
            {
                sqlSelect.Append($@"SELECT P.DOCUMENTKEY, P.DOCUMENT, P.AUTXML RETXML
                                          FROM TBPROCESS P
                                          WHERE P.STATUS = {NewProcessStatus.Processed.GetHashCode()} AND 
                                          P.PROCESSORTYPEID IN ({processorsType}) AND 
                                          P.JOBID = {filter.JobId} ");
            }

            if (!string.IsNullOrEmpty(filter.NrDocumentRange))
            {
                sqlSelect.Append("AND (");
                List<RangeFilterItem> items = RangeFilterItem.CreateItemsFromString(filter.NrDocumentRange);
                int itemCount = 0;
                // Each item compares the nine characters of the key starting at position 29. A
                // single 42 becomes SUBSTR(P.DOCUMENTKEY,29,9) compared with
                // uUtil.ConvertStringDataBase("000000042"). Ranges pad both ends the same way,
                // which keeps the text comparison in numeric order for values of up to nine
                // digits.
                foreach (RangeFilterItem item in items)
                {
                    if (itemCount > 0)
                        sqlSelect.Append(" OR ");
                    // An empty Value marks a range item, which uses MinValue and MaxValue instead.
                    if (item.Value != string.Empty)
                    {
                        item.Value = item.Value.PadLeft(9, '0');
                        sqlSelect.Append("SUBSTR(P.DOCUMENTKEY,29,9) = ").Append(uUtil.ConvertStringDataBase(item.Value));
                    }
                    else
                    {
                        item.MinValue = item.MinValue.PadLeft(9, '0');
                        item.MaxValue = item.MaxValue.PadLeft(9, '0');
                        sqlSelect.Append("(SUBSTR(P.DOCUMENTKEY,29,9) >= ").Append(uUtil.ConvertStringDataBase(item.MinValue));
                        sqlSelect.Append(" AND SUBSTR(P.DOCUMENTKEY,29,9) <= " + uUtil.ConvertStringDataBase(item.MaxValue));
                        sqlSelect.Append(")");
                    }
                    itemCount++;
                }
                sqlSelect.Append(") AND ");
                // The series is matched on three characters starting at position 26, so series 1
                // is compared as "001".
                string szSerie = filter.Serie.ToString().PadLeft(3, '0');
                sqlSelect.Append("SUBSTR(P.DOCUMENTKEY,26,3) = ").Append(uUtil.ConvertStringDataBase(szSerie));
            }
            if (!string.IsNullOrEmpty(filter.DocumentKey))
                sqlSelect.Append("AND P.DOCUMENTKEY = " + uUtil.ConvertStringDataBase(filter.DocumentKey));

            // Keeps processes that have an Authorized record in TBLOGDOCUMENTSTATUS and no
            // Cancelled one, so documents already cancelled are not returned again.
            sqlSelect.Append(" AND P.PROCESSID NOT IN (SELECT DISTINCT PROCESSID FROM TBLOGDOCUMENTSTATUS WHERE KIND = " + LogDocumentStatusEnum.Cancelled.GetHashCode().ToString() + ")");
            sqlSelect.Append(" AND P.PROCESSID IN (SELECT DISTINCT PROCESSID FROM TBLOGDOCUMENTSTATUS WHERE KIND = " + LogDocumentStatusEnum.Authorized.GetHashCode().ToString() + ")");

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelect.ToString());

            return ds.Tables[0];
		}

        /// <summary>
        /// Localiza chaves de documentos NFe a partir dos filtros informados
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
		public override List<string> FindDocumentsToGenerateCancInut(DatabaseManagementFilterVO filter)
        {
            StringBuilder sqlSelect = new StringBuilder();

            // Unlike FindDocumentsToGenerateCancellation, this query checks neither STATUS nor
            // log-document statuses. DISTINCT collapses processes that share a key.
            sqlSelect.Append($@"SELECT DISTINCT P.DOCUMENTKEY
                                      FROM TBPROCESS P
                                      WHERE P.PROCESSORTYPEID = {ProcessorEnum.NFeSend.GetHashCode()} AND 
                                      P.JOBID = {filter.JobId} ");

            // Uses the same range and series filter as FindDocumentsToGenerateCancellation.
            if (!string.IsNullOrEmpty(filter.NrDocumentRange))
            {
                sqlSelect.Append("AND (");
                List<RangeFilterItem> items = RangeFilterItem.CreateItemsFromString(filter.NrDocumentRange);
                int itemCount = 0;
                foreach (RangeFilterItem item in items)
                {
                    if (itemCount > 0)
                        sqlSelect.Append(" OR ");
                    if (item.Value != string.Empty)
                    {
                        item.Value = item.Value.PadLeft(9, '0');
                        sqlSelect.Append("SUBSTR(P.DOCUMENTKEY,29,9) = ").Append(uUtil.ConvertStringDataBase(item.Value));
                    }
                    else
                    {
                        item.MinValue = item.MinValue.PadLeft(9, '0');
                        item.MaxValue = item.MaxValue.PadLeft(9, '0');
                        sqlSelect.Append("(SUBSTR(P.DOCUMENTKEY,29,9) >= ").Append(uUtil.ConvertStringDataBase(item.MinValue));
                        sqlSelect.Append(" AND SUBSTR(P.DOCUMENTKEY,29,9) <= " + uUtil.ConvertStringDataBase(item.MaxValue));
                        sqlSelect.Append(")");
                    }
                    itemCount++;
                }
                sqlSelect.Append(") AND ");
                string szSerie = filter.Serie.ToString().PadLeft(3, '0');
                sqlSelect.Append("SUBSTR(P.DOCUMENTKEY,26,3) = ").Append(uUtil.ConvertStringDataBase(szSerie));
            }
            if (!string.IsNullOrEmpty(filter.DocumentKey))
                sqlSelect.Append("AND P.DOCUMENTKEY = " + uUtil.ConvertStringDataBase(filter.DocumentKey));

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelect.ToString());
            List<string> documentKeys = new List<string>();

            // Keys are collected in the order the query returns them; no match gives an empty
            // list.
            foreach(DataRow row in ds.Tables[0].Rows)
            {
                documentKeys.Add(row["DOCUMENTKEY"].ToString());
            }

            return documentKeys;
        }

    }
}
