/*
 * Reads, deletes and bulk-inserts rows in the NFe and CTe emission and reception tables and the
 * two TBNDDSPACE tables, and rebuilds emission and reception rows for a reprocess request. Every
 * statement runs through DataBaseHelper on the inherited dbConnection and dbTransaction. A
 * reprocess run walks one job's LOGDOCIDs for a date range in pages of 1000. For each page it
 * resolves documents first, then events, and writes both through the batched Insert methods.
 * GetPendingReprocessPowerBI supplies the request. UpdateStatusReprocessPowerBI and the two paged
 * queries at the end read and write the TBREPROCESSPOWERBI rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Text;

using JalvaTec.eForms.PowerBIReport.Core.DAL;
using JalvaTec.eForms.PowerBIReport.Domain.CTe;
using JalvaTec.eForms.PowerBIReport.Domain.NFe;
using JalvaTec.eForms.PowerBIReport.Domain.Shared;
using JalvaTec.eForms.PowerBIReport.Context;
using JalvaTec.eForms.PowerBIReport.Helper;

namespace JalvaTec.eForms.PowerBIReport.DAO.Core
{
    /// <summary>
    /// Implementa os métodos da interface IPowerBIDAO.
    /// </summary>
    public class AbstractPowerBIDAOImpl : AbstractDAOImpl, IPowerBIDAO
    {
        #region >>> GetAll <<<
        /// <summary>
        /// Obtém todos os NFeEmissionPowerBI da base de dados.
        /// </summary>
        public virtual List<NFeEmissionPowerBI> GetAllNFeEmissionPowerBI(int quantity)
        {
            // quantity is formatted straight into TOP, so 0 returns an empty list. The statement
            // has no ORDER BY, so the database decides which rows fill the limit. Each row is
            // mapped by FillNFeEmission, which fills Id; those Id values are what
            // DeleteNFeEmissionPowerBI takes.
            var list = new List<NFeEmissionPowerBI>();

            var sqlCommand = string.Format(@"SELECT TOP {0}
                                ID,
                                JOBID,
                                DOCUMENTKEY,
                                DOCUMENTLEGACY,
                                RETXML,
                                EMISSIONDATE,
                                EVENTTYPE,
                                DOCUMENTTYPE,
                                CLIENTID,
                                CLIENTSECRET,
                                REPROCESS
                            FROM
                                TBNFEEMISSIONPOWERBI", quantity);

            // Only Tables[0] is read, because the statement is a single SELECT and yields one
            // result table.
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCommand);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                list.Add(FillNFeEmission(row));
            }

            return list;
        }

        /// <summary>
        /// Obtém todos os NFeReceptionPowerBI da base de dados.
        /// </summary>
        public virtual List<NFeReceptionPowerBI> GetAllNFeReceptionPowerBI(int quantity)
        {
            // Same TOP handling as the emission read. Rows whose PROCNFE is NULL are excluded
            // here, so they stay in the table and never come back from this method.
            var list = new List<NFeReceptionPowerBI>();

            var sqlCommand = string.Format(@"SELECT TOP {0}
                                ID,
                                JOBID,
                                DOCUMENTKEY,
                                PROCNFE,
                                PROCEVENTONFE,
                                EMISSIONDATE,
                                ENTRYDATE,
                                ORIGIN,
                                EVENTTYPE,
                                DOCUMENTTYPE,
                                CLIENTID,
                                CLIENTSECRET,
                                REPROCESS
                             FROM
                                TBNFERECEPTIONPOWERBI
                             WHERE
                                PROCNFE IS NOT NULL", quantity);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCommand);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                list.Add(FillNFeReception(row));
            }

            return list;
        }

        /// <summary>
        /// Obtém todos os CTeEmissionPowerBI da base de dados.
        /// </summary>
        public virtual List<CTeEmissionPowerBI> GetAllCTeEmissionPowerBI(int quantity)
        {
            // Mirrors GetAllNFeEmissionPowerBI for the CTe emission table. It has the same
            // unordered TOP {0} and is mapped by FillCTeEmission.
            var list = new List<CTeEmissionPowerBI>();

            var sqlCommand = string.Format(@"SELECT TOP {0}
                                ID,
                                JOBID,
                                DOCUMENTKEY,
                                DOCUMENTLEGACY,
                                RETXML,
                                EMISSIONDATE,
                                EVENTTYPE,
                                DOCUMENTTYPE,
                                CLIENTID,
                                CLIENTSECRET,
                                REPROCESS
                          FROM 
                            TBCTEEMISSIONPOWERBI", quantity);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCommand);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                list.Add(FillCTeEmission(row));
            }

            return list;
        }

        /// <summary>
        /// Obtém todos os CTeReceptionPowerBI da base de dados.
        /// </summary>
        public virtual List<CTeReceptionPowerBI> GetAllCTeReceptionPowerBI(int quantity)
        {
            // Mirrors the NFe reception read. Rows with a NULL PROCCTE are left out, and the rest
            // are mapped by FillCTeReception.
            var list = new List<CTeReceptionPowerBI>();

            var sqlCommand = string.Format(@"SELECT TOP {0}
                                ID,
                                JOBID,
                                DOCUMENTKEY,
                                PROCCTE,
                                PROCEVENTOCTE,
                                EMISSIONDATE,
                                ENTRYDATE,
                                ORIGIN,
                                EVENTTYPE,
                                DOCUMENTTYPE,
                                CLIENTID,
                                CLIENTSECRET,
                                REPROCESS
                         FROM 
                            TBCTERECEPTIONPOWERBI
                         WHERE 
                            PROCCTE IS NOT NULL", quantity);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCommand);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                list.Add(FillCTeReception(row));
            }

            return list;
        }
        #endregion

        #region >>> Delete <<<
        /// <summary>
        /// Deleta registros de NFeEmissionPowerBI com os IDs especificados.
        /// </summary>
        public void DeleteNFeEmissionPowerBI(List<long> ids)
        {
            // The long values join as plain digits. For example, [5, 9, 12] becomes "5,9,12" and
            // the statement DELETE FROM TBNFEEMISSIONPOWERBI WHERE ID IN (5,9,12). A repeated id
            // deletes nothing extra.
            string idList = string.Join(",", ids);
            string sqlCommand = "DELETE FROM TBNFEEMISSIONPOWERBI WHERE ID IN (" + idList + ")";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand);
        }

        /// <summary>
        /// Deleta registros de NFeReceptionPowerBI com os IDs especificados.
        /// </summary>
        public void DeleteNFeReceptionPowerBI(List<long> ids)
        {
            // Same joining as the emission delete, applied to TBNFERECEPTIONPOWERBI.
            string idList = string.Join(",", ids);
            string sqlCommand = "DELETE FROM TBNFERECEPTIONPOWERBI WHERE ID IN (" + idList + ")";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand);
        }

        /// <summary>
        /// Deleta registros de CTeEmissionPowerBI com os IDs especificados.
        /// </summary>
        public void DeleteCTeEmissionPowerBI(List<long> ids)
        {
            // Same joining as the NFe deletes, applied to TBCTEEMISSIONPOWERBI.
            string idList = string.Join(",", ids);
            string sqlCommand = "DELETE FROM TBCTEEMISSIONPOWERBI WHERE ID IN (" + idList + ")";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand);
        }

        /// <summary>
        /// Deleta registros de CTeReceptionPowerBI com os IDs especificados.
        /// </summary>
        public void DeleteCTeReceptionPowerBI(List<long> ids)
        {
            // Same joining as the other deletes, applied to TBCTERECEPTIONPOWERBI.
            string idList = string.Join(",", ids);
            string sqlCommand = "DELETE FROM TBCTERECEPTIONPOWERBI WHERE ID IN (" + idList + ")";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand);
        }
        #endregion


        #region >>> Fill <<<
        /// <summary>
        /// Preenche uma instância de NFeEmissionPowerBI a partir de uma linha de dados do DataTable.
        /// </summary>
        protected NFeEmissionPowerBI FillNFeEmission(DataRow row)
        {
            // Text columns go through ToString, so a NULL in them arrives as an empty string. ID,
            // JOBID, EMISSIONDATE and DOCUMENTTYPE use Convert and throw on NULL. DOCUMENTTYPE is
            // cast from the same integer that InsertNFeEmissionPowerBI writes with GetHashCode.
            return new NFeEmissionPowerBI()
            {
                Id = Convert.ToInt64(row["ID"]),
                JobId = Convert.ToInt64(row["JOBID"]),
                DocumentKey = row["DOCUMENTKEY"].ToString(),
                DocumentLegacy = row["DOCUMENTLEGACY"].ToString(),
                RetXml = row["RETXML"].ToString(),
                EmissionDate = Convert.ToDateTime(row["EMISSIONDATE"]),
                EventType = row["EVENTTYPE"].ToString(),
                DocumentType = (DocumentTypeEnum)Convert.ToInt32(row["DOCUMENTTYPE"]),
                ClientId = row["CLIENTID"].ToString(),
                ClientSecret = row["CLIENTSECRET"].ToString()
            };
        }

        /// <summary>
        /// Preenche uma instância de NFeReceptionPowerBI a partir de uma linha de dados do DataTable.
        /// </summary>
        protected NFeReceptionPowerBI FillNFeReception(DataRow row)
        {
            // Besides the emission fields, ENTRYDATE and ORIGIN must be non-NULL, because Convert
            // throws on DBNull. PROCEVENTONFE is NULL on plain document rows and then maps to an
            // empty string.
            return new NFeReceptionPowerBI()
            {
                Id = Convert.ToInt64(row["ID"]),
                JobId = Convert.ToInt64(row["JOBID"]),
                DocumentKey = row["DOCUMENTKEY"].ToString(),
                ProcNFe = row["PROCNFE"].ToString(),
                ProcEventoNFe = row["PROCEVENTONFE"].ToString(),
                EmissionDate = Convert.ToDateTime(row["EMISSIONDATE"]),
                EntryDate = Convert.ToDateTime(row["ENTRYDATE"]),
                EventType = row["EVENTTYPE"].ToString(),
                DocumentType = (DocumentTypeEnum)Convert.ToInt32(row["DOCUMENTTYPE"]),
                Origin = (OriginEnum)Convert.ToInt32(row["ORIGIN"]),
                ClientId = row["CLIENTID"].ToString(),
                ClientSecret = row["CLIENTSECRET"].ToString()
            };
        }

        /// <summary>
        /// Preenche uma instância de CTeEmissionPowerBI a partir de uma linha de dados do DataTable.
        /// </summary>
        protected CTeEmissionPowerBI FillCTeEmission(DataRow row)
        {
            // Same column rules as FillNFeEmission: NULL text becomes an empty string, and NULL in
            // the converted columns throws.
            return new CTeEmissionPowerBI()
            {
                Id = Convert.ToInt64(row["ID"]),
                JobId = Convert.ToInt64(row["JOBID"]),
                DocumentKey = row["DOCUMENTKEY"].ToString(),
                DocumentLegacy = row["DOCUMENTLEGACY"].ToString(),
                RetXml = row["RETXML"].ToString(),
                EmissionDate = Convert.ToDateTime(row["EMISSIONDATE"]),
                EventType = row["EVENTTYPE"].ToString(),
                DocumentType = (DocumentTypeEnum)Convert.ToInt32(row["DOCUMENTTYPE"]),
                ClientId = row["CLIENTID"].ToString(),
                ClientSecret = row["CLIENTSECRET"].ToString()
            };
        }

        /// <summary>
        /// Preenche uma instância de CTeReceptionPowerBI a partir de uma linha de dados do DataTable.
        /// </summary>
        protected CTeReceptionPowerBI FillCTeReception(DataRow row)
        {
            // Same rules as FillNFeReception, with PROCCTE and PROCEVENTOCTE in place of the NFe
            // XML columns.
            return new CTeReceptionPowerBI()
            {
                Id = Convert.ToInt64(row["ID"]),
                JobId = Convert.ToInt64(row["JOBID"]),
                DocumentKey = row["DOCUMENTKEY"].ToString(),
                ProcCTe = row["PROCCTE"].ToString(),
                ProcEventoCTe = row["PROCEVENTOCTE"].ToString(),
                EmissionDate = Convert.ToDateTime(row["EMISSIONDATE"]),
                EntryDate = Convert.ToDateTime(row["ENTRYDATE"]),
                EventType = row["EVENTTYPE"].ToString(),
                DocumentType = (DocumentTypeEnum)Convert.ToInt32(row["DOCUMENTTYPE"]),
                Origin = (OriginEnum)Convert.ToInt32(row["ORIGIN"]),
                ClientId = row["CLIENTID"].ToString(),
                ClientSecret = row["CLIENTSECRET"].ToString()
            };
        }
        #endregion

        #region >>> NFe CFF <<<
        /// <summary>
        /// Obtém uma lista de registros de envio de NFe em CFF.
        /// </summary>
        public virtual List<NFeEmissionCFF> GetAllNFeEmissionCFF(int quantity)
        {
            // Reads the TBNDDSPACENFEEMISSION table, whose column names (DOCKEY, DOCXML, DOCTYPE,
            // INSERTDATE) differ from the emission table above. There is no ORDER BY, so TOP picks
            // rows in the database's own order.
            var list = new List<NFeEmissionCFF>();

            var sqlCommand = string.Format(@"SELECT TOP {0}
                                ID,
                                JOBID,
                                DOCKEY,
                                DOCXML,
                                RETXML,
                                DOCTYPE,
                                CLIENTID,
                                CLIENTSECRET,
                                INSERTDATE
                            FROM
                                TBNDDSPACENFEEMISSION", quantity);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCommand);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                list.Add(FillNFeEmissionCFF(row));
            }

            return list;
        }

        /// <summary>
        /// Preenche uma instância de NFeEmissionCFF a partir de uma linha de dados do DataTable.
        /// </summary>
        protected NFeEmissionCFF FillNFeEmissionCFF(DataRow row)
        {
            // INSERTDATE is turned into text and parsed back with DateTime.Parse. Its value
            // therefore round-trips through the current culture's date format, where the other
            // fill methods use Convert.ToDateTime. A NULL becomes an empty string, which Parse
            // rejects.
            return new NFeEmissionCFF()
            {
                Id = Convert.ToInt64(row["ID"]),
                JobId = Convert.ToInt64(row["JOBID"]),
                DocKey = row["DOCKEY"].ToString(),
                DocXml = row["DOCXML"].ToString(),
                RetXml = row["RETXML"].ToString(),                
                DocType = (DocumentTypeEnum)Convert.ToInt32(row["DOCTYPE"]),
                ClientId = row["CLIENTID"].ToString(),
                ClientSecret = row["CLIENTSECRET"].ToString(),
                InsertDate = DateTime.Parse(row["INSERTDATE"].ToString()),
            };
        }

        /// <summary>
        /// Deleta registros no banco de dados (DB_NDDSPACE) de NFeEmissionCFF com os IDs especificados.
        /// </summary>
        public void DeleteNFeEmissionCFF(List<long> ids)
        {
            // The ids are joined the same way as in the other deletes, for example [3, 4] gives
            // WHERE ID IN (3,4).
            string idList = string.Join(",", ids);
            string sqlCommand = "DELETE FROM TBNDDSPACENFEEMISSION WHERE ID IN (" + idList + ")";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand);
        }


        /// <summary>
        /// Reads up to quantity rows of TBNDDSPACENFERECEPTION with no filter and no ORDER BY. Each
        /// row is mapped by FillNFeReceptionCFF.
        /// </summary>
        public virtual List<NFeReceptionCFF> GetAllNFeReceptionCFF(int quantity)
        {
            var list = new List<NFeReceptionCFF>();

            var sqlCommand = string.Format(@"SELECT TOP {0}
                                ID,
                                JOBID,
                                DOCKEY,
                                DOCXML,
                                EVENTXML,
                                DOCTYPE,
                                CLIENTID,
                                CLIENTSECRET,
                                INSERTDATE
                            FROM
                                TBNDDSPACENFERECEPTION", quantity);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCommand);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                list.Add(FillNFeReceptionCFF(row));
            }

            return list;
        }

        /// <summary>
        /// Same mapping as FillNFeEmissionCFF, except EVENTXML is read where the emission row has
        /// RETXML. INSERTDATE makes the same text round trip.
        /// </summary>
        protected NFeReceptionCFF FillNFeReceptionCFF(DataRow row)
        {
            return new NFeReceptionCFF()
            {
                Id = Convert.ToInt64(row["ID"]),
                JobId = Convert.ToInt64(row["JOBID"]),
                DocKey = row["DOCKEY"].ToString(),
                DocXml = row["DOCXML"].ToString(),
                EventXml = row["EVENTXML"].ToString(),
                DocType = (DocumentTypeEnum)Convert.ToInt32(row["DOCTYPE"]),
                ClientId = row["CLIENTID"].ToString(),
                ClientSecret = row["CLIENTSECRET"].ToString(),
                InsertDate = DateTime.Parse(row["INSERTDATE"].ToString()),
            };
        }

        /// <summary>
        /// Deleta registros no banco de dados (DB_NDDSPACE) de NFeReceptionCFF com os IDs especificados.
        /// </summary>
        public void DeleteNFeReceptionCFF(List<long> ids)
        {
            // Same id joining as DeleteNFeEmissionCFF, applied to TBNDDSPACENFERECEPTION.
            string idList = string.Join(",", ids);
            string sqlCommand = "DELETE FROM TBNDDSPACENFERECEPTION WHERE ID IN (" + idList + ")";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand);
        }
        #endregion

        #region >>> Insert NFe e CTe PowerBI <<<
        /// <summary>
        /// Insere uma lista de NFeEmissionPowerBI no banco de dados em lotes de 100.
        /// </summary>
        public virtual void InsertNFeEmissionPowerBI(List<NFeEmissionPowerBI> nfeList)
        {
            // A null or empty list returns before any statement is built, so reprocess pages with
            // no documents or no events cost nothing here.
            if (nfeList == null || nfeList.Count == 0)
                return;

            int batchSize = 100;
            int totalItems = nfeList.Count;

            // The list is cut into statements of at most 100 rows. For example, 250 items give i =
            // 0, 100 and 200, which means batches of 100, 100 and 50, so three INSERT statements.
            for (int i = 0; i < totalItems; i += batchSize)
            {
                // paramIndex restarts at 0 for each batch, and each batch gets its own
                // DataBaseParameters. Names therefore run JOBID0..JOBID99 inside one statement,
                // and a full batch binds 100 × 10 = 1,000 parameters.
                var paramIndex = 0;
                string sqlHeader = @"INSERT INTO TBNFEEMISSIONPOWERBI 
                        (JOBID, DOCUMENTKEY, DOCUMENTLEGACY, RETXML, EMISSIONDATE, EVENTTYPE, DOCUMENTTYPE, CLIENTID, CLIENTSECRET, REPROCESS) 
                        VALUES ";

                StringBuilder valuesBuilder = new StringBuilder();
                DataBaseParameters parameters = new DataBaseParameters(dbProvider);

                var batchItems = nfeList.Skip(i).Take(batchSize).ToList();

                foreach (var nfePowerBI in batchItems)
                {
                    // Each row's placeholder tuple is written with an '@' prefix and followed by a
                    // comma and a line break. The trailing separator of the last tuple is trimmed
                    // once the loop ends.
                    valuesBuilder.AppendLine($"(@JOBID{paramIndex}, @DOCUMENTKEY{paramIndex}, @DOCUMENTLEGACY{paramIndex}, @RETXML{paramIndex}, @EMISSIONDATE{paramIndex}, @EVENTTYPE{paramIndex}, @DOCUMENTTYPE{paramIndex}, @CLIENTID{paramIndex}, @CLIENTSECRET{paramIndex}, @REPROCESS{paramIndex}),");

                    parameters.Add($"JOBID{paramIndex}", nfePowerBI.JobId);
                    parameters.Add($"DOCUMENTKEY{paramIndex}", nfePowerBI.DocumentKey);
                    parameters.Add($"DOCUMENTLEGACY{paramIndex}", nfePowerBI.DocumentLegacy);
                    parameters.Add($"RETXML{paramIndex}", nfePowerBI.RetXml);
                    // EMISSIONDATE is the only value created with an explicit DbType.DateTime. The
                    // other values go through the two-argument Add.
                    parameters.Add(dbProvider.CreateParameter($"EMISSIONDATE{paramIndex}", nfePowerBI.EmissionDate, ParameterDirection.Input, DbType.DateTime));
                    parameters.Add($"EVENTTYPE{paramIndex}", nfePowerBI.EventType);
                    // The enum is written as its GetHashCode result, the integer FillNFeEmission
                    // casts back to DocumentTypeEnum.
                    parameters.Add($"DOCUMENTTYPE{paramIndex}", nfePowerBI.DocumentType.GetHashCode());
                    parameters.Add($"CLIENTID{paramIndex}", nfePowerBI.ClientId);
                    parameters.Add($"CLIENTSECRET{paramIndex}", nfePowerBI.ClientSecret);
                    // Every row written by this method is marked with REPROCESS = 1, whatever the
                    // source entity holds.
                    parameters.Add($"REPROCESS{paramIndex}", 1);

                    paramIndex++;
                }

                // TrimEnd strips any trailing mix of ',', '\r' and '\n'. For example,
                // "(...),\r\n(...),\r\n" becomes "(...),\r\n(...)", so the statement ends on a
                // closing parenthesis.
                string valuesText = valuesBuilder.ToString().TrimEnd(',', '\n', '\r');
                string sqlCommand = sqlHeader + valuesText;

                // One ExecuteNonQuery per batch, so 250 items cost three round trips, all on the
                // same transaction.
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand, parameters);
            }
        }

        /// <summary>
        /// Insere uma lista de CTeEmissionPowerBI no banco de dados em lotes de 100.
        /// </summary>
        public virtual void InsertCTeEmissionPowerBI(List<CTeEmissionPowerBI> cteList)
        {
            // Same batching as InsertNFeEmissionPowerBI: null or empty returns at once, batches
            // hold 100 rows, and paramIndex restarts per batch.
            if (cteList == null || cteList.Count == 0)
                return;

            int batchSize = 100;
            int totalItems = cteList.Count;

            for (int i = 0; i < totalItems; i += batchSize)
            {
                var paramIndex = 0;
                string sqlHeader = @"INSERT INTO TBCTEEMISSIONPOWERBI 
                        (JOBID, DOCUMENTKEY, DOCUMENTLEGACY, RETXML, EMISSIONDATE, EVENTTYPE, DOCUMENTTYPE, CLIENTID, CLIENTSECRET, REPROCESS) 
                        VALUES ";

                StringBuilder valuesBuilder = new StringBuilder();
                DataBaseParameters parameters = new DataBaseParameters(dbProvider);

                var batchItems = cteList.Skip(i).Take(batchSize).ToList();

                foreach (var ctePowerBI in batchItems)
                {
                    // Same tuple layout as the NFe emission insert, so a full batch again binds
                    // 1,000 parameters.
                    valuesBuilder.AppendLine($"(@JOBID{paramIndex}, @DOCUMENTKEY{paramIndex}, @DOCUMENTLEGACY{paramIndex}, @RETXML{paramIndex}, @EMISSIONDATE{paramIndex}, @EVENTTYPE{paramIndex}, @DOCUMENTTYPE{paramIndex}, @CLIENTID{paramIndex}, @CLIENTSECRET{paramIndex}, @REPROCESS{paramIndex}),");

                    parameters.Add($"JOBID{paramIndex}", ctePowerBI.JobId);
                    parameters.Add($"DOCUMENTKEY{paramIndex}", ctePowerBI.DocumentKey);
                    parameters.Add($"DOCUMENTLEGACY{paramIndex}", ctePowerBI.DocumentLegacy);
                    parameters.Add($"RETXML{paramIndex}", ctePowerBI.RetXml);
                    parameters.Add(dbProvider.CreateParameter($"EMISSIONDATE{paramIndex}", ctePowerBI.EmissionDate, ParameterDirection.Input, DbType.DateTime));
                    parameters.Add($"EVENTTYPE{paramIndex}", ctePowerBI.EventType);
                    parameters.Add($"DOCUMENTTYPE{paramIndex}", ctePowerBI.DocumentType.GetHashCode());
                    parameters.Add($"CLIENTID{paramIndex}", ctePowerBI.ClientId);
                    parameters.Add($"CLIENTSECRET{paramIndex}", ctePowerBI.ClientSecret);
                    // REPROCESS is set to 1 for every CTe emission row inserted here.
                    parameters.Add($"REPROCESS{paramIndex}", 1);

                    paramIndex++;
                }

                // Removes the final comma and line break, exactly as in the NFe emission insert.
                string valuesText = valuesBuilder.ToString().TrimEnd(',', '\n', '\r');
                string sqlCommand = sqlHeader + valuesText;

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand, parameters);
            }
        }
        #endregion

        #region >>> ReprocessPowerBI <<<
        /// <summary>
        /// Insere um ReprocessPowerBI no banco de dados.
        /// </summary>
        public void InsertReprocessPowerBI(ReprocessPowerBI reprocessPowerBI)
        {
            // The {0} markers are placeholders for the provider's parameter prefix. If the prefix
            // were "@", the values list would read @JOBID, @DATACRIACAO and so on.
            string sqlCommand = @"INSERT INTO TBREPROCESSPOWERBI (JOBID, DATACRIACAO, DATAINICIAL, DATAFINAL, IDSOLICITANTE, SOLICITANTE, SITUACAO) 
                            VALUES ({0}JOBID, {0}DATACRIACAO, {0}DATAINICIAL, {0}DATAFINAL, {0}IDSOLICITANTE, {0}SOLICITANTE, {0}SITUACAO)";
            // Format runs before any parameter is added. The SQL text therefore matches whichever
            // provider dbProvider wraps, while parameter names are given without the prefix.
            sqlCommand = string.Format(sqlCommand, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("JOBID", reprocessPowerBI.JobId);
            // The three date fields are created with an explicit DbType.DateTime. JOBID,
            // IDSOLICITANTE, SOLICITANTE and SITUACAO go through the two-argument Add.
            parameters.Add(dbProvider.CreateParameter("DATACRIACAO", reprocessPowerBI.DataCriacao, ParameterDirection.Input, DbType.DateTime));
            parameters.Add(dbProvider.CreateParameter("DATAINICIAL", reprocessPowerBI.DataInicial, ParameterDirection.Input, DbType.DateTime));
            parameters.Add(dbProvider.CreateParameter("DATAFINAL", reprocessPowerBI.DataFinal, ParameterDirection.Input, DbType.DateTime));
            parameters.Add("IDSOLICITANTE", reprocessPowerBI.IdSolicitante);
            parameters.Add("SOLICITANTE", reprocessPowerBI.Solicitante);
            parameters.Add("SITUACAO", reprocessPowerBI.Situacao);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand, parameters);
        }

        /// <summary>
        /// Preenche uma instância de ReprocessPowerBI a partir de uma linha de dados do DataTable.
        /// </summary>
        protected ReprocessPowerBI FillReprocessPowerBI(DataRow row)
        {
            // JOBNAME is not a TBREPROCESSPOWERBI column. It comes from the TBNDDJOB join in
            // GetReprocessPowerBIByJobIdList, so the row must come from a query that selects it.
            // SITUACAO is narrowed to Int16.
            return new ReprocessPowerBI()
            {
                Id = Convert.ToInt64(row["ID"]),
                JobId = Convert.ToInt64(row["JOBID"]),
                JobNome = row["JOBNAME"].ToString(),
                DataCriacao = Convert.ToDateTime(row["DATACRIACAO"]),
                DataInicial = Convert.ToDateTime(row["DATAINICIAL"]),
                DataFinal = Convert.ToDateTime(row["DATAFINAL"]),
                Situacao = Convert.ToInt16(row["SITUACAO"]),
                Solicitante = row["SOLICITANTE"].ToString()
            };
        }
        #endregion

        #region >>> NFE Emission Reprocessing <<<
        /// <summary>
        /// Pages LOGDOCIDs 1000 at a time until a page comes back empty. For example, 2,300
        /// matching ids give pages at offsets 0, 1000 and 2000 holding 1000, 1000 and 300 ids. The
        /// empty page at offset 3000 then ends the method. Each page builds a fresh
        /// ReprocessNFeEmissionPowerBI, so lists never carry over between pages.
        /// </summary>
        public void ReprocessNFeEmissionPowerBI(RequestReprocessPowerBI requestReprocess)
        {
            int offset = 0;
            int fetchSize = 1000;
            bool hasMoreRows = true;

            while (hasMoreRows)
            {
                // Criação dos objetos para armazenar os documentos e eventos reprocessados
                ReprocessNFeEmissionPowerBI reprocessNFeEmission = new ReprocessNFeEmissionPowerBI();

                // The same GetLogDocIds call serves NFe and CTe runs. Only the job id and the date
                // range in requestReprocess select the rows.
                var logDocIds = GetLogDocIds(requestReprocess , offset, fetchSize);

                // return leaves the whole method, not just the loop, so nothing after the loop
                // would run.
                if (logDocIds.Count == 0)
                {
                    hasMoreRows = false;
                    return;
                }

                // Processamento dos documentos e eventos
                ProcessDocumentsNFeEmission(logDocIds, reprocessNFeEmission, requestReprocess);
                // Both calls append to the same reprocess object, documents into Documentos and
                // events into Eventos, using the same page of ids.
                ProcessEventsNFeEmission(logDocIds, reprocessNFeEmission, requestReprocess);

                // Inserções em lote para documentos e eventos
                InsertNFeEmissionPowerBI(reprocessNFeEmission.Documentos);
                // Documents are written before events. Either call is a no-op when its list is
                // empty.
                InsertNFeEmissionPowerBI(reprocessNFeEmission.Eventos);

                // Avança o offset para a próxima iteração
                offset += fetchSize;
            }            
        }

        /// <summary>
        /// Same paging as ReprocessNFeEmissionPowerBI: 1000 ids per page, a fresh
        /// ReprocessCTeEmissionPowerBI per page, and an exit on the first empty page.
        /// </summary>
        public void ReprocessCTeEmissionPowerBI(RequestReprocessPowerBI requestReprocess)
        {
            int offset = 0;
            int fetchSize = 1000;
            bool hasMoreRows = true;

            while (hasMoreRows)
            {
                // Criação dos objetos para armazenar os documentos e eventos reprocessados
                ReprocessCTeEmissionPowerBI reprocessCTeEmission = new ReprocessCTeEmissionPowerBI();

                var logDocIds = GetLogDocIds(requestReprocess , offset, fetchSize);

                if (logDocIds.Count == 0)
                {
                    hasMoreRows = false;
                    return;
                }

                // Processamento dos documentos e eventos
                ProcessDocumentsCTeEmission(logDocIds, reprocessCTeEmission, requestReprocess);

                // Events are read for the same page of ids after documents, into the separate
                // Eventos list.
                ProcessEventsCTeEmission(logDocIds, reprocessCTeEmission, requestReprocess);

                // Inserções em lote para documentos e eventos
                InsertCTeEmissionPowerBI(reprocessCTeEmission.Documentos);

                // Documents and events of one page are inserted by two separate
                // InsertCTeEmissionPowerBI calls, documents first.
                InsertCTeEmissionPowerBI(reprocessCTeEmission.Eventos);

                // Avança o offset para a próxima iteração
                offset += fetchSize;
            }            
        }

        /// <summary>
        /// Numbers the job's TBLOGDOCUMENT rows whose DOCUMENTDATE lies between the two dates,
        /// ordered by LOGDOCID, and keeps one window of them. BETWEEN includes both ends. With
        /// offset 1000 and fetchSize 1000, the window is RN 1001 through 2000.
        /// </summary>
        protected List<long> GetLogDocIds(RequestReprocessPowerBI requestReprocess ,int offset, int fetchSize)
        {
            var logDocIds = new List<long>();

            var query = @"
                    SELECT LOGDOCID
                    FROM (
                        SELECT LOGDOCID, 
                               ROW_NUMBER() OVER (ORDER BY LOGDOCID) AS RN
                        FROM TBLOGDOCUMENT
                        WHERE JOBID = {0}JobId
                          AND DOCUMENTDATE BETWEEN {0}DataInicial AND {0}DataFinal
                    ) TMP
                    WHERE RN > {0}Offset AND RN <= {0}Offset + {0}FetchSize
                    ORDER BY LOGDOCID";
            // Replaces every {0} with the provider's prefix. The SQL text is the same for every
            // page, and only the bound offset changes.
            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(dbProvider);
            param.Add("JOBID" , requestReprocess.JobId);
            param.Add("DATAINICIAL", requestReprocess.DataInicial);
            param.Add("DATAFINAL", requestReprocess.DataFinal);
            // OFFSET and FETCHSIZE are bound as values, so RN <= Offset + FetchSize is computed by
            // the database, for example 1000 + 1000.
            param.Add("OFFSET", offset);
            param.Add("FETCHSIZE", fetchSize);

            // 1. Obtém os LogDocIds relevantes usando paginação com offset
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query , param);

            // The ids come back in ascending LOGDOCID order, and an empty table yields an empty
            // list, which is the caller's stop signal.
            logDocIds = dataSet.Tables[0].AsEnumerable()
                                          .Select(row => Convert.ToInt64(row["LOGDOCID"]))
                                          .ToList();
            return logDocIds;
        }

        /// <summary>
        /// Sets only the fields every emission row shares. ACCESSKEY becomes DocumentKey, and
        /// DOCUMENTLEGACY is decompressed. JobId and the client credentials come from the request,
        /// so requestReprocess.PowerBIConfig must be non-null. EmissionDate, DocumentType, RetXml
        /// and EventType are left for the Process methods.
        /// </summary>
        protected NFeEmissionPowerBI CreateNFeEmissionPowerBIBase(DataRow row, RequestReprocessPowerBI requestReprocess)
        {
            return new NFeEmissionPowerBI()
            {
                DocumentKey = row["ACCESSKEY"].ToString(),
                DocumentLegacy = Compression.DeCompress(row["DOCUMENTLEGACY"].ToString()),
                JobId = requestReprocess.JobId,
                ClientId = requestReprocess.PowerBIConfig.ClientId,
                ClientSecret = requestReprocess.PowerBIConfig.ClientSecret
            };
        }

        /// <summary>
        /// CTe counterpart of CreateNFeEmissionPowerBIBase. It has the same fields and the same
        /// need for a non-null PowerBIConfig.
        /// </summary>
        protected CTeEmissionPowerBI CreateCTeEmissionPowerBIBase(DataRow row, RequestReprocessPowerBI requestReprocess)
        {
            return new CTeEmissionPowerBI()
            {
                DocumentKey = row["ACCESSKEY"].ToString(),
                DocumentLegacy = Compression.DeCompress(row["DOCUMENTLEGACY"].ToString()),
                JobId = requestReprocess.JobId,
                ClientId = requestReprocess.PowerBIConfig.ClientId,
                ClientSecret = requestReprocess.PowerBIConfig.ClientSecret
            };
        }

        /// <summary>
        /// For a rejected status there is no stored return to reuse. RetXml is therefore built by
        /// HelperPowerBI.MontarRetornoNFe from the decompressed DocumentLegacy, the status CSTAT
        /// (narrowed to Int16) and DATESTATUS. The result is added to Documentos.
        /// </summary>
        protected void ProcessRejectedDocument(NFeEmissionPowerBI nfeEmissionPowerBI, DataRow row, ReprocessNFeEmissionPowerBI reprocessNFeEmission)
        {
            nfeEmissionPowerBI.EmissionDate = Convert.ToDateTime(row["EMISSIONDATE"]);
            nfeEmissionPowerBI.DocumentType = DocumentTypeEnum.Documento;

            var cstat = Convert.ToInt16(row["CSTAT"]);
            var status = Convert.ToDateTime(row["DATESTATUS"]);

            nfeEmissionPowerBI.RetXml = HelperPowerBI.MontarRetornoNFe(nfeEmissionPowerBI.DocumentLegacy, cstat, status);

            reprocessNFeEmission.Documentos.Add(nfeEmissionPowerBI);
        }

        /// <summary>
        /// Same as ProcessRejectedDocument, but RetXml comes from HelperPowerBI.MontarRetornoCTe
        /// and the entity goes into the CTe Documentos list.
        /// </summary>
        protected void ProcessRejectedCTeDocument(CTeEmissionPowerBI cteEmissionPowerBI, DataRow row, ReprocessCTeEmissionPowerBI reprocessCTeEmission)
        {
            cteEmissionPowerBI.EmissionDate = Convert.ToDateTime(row["EMISSIONDATE"]);
            cteEmissionPowerBI.DocumentType = DocumentTypeEnum.Documento;

            var cstat = Convert.ToInt16(row["CSTAT"]);
            var status = Convert.ToDateTime(row["DATESTATUS"]);

            cteEmissionPowerBI.RetXml = HelperPowerBI.MontarRetornoCTe(cteEmissionPowerBI.DocumentLegacy, cstat, status);

            reprocessCTeEmission.Documentos.Add(cteEmissionPowerBI);
        }

        /// <summary>
        /// Handles KIND 7 rows. Unlike the other document kinds, the result is stored as an Evento
        /// with the fixed EventType "990999". It goes into Eventos, not Documentos.
        /// </summary>
        protected void ProcessInut(NFeEmissionPowerBI nfeEmissionPowerBI, DataRow row, ReprocessNFeEmissionPowerBI reprocessNFeEmission)
        {
            nfeEmissionPowerBI.EmissionDate = Convert.ToDateTime(row["EMISSIONDATE"]);
            nfeEmissionPowerBI.DocumentType = DocumentTypeEnum.Evento; // Inutilização é um Evento
            nfeEmissionPowerBI.EventType = "990999";

            // RETXML is decompressed and passed through UtilPowerBI.RemoveNamespaceFromXml before
            // parsing, so FindElement is given the bare names "retInutNFe" and "infInut".
            string retXml = Compression.DeCompress(row["RETXML"].ToString());
            XDocument doc = XDocument.Parse(UtilPowerBI.RemoveNamespaceFromXml(retXml));

            // Extrair dados adicionais necessários
            var xmlEventOnly = doc.FindElement("retInutNFe").FindChild("infInut").ToString();
            // Only the infInut element's XML text becomes RetXml. The rest of retInutNFe is not
            // kept.
            nfeEmissionPowerBI.RetXml = xmlEventOnly;

            // Adicione o evento à lista de eventos
            reprocessNFeEmission.Eventos.Add(nfeEmissionPowerBI);
        }

        /// <summary>
        /// For an authorized status the stored return is used as is: RETXML is decompressed into
        /// RetXml, with no rebuilding as in the rejected path.
        /// </summary>
        protected void ProcessAuthorizedDocument(NFeEmissionPowerBI nfeEmissionPowerBI, DataRow row, ReprocessNFeEmissionPowerBI reprocessNFeEmission)
        {
            nfeEmissionPowerBI.DocumentType = DocumentTypeEnum.Documento;
            nfeEmissionPowerBI.EmissionDate = Convert.ToDateTime(row["EMISSIONDATE"]);
            nfeEmissionPowerBI.RetXml = Compression.DeCompress(row["RETXML"].ToString());
                        
            reprocessNFeEmission.Documentos.Add(nfeEmissionPowerBI);
        }

        /// <summary>
        /// CTe counterpart of ProcessAuthorizedDocument: the decompressed RETXML becomes RetXml,
        /// and the entity goes into Documentos.
        /// </summary>
        protected void ProcessAuthorizedCTeDocument(CTeEmissionPowerBI cteEmissionPowerBI, DataRow row, ReprocessCTeEmissionPowerBI reprocessCTeEmission)
        {
            cteEmissionPowerBI.DocumentType = DocumentTypeEnum.Documento;
            cteEmissionPowerBI.EmissionDate = Convert.ToDateTime(row["EMISSIONDATE"]);
            cteEmissionPowerBI.RetXml = Compression.DeCompress(row["RETXML"].ToString());
                        
            reprocessCTeEmission.Documentos.Add(cteEmissionPowerBI);
        }

        /// <summary>
        /// Joins each log document to its status rows and their process data, keeping only KIND 0,
        /// 2, 7, 9 and 26. Each matching status row yields its own entity, so a document with two
        /// such statuses produces two entries. The ids are joined into the IN list as digits.
        /// </summary>
        public virtual void ProcessDocumentsNFeEmission(List<long> logDocIds, ReprocessNFeEmissionPowerBI reprocessNFeEmission, RequestReprocessPowerBI requestReprocess)
        {
            string logDocIdsStr = string.Join(",", logDocIds);
            var query = @"SELECT 
                                LD.ACCESSKEY,
                                LD.EMISSIONDATE,
                                S.KIND,
                                S.CSTAT,
                                S.DATESTATUS,
                                PD.DOCUMENTLEGACY,
                                PD.RETXML
                            FROM 
                                TBLOGDOCUMENT LD WITH (NOLOCK)
                            INNER JOIN 
                                TBLOGDOCUMENTSTATUS S WITH (NOLOCK) ON LD.LOGDOCID = S.LOGDOCID
                            INNER JOIN 
                                TBPROCESS P WITH (NOLOCK) ON S.PROCESSID = P.PROCESSID
                            INNER JOIN 
                                TBPROCESSDATA PD WITH (NOLOCK) ON P.PROCESSDATAID = PD.PROCESSDATAID
                            WHERE 
                                LD.LOGDOCID IN (" + logDocIdsStr + @") AND
                                S.KIND IN (0, 2, 7, 9, 26)"; // Autorizado, Rejeitado, Inutilizado

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                var nfeEmissionPowerBI = CreateNFeEmissionPowerBIBase(row, requestReprocess);

                // Marks rows whose decompressed legacy XML begins with "<inutNFe". Such rows are
                // only turned into entities when KIND is 7; under 2, 9, 26 or 0 they add nothing.
                bool isInut = nfeEmissionPowerBI.DocumentLegacy.StartsWith("<inutNFe");

                // Primeiro tratamos os documentos Rejeitados
                switch (row["KIND"].ToString()) 
                {
                    // KIND 2, 9 and 26 all go through ProcessRejectedDocument. For example, a KIND
                    // "9" row whose legacy starts with "<NFe" gets a rebuilt RetXml and lands in
                    // Documentos.
                    case "2":
                        if (!isInut) ProcessRejectedDocument(nfeEmissionPowerBI, row, reprocessNFeEmission);
                        break; // Rejeitado NFe

                    case "9":
                        if (!isInut) ProcessRejectedDocument(nfeEmissionPowerBI, row, reprocessNFeEmission);
                        break; // Rejeitado Duplicidade
                    case "26":
                        if (!isInut) ProcessRejectedDocument(nfeEmissionPowerBI, row, reprocessNFeEmission);
                        break; // Falha no processamento

                    case "7":
                        // KIND 7 goes to ProcessInut whatever isInut says.
                        ProcessInut(nfeEmissionPowerBI, row, reprocessNFeEmission);
                        break; // Inutilizado

                    default:
                        // Given the KIND filter in the query, only KIND 0 reaches this branch. A
                        // non-inutilization row becomes an authorized document.
                        if (!isInut) ProcessAuthorizedDocument(nfeEmissionPowerBI, row, reprocessNFeEmission);
                        break; // Autorizado
                }
            }
        }

        /// <summary>
        /// Same join as the NFe document query, but KIND 7 is not selected and there is no
        /// inutilization check. Every row is either rejected or authorized.
        /// </summary>
        public virtual void ProcessDocumentsCTeEmission(List<long> logDocIds, ReprocessCTeEmissionPowerBI reprocessCTeEmission, RequestReprocessPowerBI requestReprocess)
        {
            string logDocIdsStr = string.Join(",", logDocIds);
            var query = @"SELECT 
                                LD.ACCESSKEY,
                                LD.EMISSIONDATE,
                                S.KIND,
                                S.CSTAT,
                                S.DATESTATUS,
                                PD.DOCUMENTLEGACY,
                                PD.RETXML
                            FROM 
                                TBLOGDOCUMENT LD WITH (NOLOCK)
                            INNER JOIN 
                                TBLOGDOCUMENTSTATUS S WITH (NOLOCK) ON LD.LOGDOCID = S.LOGDOCID
                            INNER JOIN 
                                TBPROCESS P WITH (NOLOCK) ON S.PROCESSID = P.PROCESSID
                            INNER JOIN 
                                TBPROCESSDATA PD WITH (NOLOCK) ON P.PROCESSDATAID = PD.PROCESSDATAID
                            WHERE 
                                LD.LOGDOCID IN (" + logDocIdsStr + @") AND
                                S.KIND IN (0, 2, 9, 26)"; // Autorizado, Rejeitado

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                var cteEmissionPowerBI = CreateCTeEmissionPowerBIBase(row, requestReprocess);

                // KIND 2, 9 and 26 share the rejected path. Only KIND 0 can reach the default
                // branch under the query's filter.
                switch (row["KIND"].ToString())
                {
                    case "2":
                    case "9":
                    case "26":
                        ProcessRejectedCTeDocument(cteEmissionPowerBI, row, reprocessCTeEmission);
                        break;

                    default:
                        ProcessAuthorizedCTeDocument(cteEmissionPowerBI, row, reprocessCTeEmission);
                        break;
                }
            }
        }

        /// <summary>
        /// Reads events of the page's documents with TPEVENTO 0 through 5 and CSTAT 135 or 136. One
        /// entity is added to Eventos per event row. EmissionDate is taken from EVENTDATE rather
        /// than the document's emission date.
        /// </summary>
        public virtual void ProcessEventsNFeEmission(List<long> logDocIds, ReprocessNFeEmissionPowerBI reprocessNFeEmission, RequestReprocessPowerBI requestReprocess)
        {
            string logDocIdsStr = string.Join(",", logDocIds);

            var query = @"SELECT 
                                LD.ACCESSKEY,
                                EVT.TPEVENTO,
                                EVT.EVENTDATE,
                                PD.DOCUMENTLEGACY,
                                PD.RETXML
                                FROM TBLOGDOCUMENT LD WITH (NOLOCK)
                                INNER JOIN TBEVENT EVT WITH (NOLOCK) ON EVT.LOGDOCID = LD.LOGDOCID
                                INNER JOIN TBPROCESSDATA PD WITH (NOLOCK) ON PD.PROCESSDATAID = EVT.PROCESSDATAID
                            WHERE 
                                LD.LOGDOCID IN (" + logDocIdsStr + @") AND
                                EVT.TPEVENTO IN (0,1,2,3,4,5) AND 
                                EVT.CSTAT IN (135, 136)"; // Cancelamento, CCe, Manifestação

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                var nfeEmissionPowerBI = CreateNFeEmissionPowerBIBase(row, requestReprocess);

                nfeEmissionPowerBI.DocumentType = DocumentTypeEnum.Evento;
                // By default RetXml is the event's decompressed stored return. Manifestation
                // events overwrite it below.
                nfeEmissionPowerBI.RetXml = Compression.DeCompress(row["RETXML"].ToString());
                nfeEmissionPowerBI.EmissionDate = Convert.ToDateTime(row["EVENTDATE"]);
                // TPEVENTO is widened from Int16 to the int parameter. Values 0 to 5 all map to a
                // code, so none of these rows gets an empty EventType.
                nfeEmissionPowerBI.EventType = GetEventTypeNFe(Convert.ToInt16(row["TPEVENTO"]));

                // Codes from TPEVENTO 2 to 5 are exactly the four in IsManifestationEvent. Their
                // DocumentLegacy is parsed directly as XML without the namespace stripping
                // ProcessInut uses, so it must be well-formed.
                if(IsManifestationEvent(nfeEmissionPowerBI.EventType))
                {
                    XDocument doc = XDocument.Parse(nfeEmissionPowerBI.DocumentLegacy);

                    var xmlDocLegacyNoEvent = doc.FindElement("evento").ToString();
                    
                    //Retorno do Evento de Manifestação está vindo na mesma tag da autorização da NFe, o XML deve ser separado manualmente
                    var xmlEventOnly = doc.FindElement("retEvento").FindChild("infEvento").ToString();

                    // DocumentLegacy is replaced by the evento element's XML, and RetXml by the
                    // infEvento child of retEvento. The two halves are split out of the one stored
                    // document.
                    nfeEmissionPowerBI.DocumentLegacy = xmlDocLegacyNoEvent;
                    nfeEmissionPowerBI.RetXml = xmlEventOnly;
                }

                reprocessNFeEmission.Eventos.Add(nfeEmissionPowerBI);
            }
        }

        /// <summary>
        /// Only TPEVENTO 8 is selected, so every event here maps to "110111". The 23 and 58 cases
        /// of GetEventTypeCTe are reached only from ProcessEventsCTeReception.
        /// </summary>
        public virtual void ProcessEventsCTeEmission(List<long> logDocIds, ReprocessCTeEmissionPowerBI reprocessCTeEmission, RequestReprocessPowerBI requestReprocess)
        {
            string logDocIdsStr = string.Join(",", logDocIds);

            var query = @"SELECT 
                                LD.ACCESSKEY,
                                EVT.TPEVENTO,
                                EVT.EVENTDATE,
                                PD.DOCUMENTLEGACY,
                                PD.RETXML
                                FROM TBLOGDOCUMENT LD WITH (NOLOCK)
                                INNER JOIN TBEVENT EVT WITH (NOLOCK) ON EVT.LOGDOCID = LD.LOGDOCID
                                INNER JOIN TBPROCESSDATA PD WITH (NOLOCK) ON PD.PROCESSDATAID = EVT.PROCESSDATAID
                            WHERE 
                                LD.LOGDOCID IN (" + logDocIdsStr + @") AND
                                EVT.TPEVENTO = 8 AND 
                                EVT.CSTAT IN (135, 136)"; // CCe

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                var cteEmissionPowerBI = CreateCTeEmissionPowerBIBase(row, requestReprocess);

                cteEmissionPowerBI.DocumentType = DocumentTypeEnum.Evento;
                cteEmissionPowerBI.RetXml = Compression.DeCompress(row["RETXML"].ToString());
                cteEmissionPowerBI.EmissionDate = Convert.ToDateTime(row["EVENTDATE"]);
                cteEmissionPowerBI.EventType = GetEventTypeCTe(Convert.ToInt16(row["TPEVENTO"]));

                reprocessCTeEmission.Eventos.Add(cteEmissionPowerBI);
            }
        }
        #region Auxiliary

        /// <summary>
        /// Maps the stored event number to the code written to EVENTTYPE. For example, tpevento 3
        /// returns "210210", which IsManifestationEvent then recognizes. Any number outside 0 to 5
        /// returns an empty string.
        /// </summary>
        protected string GetEventTypeNFe(int tpevento)
        {
            switch (tpevento)
            {
                case 0: //Cancelamento
                    return "110110";
                case 1: //CoreEditing
                    return "110111";
                case 2: //Manifestação
                    return "210200";
                case 3: //Manifestação
                    return "210210";
                case 4: //Manifestação
                    return "210220";
                case 5: //Manifestação
                    return "210240";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Only 8, 23 and 58 have codes. For example, 23 returns "610110", and anything else
        /// returns an empty string, which IsManifestationEvent treats as no manifestation.
        /// </summary>
        protected string GetEventTypeCTe(int tpevento)
        {
            switch (tpevento)
            {
                case 8: //CoreEditing
                    return "110111";
                case 23: //ComprovanteEntrega
                    return "610110";
                case 58: //CancelamentoComprovanteEntrega
                    return "610111";
                default:
                    return "";
            }
        }
        #endregion
        #endregion

        #region >>> ReprocessPowerBI <<<
        /// <summary>
        /// Both values are formatted into the SQL text. SITUACAO receives the status enum's
        /// GetHashCode result, and only the row whose ID equals requestReprocess.Id changes.
        /// </summary>
        public void UpdateStatusReprocessPowerBI(RequestReprocessPowerBI requestReprocess, StatusReprocessPowerBI status)
        {
            string sqlCommand = string.Format(@"UPDATE TBREPROCESSPOWERBI SET SITUACAO = {0} WHERE ID = {1}", status.GetHashCode(), requestReprocess.Id);
            
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand);            
        }

        /// <summary>
        /// Picks one TBREPROCESSPOWERBI row with SITUACAO 0 together with its job's KIND and
        /// POWERBICONFIG. There is no ORDER BY, so which pending request comes first is left to the
        /// database.
        /// </summary>
        public virtual RequestReprocessPowerBI GetPendingReprocessPowerBI()
        {
            var item = new RequestReprocessPowerBI();

            var sqlCommand = @"SELECT TOP 1 
                            REPROCESS.ID,
                            REPROCESS.JOBID,
                            REPROCESS.DataCriacao,
                            REPROCESS.DataInicial,
                            REPROCESS.DataFinal,
                            REPROCESS.Situacao,
                            JOB.KIND,
                            JOB.POWERBICONFIG
                            FROM TBREPROCESSPOWERBI REPROCESS
                            INNER JOIN TBNDDJOB JOB ON JOB.ID = REPROCESS.JOBID
                            WHERE REPROCESS.SITUACAO = 0";

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCommand);

            // Callers get null, not an empty request, when no pending row exists.
            if (dataSet.Tables[0].Rows.Count == 0)
            {
                return null;
            }

            // TOP 1 limits the table to a single row, so this loop fills item at most once.
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                item.Id = Convert.ToInt64(row["ID"]);
                item.JobId = Convert.ToInt64(row["JOBID"]);
                // The SELECT spells these columns in mixed case. DataRow lookup by name ignores
                // case when the name is unambiguous, so "DATACRIACAO" still finds DataCriacao.
                item.DataCriacao = Convert.ToDateTime(row["DATACRIACAO"]);
                item.DataInicial = Convert.ToDateTime(row["DATAINICIAL"]);
                item.DataFinal = Convert.ToDateTime(row["DATAFINAL"]);
                item.TipoJob = Convert.ToInt16(row["KIND"]);
                // POWERBICONFIG is a JSON column deserialized with Newtonsoft.Json. Its ClientId
                // and ClientSecret are what the Create...Base methods copy into every rebuilt row.
                item.PowerBIConfig = Newtonsoft.Json.JsonConvert.DeserializeObject<PowerBIConfig>(Convert.ToString(row["POWERBICONFIG"]));
                item.Situacao = Convert.ToInt16(row["SITUACAO"]);
            }

            return item;
        }

        /// <summary>
        /// Same 1000-id paging and empty-page exit as the emission reprocess. In addition, each
        /// page has a dictionary from LOGDOCID to the document's ProcNFe, so events can carry their
        /// document's XML.
        /// </summary>
        public void ReprocessNFeReceptionPowerBI(RequestReprocessPowerBI requestReprocess)
        {
            int offset = 0;
            int fetchSize = 1000;
            bool hasMoreRows = true;

            while (hasMoreRows)
            {
                //Criando os objetos para armazenar os documentos e eventos reprocessando.
                ReprocessNFeReceptionPowerBI reprocessNFeReception = new ReprocessNFeReceptionPowerBI();
                
                //Este dicionário será utilizado para dar um PROC nos eventos que estiverem na mesma lista.
                Dictionary<long, string> procNFeDictionary = new Dictionary<long, string>();

                // Because paging is by LOGDOCID, a document and its events always fall in the same
                // page, and the per-page dictionary is enough for the lookup.
                var logDocIds = GetLogDocIds(requestReprocess , offset, fetchSize);

                if (logDocIds.Count == 0)
                {
                    hasMoreRows = false;
                    return;
                }

                //Resolvendo os documentos e eventos reprocessados.
                ProcessDocumentsNFeReception(logDocIds, reprocessNFeReception, requestReprocess, procNFeDictionary);

                // Must run after ProcessDocumentsNFeReception. The dictionary it reads is only
                // filled by that call, and running it first would leave every event without
                // ProcNFe.
                ProcessEventsNFeReception(logDocIds, reprocessNFeReception, requestReprocess, procNFeDictionary);

                //Executando as Inserções em lote para documentos e eventos
                InsertNFeReceptionPowerBI(reprocessNFeReception.Documentos);

                // Documents are inserted before events. Each list goes through its own batched
                // insert.
                InsertNFeReceptionPowerBI(reprocessNFeReception.Eventos);

                // Incrementa o offset para a próxima iteração
                offset += fetchSize;
            }
        }

        /// <summary>
        /// Same structure as ReprocessNFeReceptionPowerBI: paging by 1000 ids, and a per-page
        /// LOGDOCID-to-ProcCTe dictionary filled by documents before events read it.
        /// </summary>
        public void ReprocessCTeReceptionPowerBI(RequestReprocessPowerBI requestReprocess)
        {
            int offset = 0;
            int fetchSize = 1000;
            bool hasMoreRows = true;

            while (hasMoreRows)
            {
                //Criando os objetos para armazenar os documentos e eventos reprocessando.
                ReprocessCTeReceptionPowerBI reprocessCTeReception = new ReprocessCTeReceptionPowerBI();

                //Este dicionário será utilizado para dar um PROC nos eventos que estiverem na mesma lista.
                Dictionary<long, string> procCTeDictionary = new Dictionary<long, string>();
                var logDocIds = GetLogDocIds(requestReprocess , offset, fetchSize);
                if (logDocIds.Count == 0)
                {
                    hasMoreRows = false;
                    return;
                }

                //Resolvendo os documentos e eventos reprocessados.
                ProcessDocumentsCTeReception(logDocIds, reprocessCTeReception, requestReprocess, procCTeDictionary);

                // Relies on procCTeDictionary already being filled by ProcessDocumentsCTeReception
                // for this page.
                ProcessEventsCTeReception(logDocIds, reprocessCTeReception, requestReprocess, procCTeDictionary);

                //Executando Inserções em lote para documentos e eventos
                InsertCTeReceptionPowerBI(reprocessCTeReception.Documentos);

                // Events are inserted after documents, in batches of at most 100 rows.
                InsertCTeReceptionPowerBI(reprocessCTeReception.Eventos);

                // Incrementa o offset para a próxima iteração
                offset += fetchSize;
            }
        }

        /// <summary>
        /// Sets the shared reception fields. Origin is always OriginEnum.Others for rebuilt rows,
        /// and the credentials come from requestReprocess.PowerBIConfig, which must be non-null.
        /// ProcNFe, ProcEventoNFe, dates and DocumentType are filled by the callers.
        /// </summary>
        protected NFeReceptionPowerBI CreateNFeReceptionPowerBIBase(DataRow row, RequestReprocessPowerBI requestReprocess)
        {
            return new NFeReceptionPowerBI()
            {
                JobId = requestReprocess.JobId,
                DocumentKey = row["ACCESSKEY"].ToString(),
                Origin = OriginEnum.Others,
                ClientId = requestReprocess.PowerBIConfig.ClientId,
                ClientSecret = requestReprocess.PowerBIConfig.ClientSecret
            };
        }

        /// <summary>
        /// CTe counterpart of CreateNFeReceptionPowerBIBase. It also fixes Origin to
        /// OriginEnum.Others.
        /// </summary>
        protected CTeReceptionPowerBI CreateCTeReceptionPowerBIBase(DataRow row, RequestReprocessPowerBI requestReprocess)
        {
            return new CTeReceptionPowerBI()
            {
                JobId = requestReprocess.JobId,
                DocumentKey = row["ACCESSKEY"].ToString(),
                Origin = OriginEnum.Others,
                ClientId = requestReprocess.PowerBIConfig.ClientId,
                ClientSecret = requestReprocess.PowerBIConfig.ClientSecret
            };
        }

        /// <summary>
        /// Selects only status rows with KIND 42 for the page's ids. Each row becomes a Documento
        /// whose ProcNFe is the decompressed DOCUMENTLEGACY.
        /// </summary>
        public virtual void ProcessDocumentsNFeReception(List<long> logDocIds, ReprocessNFeReceptionPowerBI reprocessNFeReception, RequestReprocessPowerBI requestReprocess, Dictionary<long, string> procNFeDictionary)
        {
            string logDocIdsStr = string.Join(",", logDocIds);
            var query = @"SELECT 
                                  LD.LOGDOCID,
                                  LD.ACCESSKEY,
                                  LD.EMISSIONDATE,
                                  S.DATESTATUS, 
                                  PD.DOCUMENTLEGACY
                                FROM 
                                    TBLOGDOCUMENT LD WITH (NOLOCK)
                                INNER JOIN 
                                    TBLOGDOCUMENTSTATUS S WITH (NOLOCK) ON LD.LOGDOCID = S.LOGDOCID
                                INNER JOIN 
                                    TBPROCESS P WITH (NOLOCK) ON S.PROCESSID = P.PROCESSID
                                INNER JOIN 
                                    TBPROCESSDATA PD WITH (NOLOCK) ON P.PROCESSDATAID = PD.PROCESSDATAID
                                WHERE 
                                    LD.LOGDOCID IN (" + logDocIdsStr + @") AND
                                    S.KIND = 42"; // NFE Protocolado

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                var nfeReceptionPowerBI = CreateNFeReceptionPowerBIBase(row, requestReprocess);

                nfeReceptionPowerBI.ProcNFe = Compression.DeCompress(row["DOCUMENTLEGACY"].ToString());
                nfeReceptionPowerBI.EmissionDate = Convert.ToDateTime(row["EMISSIONDATE"]);
                // EntryDate comes from the status row's DATESTATUS, and EmissionDate from the log
                // document.
                nfeReceptionPowerBI.EntryDate = Convert.ToDateTime(row["DATESTATUS"]);
                nfeReceptionPowerBI.DocumentType = DocumentTypeEnum.Documento;

                long logDocId = Convert.ToInt64(row["LOGDOCID"]);

                reprocessNFeReception.Documentos.Add(nfeReceptionPowerBI);
                // Dictionary.Add throws on a repeated key. Each LOGDOCID must therefore appear at
                // most once among the KIND 42 rows, and a second matching status row for the same
                // document would stop the page with an exception.
                procNFeDictionary.Add(logDocId, nfeReceptionPowerBI.ProcNFe);
            }
        }

        /// <summary>
        /// Same query and mapping as the NFe document step, filling ProcCTe and recording it in
        /// procCTeDictionary under its LOGDOCID.
        /// </summary>
        public virtual void ProcessDocumentsCTeReception(List<long> logDocIds, ReprocessCTeReceptionPowerBI reprocessCTeReception, RequestReprocessPowerBI requestReprocess, Dictionary<long, string> procCTeDictionary)
        {
            string logDocIdsStr = string.Join(",", logDocIds);
            var query = @"SELECT 
                                  LD.LOGDOCID,
                                  LD.ACCESSKEY,
                                  LD.EMISSIONDATE,
                                  S.DATESTATUS, 
                                  PD.DOCUMENTLEGACY
                                FROM 
                                    TBLOGDOCUMENT LD WITH (NOLOCK)
                                INNER JOIN 
                                    TBLOGDOCUMENTSTATUS S WITH (NOLOCK) ON LD.LOGDOCID = S.LOGDOCID
                                INNER JOIN 
                                    TBPROCESS P WITH (NOLOCK) ON S.PROCESSID = P.PROCESSID
                                INNER JOIN 
                                    TBPROCESSDATA PD WITH (NOLOCK) ON P.PROCESSDATAID = PD.PROCESSDATAID
                                WHERE 
                                    LD.LOGDOCID IN (" + logDocIdsStr + @") AND
                                    S.KIND = 42"; // CTE Protocolado

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                var cteReceptionPowerBI = CreateCTeReceptionPowerBIBase(row, requestReprocess);

                cteReceptionPowerBI.ProcCTe = Compression.DeCompress(row["DOCUMENTLEGACY"].ToString());
                cteReceptionPowerBI.EmissionDate = Convert.ToDateTime(row["EMISSIONDATE"]);
                cteReceptionPowerBI.EntryDate = Convert.ToDateTime(row["DATESTATUS"]);
                cteReceptionPowerBI.DocumentType = DocumentTypeEnum.Documento;

                long logDocId = Convert.ToInt64(row["LOGDOCID"]);

                reprocessCTeReception.Documentos.Add(cteReceptionPowerBI);
                // As with the NFe dictionary, a second KIND 42 row for one LOGDOCID makes Add
                // throw.
                procCTeDictionary.Add(logDocId, cteReceptionPowerBI.ProcCTe);
            }
        }

        /// <summary>
        /// Reads events of the page's documents through TBEVENT. It filters on TPEVENTO 0 to 5,
        /// CSTAT 135 or 136, and the process KIND list shown, and adds one Evento per row. The
        /// joined TBPROCESS supplies STARTDATE, used as EntryDate.
        /// </summary>
        public virtual void ProcessEventsNFeReception(List<long> logDocIds, ReprocessNFeReceptionPowerBI reprocessNFeReception, RequestReprocessPowerBI requestReprocess, Dictionary<long, string> procNFeDictionary)
        {
            string logDocIdsStr = string.Join(",", logDocIds);
            var query = @"SELECT 
                                LD.LOGDOCID,
                                LD.ACCESSKEY,
                                EVT.TPEVENTO,
                                EVT.EVENTDATE,
                                PD.DOCUMENTLEGACY,
                                PD.RETXML,
                                P.STARTDATE
                                FROM TBLOGDOCUMENT LD WITH (NOLOCK)
                                INNER JOIN TBEVENT EVT WITH (NOLOCK) ON EVT.LOGDOCID = LD.LOGDOCID
                                INNER JOIN TBPROCESSDATA PD WITH (NOLOCK) ON PD.PROCESSDATAID = EVT.PROCESSDATAID
                                INNER JOIN TBPROCESS P WITH (NOLOCK) ON P.PROCESSDATAID = PD.PROCESSDATAID							
                            WHERE 
                                LD.LOGDOCID IN (" + logDocIdsStr + @") AND
                                EVT.TPEVENTO IN (0,1,2,3,4,5) AND 
                                EVT.CSTAT IN (135, 136) AND
                                P.KIND IN (199,211,213,215,217)"; 

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                long logDocId = Convert.ToInt64(row["LOGDOCID"]);
                // procNFe here is the event row's own decompressed DOCUMENTLEGACY, not the
                // document's ProcNFe, which comes from the dictionary further down.
                string procNFe = Compression.DeCompress(row["DOCUMENTLEGACY"].ToString());
                string retEvento = Compression.DeCompress(row["RETXML"].ToString());

                var nfeReceptionPowerBI = CreateNFeReceptionPowerBIBase(row, requestReprocess);

                nfeReceptionPowerBI.DocumentType = DocumentTypeEnum.Evento;
                // By default ProcEventoNFe is the same decompressed DOCUMENTLEGACY. Manifestation
                // events replace it just below.
                nfeReceptionPowerBI.ProcEventoNFe = Compression.DeCompress(row["DOCUMENTLEGACY"].ToString());
                nfeReceptionPowerBI.EmissionDate = Convert.ToDateTime(row["EVENTDATE"]);
                nfeReceptionPowerBI.EventType = GetEventTypeNFe(Convert.ToInt16(row["TPEVENTO"]));
                nfeReceptionPowerBI.EntryDate = Convert.ToDateTime(row["STARTDATE"]);


                // For the four manifestation codes, ProcEventoNFe is rebuilt by
                // HelperPowerBI.MontarProcEventoNFe from the event's legacy XML and its
                // decompressed RETXML.
                if(IsManifestationEvent(nfeReceptionPowerBI.EventType))
                    nfeReceptionPowerBI.ProcEventoNFe = HelperPowerBI.MontarProcEventoNFe(procNFe,retEvento);
                
                // If the page's document step recorded this LOGDOCID, the event carries that
                // ProcNFe. Otherwise ProcNFe stays unset, and GetAllNFeReceptionPowerBI skips rows
                // whose PROCNFE is NULL.
                if (procNFeDictionary.TryGetValue(logDocId, out string existingProcNfe))
                {
                    nfeReceptionPowerBI.ProcNFe = existingProcNfe;
                }

                reprocessNFeReception.Eventos.Add(nfeReceptionPowerBI);
            }
        }

        /// <summary>
        /// CTe reception events with TPEVENTO 8, 23 or 58 and CSTAT 135 or 136, restricted to the
        /// process KIND list shown. Unlike the NFe version, ProcEventoCTe is never rebuilt; it
        /// stays the decompressed DOCUMENTLEGACY.
        /// </summary>
        public virtual void ProcessEventsCTeReception(List<long> logDocIds, ReprocessCTeReceptionPowerBI reprocessCTeReception, RequestReprocessPowerBI requestReprocess, Dictionary<long, string> procCTeDictionary)
        {
            string logDocIdsStr = string.Join(",", logDocIds);
            var query = @"SELECT 
                                LD.LOGDOCID,
                                LD.ACCESSKEY,
                                EVT.TPEVENTO,
                                EVT.EVENTDATE,
                                PD.DOCUMENTLEGACY,
                                PD.RETXML,
                                P.STARTDATE
                                FROM TBLOGDOCUMENT LD WITH (NOLOCK)
                                INNER JOIN TBEVENT EVT WITH (NOLOCK) ON EVT.LOGDOCID = LD.LOGDOCID
                                INNER JOIN TBPROCESSDATA PD WITH (NOLOCK) ON PD.PROCESSDATAID = EVT.PROCESSDATAID
                                INNER JOIN TBPROCESS P WITH (NOLOCK) ON P.PROCESSDATAID = PD.PROCESSDATAID							
                            WHERE 
                                LD.LOGDOCID IN (" + logDocIdsStr + @") AND
                                EVT.TPEVENTO IN (8, 23, 58) AND 
                                EVT.CSTAT IN (135, 136) AND
                                P.KIND IN (15, 192, 291)"; // CCe CTe (Anulação, Complementar , PrestDesacordo)

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                long logDocId = Convert.ToInt64(row["LOGDOCID"]);
                string procCTe = Compression.DeCompress(row["DOCUMENTLEGACY"].ToString());
                string retEvento = Compression.DeCompress(row["RETXML"].ToString());

                var cteReceptionPowerBI = CreateCTeReceptionPowerBIBase(row, requestReprocess);

                cteReceptionPowerBI.DocumentType = DocumentTypeEnum.Evento;
                cteReceptionPowerBI.ProcEventoCTe = Compression.DeCompress(row["DOCUMENTLEGACY"].ToString());
                cteReceptionPowerBI.EmissionDate = Convert.ToDateTime(row["EVENTDATE"]);
                // TPEVENTO 8, 23 and 58 all have codes in GetEventTypeCTe, so these rows get a
                // non-empty EventType.
                cteReceptionPowerBI.EventType = GetEventTypeCTe(Convert.ToInt16(row["TPEVENTO"]));
                cteReceptionPowerBI.EntryDate = Convert.ToDateTime(row["STARTDATE"]);

                // Attaches the document's ProcCTe recorded for this LOGDOCID in the same page.
                // Without an entry, ProcCTe stays unset.
                if (procCTeDictionary.TryGetValue(logDocId, out string existingProcCTe))
                {
                    cteReceptionPowerBI.ProcCTe = existingProcCTe;
                }

                reprocessCTeReception.Eventos.Add(cteReceptionPowerBI);
            }
        }

        /// <summary>
        /// Insere uma lista de NFeReceptionPowerBI no banco de dados em lotes de 100.
        /// </summary>
        public virtual void InsertNFeReceptionPowerBI(List<NFeReceptionPowerBI> nfeList)
        {
            // Same batching scheme as InsertNFeEmissionPowerBI: nothing happens for null or empty
            // input, batches hold 100 rows, and paramIndex restarts per batch. Each row binds 12
            // parameters, so a full batch binds 1,200.
            if (nfeList == null || nfeList.Count == 0)
                return;

            int batchSize = 100;
            int totalItems = nfeList.Count;

            for (int i = 0; i < totalItems; i += batchSize)
            {
                var paramIndex = 0;
                string sqlHeader = @"INSERT INTO TBNFERECEPTIONPOWERBI 
                        (JOBID, DOCUMENTKEY, PROCNFE, PROCEVENTONFE, EMISSIONDATE, ENTRYDATE, ORIGIN, EVENTTYPE, DOCUMENTTYPE, CLIENTID, CLIENTSECRET, REPROCESS) 
                        VALUES ";

                StringBuilder valuesBuilder = new StringBuilder();
                DataBaseParameters parameters = new DataBaseParameters(dbProvider);

                var batchItems = nfeList.Skip(i).Take(batchSize).ToList();

                foreach (var nfePowerBI in batchItems)
                {
                    valuesBuilder.AppendLine($"(@JOBID{paramIndex}, @DOCUMENTKEY{paramIndex}, @PROCNFE{paramIndex}, @PROCEVENTONFE{paramIndex}, @EMISSIONDATE{paramIndex}, @ENTRYDATE{paramIndex}, @ORIGIN{paramIndex}, @EVENTTYPE{paramIndex}, @DOCUMENTTYPE{paramIndex}, @CLIENTID{paramIndex}, @CLIENTSECRET{paramIndex}, @REPROCESS{paramIndex}),");

                    parameters.Add($"JOBID{paramIndex}", nfePowerBI.JobId);
                    parameters.Add($"DOCUMENTKEY{paramIndex}", nfePowerBI.DocumentKey);
                    parameters.Add($"PROCNFE{paramIndex}", nfePowerBI.ProcNFe);
                    parameters.Add($"PROCEVENTONFE{paramIndex}", nfePowerBI.ProcEventoNFe);
                    parameters.Add(dbProvider.CreateParameter($"EMISSIONDATE{paramIndex}", nfePowerBI.EmissionDate, ParameterDirection.Input, DbType.DateTime));
                    // Both date columns are created with an explicit DbType.DateTime. EmissionDate
                    // holds EVENTDATE for events and the document's EMISSIONDATE for documents.
                    parameters.Add(dbProvider.CreateParameter($"ENTRYDATE{paramIndex}", nfePowerBI.EntryDate, ParameterDirection.Input, DbType.DateTime));
                    // ORIGIN and DOCUMENTTYPE are written as GetHashCode results, the integers
                    // FillNFeReception casts back to the enums.
                    parameters.Add($"ORIGIN{paramIndex}", nfePowerBI.Origin.GetHashCode());
                    parameters.Add($"EVENTTYPE{paramIndex}", nfePowerBI.EventType);
                    parameters.Add($"DOCUMENTTYPE{paramIndex}", nfePowerBI.DocumentType.GetHashCode());
                    parameters.Add($"CLIENTID{paramIndex}", nfePowerBI.ClientId);
                    parameters.Add($"CLIENTSECRET{paramIndex}", nfePowerBI.ClientSecret);
                    // REPROCESS is 1 for every row inserted by this method.
                    parameters.Add($"REPROCESS{paramIndex}", 1);

                    paramIndex++;
                }

                // Strips the trailing comma and line break after the last tuple, as in the
                // emission inserts.
                string valuesText = valuesBuilder.ToString().TrimEnd(',', '\n', '\r');
                string sqlCommand = sqlHeader + valuesText;

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand, parameters);
            }
        }

        /// <summary>
        /// Insere uma lista de CTeReceptionPowerBI no banco de dados em lotes de 100.
        /// </summary>
        public virtual void InsertCTeReceptionPowerBI(List<CTeReceptionPowerBI> cteList)
        {
            // CTe reception counterpart of InsertNFeReceptionPowerBI, with the same 100-row
            // batches and 12 parameters per row.
            if (cteList == null || cteList.Count == 0)
                return;

            int batchSize = 100;
            int totalItems = cteList.Count;

            for (int i = 0; i < totalItems; i += batchSize)
            {
                var paramIndex = 0;
                string sqlHeader = @"INSERT INTO TBCTERECEPTIONPOWERBI 
                        (JOBID, DOCUMENTKEY, PROCCTE, PROCEVENTOCTE, EMISSIONDATE, ENTRYDATE, ORIGIN, EVENTTYPE, DOCUMENTTYPE, CLIENTID, CLIENTSECRET, REPROCESS) 
                        VALUES ";

                StringBuilder valuesBuilder = new StringBuilder();
                DataBaseParameters parameters = new DataBaseParameters(dbProvider);

                var batchItems = cteList.Skip(i).Take(batchSize).ToList();

                foreach (var ctePowerBI in batchItems)
                {
                    valuesBuilder.AppendLine($"(@JOBID{paramIndex}, @DOCUMENTKEY{paramIndex}, @PROCCTE{paramIndex}, @PROCEVENTOCTE{paramIndex}, @EMISSIONDATE{paramIndex}, @ENTRYDATE{paramIndex}, @ORIGIN{paramIndex}, @EVENTTYPE{paramIndex}, @DOCUMENTTYPE{paramIndex}, @CLIENTID{paramIndex}, @CLIENTSECRET{paramIndex}, @REPROCESS{paramIndex}),");

                    parameters.Add($"JOBID{paramIndex}", ctePowerBI.JobId);
                    parameters.Add($"DOCUMENTKEY{paramIndex}", ctePowerBI.DocumentKey);
                    parameters.Add($"PROCCTE{paramIndex}", ctePowerBI.ProcCTe);
                    parameters.Add($"PROCEVENTOCTE{paramIndex}", ctePowerBI.ProcEventoCTe);
                    parameters.Add(dbProvider.CreateParameter($"EMISSIONDATE{paramIndex}", ctePowerBI.EmissionDate, ParameterDirection.Input, DbType.DateTime));
                    parameters.Add(dbProvider.CreateParameter($"ENTRYDATE{paramIndex}", ctePowerBI.EntryDate, ParameterDirection.Input, DbType.DateTime));
                    parameters.Add($"ORIGIN{paramIndex}", ctePowerBI.Origin.GetHashCode());
                    parameters.Add($"EVENTTYPE{paramIndex}", ctePowerBI.EventType);
                    parameters.Add($"DOCUMENTTYPE{paramIndex}", ctePowerBI.DocumentType.GetHashCode());
                    parameters.Add($"CLIENTID{paramIndex}", ctePowerBI.ClientId);
                    parameters.Add($"CLIENTSECRET{paramIndex}", ctePowerBI.ClientSecret);
                    // REPROCESS is fixed at 1 for every CTe reception row inserted here.
                    parameters.Add($"REPROCESS{paramIndex}", 1);

                    paramIndex++;
                }

                // Trims the last tuple's separator so the statement ends on a closing parenthesis.
                string valuesText = valuesBuilder.ToString().TrimEnd(',', '\n', '\r');
                string sqlCommand = sqlHeader + valuesText;

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlCommand, parameters);
            }
        }
        #endregion


        #region >>> Consult Reprocess PowerBI <<<

        /// <summary>
        /// Returns true only for the four codes that GetEventTypeNFe yields for tpevento 2 to 5. An
        /// empty string or any CTe code returns false.
        /// </summary>
        protected bool IsManifestationEvent(string tpEvento)
        {
            HashSet<string> tpEventos = new HashSet<string>() { "210200", "210210", "210220", "210240", };
            return tpEventos.Contains(tpEvento);
        }

        /// <summary>
        /// Returns one page of reprocess requests with their job names, using the order from
        /// SortingCommand. Rows are filtered by job KIND, job ids and a DATACRIACAO range,
        /// inclusive at both ends. CountAllReprocessPowerBIByJobIdList applies the same filters
        /// without paging, to give the total.
        /// </summary>
        public virtual List<ReprocessPowerBI> GetReprocessPowerBIByJobIdList(List<long> jobIds , DataAnalysisFilter filter)
        {
            var list = new List<ReprocessPowerBI>();

            var sortingCommand = SortingCommand(filter.ListSorting);
            // A positive filter.JobId narrows the IN list to that one job and ignores jobIds.
            // Otherwise every id in jobIds is joined, for example [7, 8] becomes "7,8".
            var jobIdsStr = filter.JobId > 0 ? filter.JobId.ToString() : string.Join(",", jobIds);
            // Keeps ROWNUM from (page − 1) × size + 1 to page × size. For example, CURRENTPAGE 3
            // and PAGESIZE 20 give ROWNUM > 40 and < 61, so rows 41 through 60.
            var where = " WHERE ROWNUM > (({0}CURRENTPAGE - 1) * {0}PAGESIZE) AND ROWNUM < (({0}CURRENTPAGE - 1) * {0}PAGESIZE + {0}PAGESIZE + 1) ";
            var query = @"SELECT * FROM (
                                    SELECT 
                                        ROW_NUMBER() OVER (ORDER BY " + sortingCommand + @") AS ROWNUM, 
                                        REPROCESS.*, 
                                        JOB.JOBNAME 
                                    FROM TBREPROCESSPOWERBI REPROCESS
                                    INNER JOIN TBNDDJOB JOB ON REPROCESS.JOBID = JOB.ID 
                                    WHERE 
                                        JOB.KIND = {0}TIPODOJOB AND
                                        REPROCESS.JOBID IN (" + jobIdsStr + @") AND
                                        REPROCESS.DATACRIACAO BETWEEN {0}DATACRIACAOINICIAL AND {0}DATACRIACAOFINAL
                                ) AS TABLERESULTIN
                                " + where + @"
                                ORDER BY ROWNUM";

            // Replaces every {0}, in both the inner filters and the paging clause, with the
            // provider's parameter prefix.
            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DataBaseContext.Instance.Provider);
            // Page number and size are bound as Int32 values. The paging arithmetic in the WHERE
            // clause is therefore done by the database.
            parameters.Add(dbProvider.CreateParameter("CURRENTPAGE", filter.CurrentPage, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("PAGESIZE", filter.PageSize, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("TIPODOJOB", filter.TipoJob, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("DATACRIACAOINICIAL", filter.DataInicial, ParameterDirection.Input, DbType.DateTime));
            parameters.Add(dbProvider.CreateParameter("DATACRIACAOFINAL", filter.DataFinal, ParameterDirection.Input, DbType.DateTime));

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                // Each row is mapped by FillReprocessPowerBI, which needs the JOBNAME column this
                // query adds through REPROCESS.*, JOB.JOBNAME.
                list.Add(FillReprocessPowerBI(row));
            }

            return list;
        }

        /// <summary>
        /// Counts the rows GetReprocessPowerBIByJobIdList would page through, using the same JobId
        /// choice, job KIND and creation-date range, so both stay in step.
        /// </summary>
        public int CountAllReprocessPowerBIByJobIdList(List<long> jobIds, DataAnalysisFilter filter)
        {
            // Same rule as the paged query: a positive filter.JobId replaces the whole jobIds
            // list.
            var jobIdsStr = filter.JobId > 0 ? filter.JobId.ToString() : string.Join(",", jobIds);

            var query = @"
                   SELECT 
                        COUNT(REPROCESS.ID) 
                   FROM TBREPROCESSPOWERBI REPROCESS
                   INNER JOIN TBNDDJOB JOB ON REPROCESS.JOBID = JOB.ID 
                   WHERE 
                    JOB.KIND = {0}TIPODOJOB AND
                    REPROCESS.JOBID IN (" + jobIdsStr + @") AND
                    REPROCESS.DATACRIACAO BETWEEN {0}DATACRIACAOINICIAL AND {0}DATACRIACAOFINAL";

            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DataBaseContext.Instance.Provider);
            parameters.Add(dbProvider.CreateParameter("TIPODOJOB", filter.TipoJob, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("DATACRIACAOINICIAL", filter.DataInicial, ParameterDirection.Input, DbType.DateTime));
            parameters.Add(dbProvider.CreateParameter("DATACRIACAOFINAL", filter.DataFinal, ParameterDirection.Input, DbType.DateTime));

            // ExecuteScalar returns the single COUNT value, which is converted to int for the
            // caller.
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, parameters));
        }

        /// <summary>
        /// Retorna a string para ser usado dentro do ORDER BY para a requisição
        /// </summary>
        protected string SortingCommand(Dictionary<string, string> listSorting)
        {
            // Builds the ORDER BY text from the requested sort keys. Only four known keys are
            // accepted, and entries are taken in the dictionary's enumeration order. With null, an
            // empty dictionary, or no recognized key, the method falls back to creation date
            // descending.
            if (listSorting != null && listSorting.Count > 0)
            {
                var sortingCommand = new List<string>();

                foreach (KeyValuePair<string, string> entry in listSorting)
                {
                    var ownerName = "REPROCESS";

                    var orderBy = string.Empty;
                    // Keys are compared after ToLower, so "DataInicial" and "datainicial" both map
                    // to REPROCESS.DATAINICIAL. Any other key leaves orderBy empty and is skipped.
                    switch (entry.Key.ToLower())
                    {                        
                        case "datacriacao":
                            orderBy = $" {ownerName}.DATACRIACAO ";
                            break;
                        case "datainicial":
                            orderBy = $" {ownerName}.DATAINICIAL ";
                            break;
                        case "datafinal":
                            orderBy = $" {ownerName}.DATAFINAL ";
                            break;
                        case "situacao":
                            orderBy = $" {ownerName}.SITUACAO ";
                            break;
                    }
                    // Only a value equal to "desc" after trimming, in any case, sorts descending.
                    // Anything else, including null, sorts ascending. For example,
                    // {"Situacao":"DESC","dataFinal":"x"} yields " REPROCESS.SITUACAO DESC,
                    // REPROCESS.DATAFINAL ASC".
                    var direction = string.Equals(entry.Value?.Trim(), "desc", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
                    if (!string.IsNullOrEmpty(orderBy)) sortingCommand.Add(orderBy + direction);
                }

                if (sortingCommand.Count > 0)
                    return string.Join(",", sortingCommand);
            }

            // Default order when no usable sort entry was given: newest DATACRIACAO first.
            return " REPROCESS.DATACRIACAO DESC ";
        }
        #endregion
    }
}
