/*
 * Manages printer key rows and guarded printer removal in the job data-access class.
 * InsertPrinterKeys and DeletePrinterKeyByUserId use parameterized commands. RemovePrinter builds
 * its SQL by concatenating the id, checks every place that can reference the printer, and deletes
 * only when none does. The checks cover forms, stored job XML, NFe entry jobs and FPS/DPS
 * connections. All statements run on the shared dbConnection and dbTransaction, so they commit or
 * roll back with whatever transaction the caller holds.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Printer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// Classe abstrata para colocar toda interação com o DataBase, para impedir SELECT N+1
    /// Interação de qualquer provider, verificar o ProviderDataBase para implementar informações especificas do provider (funções especificas)
    /// </summary>
    public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO, IDatabaseDAO
    {
        /// <summary>
        /// Runs one INSERT per key in list order, with no duplicate check, so an empty list writes
        /// nothing.
        /// </summary>
        public void InsertPrinterKeys(int printerId, List<PrinterKeyVO> keys)
        {
            foreach (PrinterKeyVO item in keys)
            {
                string _sqlCommand = string.Format("INSERT INTO TBPRINTERKEYS " +
                    "(PRINTERID, USERID, PRINTERKEY) VALUES " +
                    "({0}PRINTERID, {0}USERID, {0}PRINTERKEY)",
                    dbProvider.DBParameterPrefix());

                DataBaseParameters dbParams = new DataBaseParameters(DatabaseContext.Instance.Provider);
                dbParams.Add("PRINTERID", printerId);
                // Exactly one of USERID and PRINTERKEY gets a value: userId 5 stores USERID 5 with
                // a null key, while userId 0 or below stores the key with a null user.
                dbParams.Add("USERID", item.userId > 0 ? (object)item.userId : DBNull.Value);
                dbParams.Add("PRINTERKEY", item.userId <= 0 ? (object)item.printerKey : DBNull.Value);

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, _sqlCommand, dbParams, false);
            }
        }

        public void RemovePrinter(int id)
        {
            // Counts forms using this printer as their main printer; the next query counts forms
            // using it as their contingency printer.
            string _sql1 = "SELECT COUNT(PRINTERID) FROM TBFORMULARY WHERE PRINTERID = " + id.ToString();
            object _quant = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, _sql1);

            _sql1 = "SELECT COUNT(PRINTERCONTINGENCYID) FROM TBFORMULARY WHERE PRINTERCONTINGENCYID = " + id.ToString();
            object _quantContingency = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, _sql1);

            // The scalar results are compared through their string form, so removal continues only
            // when both counts print as "0"; otherwise the form-bound exception at the end is
            // thrown.
            if (_quant.ToString() == "0" && _quantContingency.ToString() == "0")
            {
                // The DELETE text is only prepared here and is executed further down, after every
                // remaining check has passed.
                _sql1 = "DELETE FROM TBPRINTER WHERE ID = " + id.ToString();

                string _sql = "SELECT CTEFORMULARYXML FROM TBNDDJOB";
                DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, _sql);

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    string cteXml = dr["CTEFORMULARYXML"].ToString();
                    // Job references live inside stored XML text, so each job row is searched for
                    // the exact tag with this id rather than queried by column.
                    int _posicaoPrinterId = cteXml.IndexOf("<printerid>" + id.ToString() + "</printerid>");
                    int _posicaoPrinterContingencyId = cteXml.IndexOf("<printercontingencyid>" + id.ToString() + "</printercontingencyid>");

                    // The first matching job stops the scan and blocks removal with a
                    // BusinessException.
                    if (_posicaoPrinterId > 0)
                    {
                        throw new BusinessException("A Impressora não pode ser excluída pois está vinculada a um Job.");
                    }

                    if (_posicaoPrinterContingencyId > 0)
                    {
                        throw new BusinessException("A Impressora em contingência não pode ser excluída pois está vinculada a um Job.");
                    }
                }

                // Only jobs of the EntryNFe kind are loaded for this second XML check.
                _sql = string.Format("SELECT ID, ENTRYXML FROM TBNDDJOB WHERE KIND = {0}", TorrelioJobType.EntryNFe.GetHashCode());
                ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, _sql);

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // This search is a case-sensitive text match on the PrinterId tag, unlike the
                    // lowercase tags searched in the CTE XML above.
                    bool _hasPrinterByXmlEntry = dr["ENTRYXML"].ToString().Contains(string.Format(@"<PrinterId>{0}</PrinterId>", id));
                    if (_hasPrinterByXmlEntry)
                        throw new BusinessException(string.Format("A Impressora não pode ser excluída pois está vinculada a um Job de entrada NFe. ID: {0}",
                                                                Convert.ToInt32(dr["ID"])));
                }

                _sql = "SELECT COUNT(PRINTERID) FROM TBFPSCONNECTION WHERE PRINTERID = " + id.ToString();
                object _FPS = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, _sql);
                _sql = "SELECT COUNT(PRINTERID) FROM TBDPSCONNECTION WHERE PRINTERID = " + id.ToString();
                object _DPS = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, _sql);

                // A printer still referenced by any FPS or DPS connection cannot be removed and
                // gets the connection-bound message.
                if (_FPS.ToString() == "0" && _DPS.ToString() == "0")
                {
                    try
                    {
                        // The printer's keys are removed before the printer row itself. Any
                        // exception from either statement is replaced by the same connection-bound
                        // BusinessException.
                        DeletePrinterKeys(id);
                        DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, _sql1);
                    }
                    catch (Exception)
                    {
                        throw new BusinessException("A Impressora não pode ser excluída pois está vinculada a uma conexão.");
                    }
                }
                else
                {
                    throw new BusinessException("A Impressora não pode ser excluída pois está vinculada a uma conexão.");
                }
            }
            else
            {
                throw new BusinessException("A Impressora não pode ser excluída pois está vinculada a um formulário.");
            }
        }

        /// <summary>
        /// Deletes only rows matching both printer and user. Keys stored with a null USERID never
        /// equal a parameter in SQL, so printer-wide keys are never removed here.
        /// </summary>
        public void DeletePrinterKeyByUserId(int printerId, int userId)
        {
            string _sqlCommand = string.Format("DELETE FROM TBPRINTERKEYS " +
                "WHERE PRINTERID = {0}PRINTERID AND USERID = {0}USERID",
                dbProvider.DBParameterPrefix());

            DataBaseParameters dbParams = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParams.Add("PRINTERID", printerId);
            dbParams.Add("USERID", userId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, _sqlCommand, dbParams, false);
        }
    }
}
