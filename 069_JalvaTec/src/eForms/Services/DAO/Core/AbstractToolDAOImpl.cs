/*
 * Maintenance-tool data access on top of AbstractDAOImpl, with every query run as SQL text through
 * DataBaseHelper on the inherited dbConnection and dbTransaction. Query methods find processed
 * documents that can be cancelled, jobs and connections lacking executors, permissions or links,
 * pending documents outside active lots, and a job's environment type. ReadData246 and
 * WriteData250 work as a copy pair: the first loads a whole table into an ExportTableVO, the
 * second inserts those rows here. While inserting, it rewrites foreign keys and ids embedded in
 * XML through old-to-new maps that earlier WriteData250 calls stored in other ExportTableVO.Ids.
 * Referenced tables must therefore be written before the tables that point at them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Oblato.Parser;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.ExportDatabaseConfig;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.DAO;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Services.DAO.Core
{
    /// <summary>
    /// Class that implements the methods used in Tool
    /// </summary>
    public class AbstractToolDAOImpl : AbstractDAOImpl, IToolDAO
    {
        #region Protected methods

        /// <summary>
        /// Detects the schema layout by probing for TBPROCESSDATA. If the count query runs,
        /// document payloads live in that table. Any exception, whatever its cause, is read as the
        /// layout where payloads sit on TBPROCESS.
        /// </summary>
        protected bool IsDatabaseNormalised()
        {
            try
            {
                DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, 
                                             "select count(*) from tbprocessdata");
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region IToolDAO Members

        /// <summary>
        /// Method that searches pending documents to cancel
        /// Search is based on processed CTes using filters passed by the user
        /// </summary>
        /// <param name="filter">Filter</param>
        /// <returns>Collection of processed documents</returns>
        public virtual System.Data.DataTable FindDocumentsToGenerateCancellation(DatabaseManagementFilterVO filter)
        {
            // Both send processor types are matched through one IN list. An enum's GetHashCode
            // gives its underlying integer, so this builds a comma-separated pair of the two
            // numeric enum values.
            string processorTypeIdList = ProcessorEnum.NFeSend.GetHashCode().ToString() + "," +  ProcessorEnum.CTeSend.GetHashCode().ToString();
            StringBuilder str = new StringBuilder();
            // Picks where the payload columns come from. The normalised layout joins TBPROCESSDATA
            // for DOCUMENT and RETXML; the other reads them from TBPROCESS, with AUTXML aliased as
            // RETXML. Callers see the same three column names either way.
            if (IsDatabaseNormalised())
            {
                str.Append(string.Format(@"SELECT P.DOCUMENTKEY, PD.DOCUMENT, PD.RETXML 
                                          FROM TBPROCESSDATA PD, TBPROCESS P
                                          WHERE P.PROCESSDATAID = PD.PROCESSDATAID AND
                                          P.STATUS = {0} AND 
                                          P.PROCESSORTYPEID IN ({1}) AND 
                                          P.JOBID = {2} ",
                                        NewProcessStatus.Processed.GetHashCode(),
                                        processorTypeIdList,
                                        filter.JobId));
            }
            else
            {
                str.Append(string.Format(@"SELECT P.DOCUMENTKEY, P.DOCUMENT, P.AUTXML RETXML
                                          FROM TBPROCESS P
                                          WHERE P.STATUS = {0} AND 
                                          P.PROCESSORTYPEID IN ({1}) AND 
                                          P.JOBID = {2} ",
                                        NewProcessStatus.Processed.GetHashCode(),
                                        processorTypeIdList,
                                        filter.JobId));
            }

          
            // Number filter. Each item is compared with characters 29 to 37 of the document key
            // (SUBSTRING counts from 1), and the items are OR-ed inside one parenthesis. The whole
            // group is then AND-ed with a series match on characters 26 to 28.
            if (!String.IsNullOrEmpty(filter.NrDocumentRange))
            {
                //O filtro de nrdocumento é mascarado em NNNNNNNNN com base no Nr serie do processo + o nr do documento (Nr Doc - 3 digitos a esquerda para Nr Serie.
                str.Append("AND (");
                var NrDocumentItems = RangeFilterItem.CreateItemsFromString(filter.NrDocumentRange);
                var j = 0;

                foreach (var item in NrDocumentItems)
                {
                    if (j > 0) str.Append(" OR ");

                    // A non-empty Value is a single number; otherwise the item is a
                    // MinValue..MaxValue range. Padding to nine digits makes text comparison
                    // follow numeric order: 123 becomes 000000123 and 99 becomes 000000099, so
                    // 000000099 <= 000000123 also holds as strings.
                    if (item.Value != String.Empty)
                    {
                        item.Value = item.Value.PadLeft(9, '0');
                        str.Append("SUBSTRING(P.DOCUMENTKEY FROM 29 FOR 9) = ").Append(uUtil.ConvertStringDataBase(item.Value));
                    }
                    else
                    {
                        item.MinValue = item.MinValue.PadLeft(9, '0');
                        item.MaxValue = item.MaxValue.PadLeft(9, '0');
                        str.Append("(SUBSTRING(P.DOCUMENTKEY FROM 29 FOR 9) >= ").Append(uUtil.ConvertStringDataBase(item.MinValue));
                        str.Append(" AND SUBSTRING(P.DOCUMENTKEY FROM 29 FOR 9) <= ").Append(uUtil.ConvertStringDataBase(item.MaxValue)).Append(")");
                    }

                    j++;
                }

                str.Append(") AND ");

                // The series is padded to its three-character key slot, so series 1 compares as
                // 001. The series condition is only added when a number range is given.
                var nrserie = filter.Serie.ToString().PadLeft(3, '0');
                str.Append("SUBSTRING(P.DOCUMENTKEY FROM 26 FOR 3) = ").Append(uUtil.ConvertStringDataBase(nrserie));
            }

            // An exact key narrows the result further and can be combined with the range filter.
            if (!String.IsNullOrEmpty(filter.DocumentKey))
                str.Append("AND P.DOCUMENTKEY = " + uUtil.ConvertStringDataBase(filter.DocumentKey));

            // Keeps only processes with an Authorized entry in TBLOGDOCUMENTSTATUS and no
            // Cancelled entry, so documents already cancelled are not offered again.
            str.Append(" AND P.PROCESSID NOT IN (SELECT DISTINCT PROCESSID FROM TBLOGDOCUMENTSTATUS WHERE KIND = " + LogDocumentStatusEnum.Cancelled.GetHashCode().ToString() + ")");
            str.Append(" AND P.PROCESSID IN (SELECT DISTINCT PROCESSID FROM TBLOGDOCUMENTSTATUS WHERE KIND = " + LogDocumentStatusEnum.Authorized.GetHashCode().ToString() + ")");

            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, str.ToString());
            // Only the first result table is returned; the command holds this single query.
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns the distinct document keys of NFe send processes for the job. It applies the
        /// same number, series and key filters as FindDocumentsToGenerateCancellation, but has no
        /// status or authorization conditions and always reads TBPROCESS, whatever the schema
        /// layout.
        /// </summary>
        public virtual List<string> FindDocumentsToGenerateCancInut(DatabaseManagementFilterVO filter)
        {
            StringBuilder str = new StringBuilder();

            str.Append(string.Format(@"SELECT DISTINCT P.DOCUMENTKEY
                                      FROM TBPROCESS P
                                      WHERE P.PROCESSORTYPEID = {0} AND 
                                      P.JOBID = {1} ",
                                    ProcessorEnum.NFeSend.GetHashCode(),
                                    filter.JobId));

            if (!String.IsNullOrEmpty(filter.NrDocumentRange))
            {
                //O filtro de nrdocumento é mascarado em NNNNNNNNN com base no Nr serie do processo + o nr do documento (Nr Doc - 3 digitos a esquerda para Nr Serie.
                str.Append("AND (");
                var NrDocumentItems = RangeFilterItem.CreateItemsFromString(filter.NrDocumentRange);
                var j = 0;

                foreach (var item in NrDocumentItems)
                {
                    if (j > 0) str.Append(" OR ");

                    if (item.Value != String.Empty)
                    {
                        item.Value = item.Value.PadLeft(9, '0');
                        str.Append("SUBSTRING(P.DOCUMENTKEY FROM 29 FOR 9) = ").Append(uUtil.ConvertStringDataBase(item.Value));
                    }
                    else
                    {
                        item.MinValue = item.MinValue.PadLeft(9, '0');
                        item.MaxValue = item.MaxValue.PadLeft(9, '0');
                        str.Append("(SUBSTRING(P.DOCUMENTKEY FROM 29 FOR 9) >= ").Append(uUtil.ConvertStringDataBase(item.MinValue));
                        str.Append(" AND SUBSTRING(P.DOCUMENTKEY FROM 29 FOR 9) <= ").Append(uUtil.ConvertStringDataBase(item.MaxValue)).Append(")");
                    }

                    j++;
                }

                str.Append(") AND ");

                var nrserie = filter.Serie.ToString().PadLeft(3, '0');
                str.Append("SUBSTRING(P.DOCUMENTKEY FROM 26 FOR 3) = ").Append(uUtil.ConvertStringDataBase(nrserie));
            }

            if (!String.IsNullOrEmpty(filter.DocumentKey))
                str.Append("AND P.DOCUMENTKEY = " + uUtil.ConvertStringDataBase(filter.DocumentKey));

            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, str.ToString());

            List<string> ret = new List<string>();
            // Each row's DOCUMENTKEY becomes a string, so an empty result gives an empty list, not
            // null.
            foreach (DataRow row in ds.Tables[0].Rows)
                ret.Add(row["DOCUMENTKEY"].ToString());

            return ret;
        }

        /// <summary>
        /// Method that retrieves the information regarding the files and documents from the informed map/file/stored procedure
        /// </summary>
        /// <returns>Generic data collection with the result set <see cref="System.Data.DataTable"/></returns>
        public System.Data.DataTable RetrieveRowsFromDBInput(DataBaseInputConnectionVO connection, int fileType, string jobKey)
        {
            // Reads DOCUMENTDATA and DOCUMENTUSER from the table named by the input connection,
            // keeping only rows whose KIND equals fileType.
            string sql = "SELECT DOCUMENTDATA, DOCUMENTUSER FROM " + connection.TableName + " WHERE KIND = " + fileType;

            // The JOB condition is added only when a job key is given; a null or empty key returns
            // rows for every job.
            if (!string.IsNullOrEmpty(jobKey))
                sql = sql + " AND JOB = " + uUtil.ConvertStringDataBase(jobKey);
            var dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, dbProvider);
                                        
            return dsResult.Tables[0];
        }

        /// <summary>
        /// Loads every row and column of the named table into exportTable.Ds, which is the input
        /// that WriteData250 consumes.
        /// </summary>
        public void ReadData246(ExportTableVO exportTable)
        {
            var sql = string.Format("SELECT * FROM {0}", exportTable.TableName);

            exportTable.Ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, dbProvider);
        }
        
        /// <summary>
        /// Inserts every row of table.Ds into the table of the same name on this connection,
        /// reusing one prepared command and filling each parameter from the source row after
        /// per-column rewrites. Foreign keys go through the Ids map of the referenced ExportTableVO
        /// in exportTables, so those tables must have been written earlier. After each insert, this
        /// table's own old-to-new id pairs are recorded for the tables written later.
        /// </summary>
        public void WriteData250(ExportTableVO table, IDictionary<string, ExportTableVO> exportTables)
        {
            // Points the shared DatabaseContext singleton at this DAO's provider, which changes
            // global state seen by every other user of DatabaseContext.Instance.
            DatabaseContext.Instance.Provider = dbProvider;
            var p = new XmlManipulation();
            
            var parameters = new DataBaseParameters(dbProvider);

            var columns = new List<string>();

            // Column names are upper-cased. When the key is auto-increment, the primary key column
            // is left out so the database assigns it; PrimaryKeyColumn must be upper-case for that
            // comparison to match. The list order fixes parameter positions: parameters[i] is the
            // value for columns[i].
            foreach (DataColumn col in table.Ds.Tables[0].Columns)
                if (!table.AutoIncrementPK || col.ColumnName.ToUpper() != table.PrimaryKeyColumn)
                    columns.Add(col.ColumnName.ToUpper());
                                    
            var sqlInsert = DataBaseHelper.CreateInsertSql(table.TableName, columns, parameters, dbProvider.DBParameterPrefix());
            // lastId and startingIdValue track the new ids. The first inserted row asks the
            // provider for the identity value, and each later row adds one to it.
            var lastId = -1L;
            var startingIdValue = true;

            var logger = LogFactory.Instance.GetLogger(LogFactory.ExportConfig);            

            using (IDbCommand cmd = DataBaseHelper.PreparaCommand(dbConnection, dbTransaction, sqlInsert))
            {
                foreach (DataRow row in table.Ds.Tables[0].Rows)
                {
                    for (var i = 0; i < columns.Count; i++)
                    {
                        var colName = columns[i];
                       
                        //TRATA FK POIS PRECISA SER NO VALOR DO ID TABELA 250. FUNCIONA POIS TESTOU
                        if (table.ForeignKeys.Keys.Contains(colName) && !row.IsNull(colName))
                        {
                            // The referenced table's Ids map translates the source value into the
                            // id it received in this database, and a value missing from the map is
                            // written as NULL. If old 7 maps to 512, the column gets 512; an
                            // unmapped 8 gets NULL. Null source values skip this branch and fall
                            // through to the later ones.
                            var id = Convert.ToInt64(row[colName]);

                            if (exportTables[table.ForeignKeys[colName].PrimaryKeyTable].Ids.ContainsKey(id))
                                parameters[i].Value = exportTables[table.ForeignKeys[colName].PrimaryKeyTable].Ids[id];
                            else
                                parameters[i].Value = DBNull.Value;
                        }
                        //TRATA COLUNAS COM ID QUE NAO SAO FK E DO XML. NAO ENCONTRADO, IRA ZERAR. FUNCIONA POIS TESTOU
                        else if (table.TableName == "TBNDDJOB" && colName == "CTEFORMULARYXML")                            
                        {
                            // Job form XML holds printer ids in printerid and printercontingencyid
                            // tags. Each old TBPRINTER id found is swapped for its new id by
                            // replacing the whole tag text: if 3 maps to 41,
                            // <printerid>3</printerid> becomes <printerid>41</printerid>. Ids not
                            // in the map stay as they are, and empty XML keeps the source value.
                            string x = Convert.ToString(row[colName]);
                      
                            if (!string.IsNullOrEmpty(x))
                            {
                                foreach (var id in exportTables["TBPRINTER"].Ids.Keys)
                                {                                    
                                    var idSearch = "<printerid>" + id.ToString() + "</printerid>";
                                    
                                    if (x.Contains(idSearch))
                                    {
                                        var idReplace = "<printerid>" + exportTables["TBPRINTER"].Ids[id].ToString() + "</printerid>";
                                        x = x.Replace(idSearch, idReplace); 
                                    }
                                    
                                    idSearch = "<printercontingencyid>" + id.ToString() + "</printercontingencyid>";

                                    if (x.Contains(idSearch))
                                    {
                                        var idReplace = "<printercontingencyid>" + exportTables["TBPRINTER"].Ids[id].ToString() + "</printercontingencyid>";
                                        x = x.Replace(idSearch, idReplace);
                                    }
                                }

                                parameters[i].Value = x;
                            }
                            else
                                parameters[i].Value = row[colName];
                        }
                        //TRATA COLUNAS COM ID QUE NAO SAO FK E DO XML. NAO ENCONTRADO, IRA MANTER. NAO FOI TESTADO POIS NAO TEM NO BASE.
                        else if (table.TableName == "TBPARAMETERS" && colName == "PARAMETERSXML")                        
                        {
                            // Parameter XML is rewritten in three steps. Email account ids are
                            // remapped through TBEMAILACCOUNT, the PortImpressionControl value is
                            // reset to 0 whatever it held, and 250 is appended inside the
                            // ServerName tag, so <ServerName>srv</ServerName> becomes
                            // <ServerName>srv250</ServerName>.
                            var parametersxml = Convert.ToString(row[colName]);

                            if (!string.IsNullOrEmpty(parametersxml))
                            {
                                // The text check skips the account map when the XML has no such
                                // tag; only in that branch does TBEMAILACCOUNT have to be present
                                // in exportTables.
                                if (parametersxml.Contains("emailAccountId"))
                                {
                                    foreach (var id in exportTables["TBEMAILACCOUNT"].Ids.Keys)
                                    {
                                        var idSearch = "<emailAccountId>" + id.ToString() + "</emailAccountId>";
                                        
                                        if (parametersxml.Contains(idSearch))
                                        {
                                            var idReplace = "<emailAccountId>" + exportTables["TBEMAILACCOUNT"].Ids[id].ToString() + "</emailAccountId>";
                                            parametersxml = parametersxml.Replace(idSearch, idReplace);                      
                                        }
                                    }
                                }

                                if (parametersxml.Contains("PortImpressionControl"))
                                {
                                    //Contéudo da TAG PortImpressionControl.
                                    var idOfTag = p.TagSeek(parametersxml, "PortImpressionControl");
                                    // The current tag content read by TagSeek lets the exact
                                    // original element be matched and replaced with the value 0.
                                    parametersxml = parametersxml.Replace("<PortImpressionControl>" + idOfTag + "</PortImpressionControl>", "<PortImpressionControl>0</PortImpressionControl>");
                                }

                                if (parametersxml.Contains("</ServerName>"))
                                {
                                    parametersxml = parametersxml.Replace("</ServerName>", "250</ServerName>");
                                }

                                parameters[i].Value = parametersxml;
                            }
                            else
                                parameters[i].Value = row[colName];
                        }
                        //TRATA COLUNAS COM ID QUE NAO SAO FK E NAO SAO XML. A PRINCIPIO OK     
                        else if (table.TableName == "TBINPUTCONNECTION" && colName == "INPUTFILEPATH"
                            || table.TableName == "TBFORMCONNECTION" && colName == "LOCALDIRECTORY"
                            || table.TableName == "TBFILECONNECTION" && colName == "OUTPUTFILEPATH"
                            || table.TableName == "TBCOLDINSTANCE" && colName == "WORKPATH"
                            || table.TableName == "TBNDDJOB" && colName == "FILEINTEGRATION")
                        {
                            // Path columns get a \250 subfolder appended, so C:\in becomes
                            // C:\in\250; a NULL stays NULL.
                            if (!row.IsNull(colName))
                                parameters[i].Value = Convert.ToString(row[colName]) + "\\250";
                            else
                                parameters[i].Value = row[colName];
                        }
                        else if (table.TableName == "TBINTEGRATION" && colName == "XMLDATA")
                        {
                            // Integration XML gets \250 before every closing filePath or filepath
                            // tag and _250 before every closing tableName, so
                            // <tableName>T</tableName> becomes <tableName>T_250</tableName>.
                            // Convert.ToString turns a NULL into an empty string, so a NULL source
                            // is written as empty text.
                            parameters[i].Value = Convert.ToString(row[colName]).Replace("</filePath>", "\\250</filePath>").Replace("</filepath>", "\\250</filepath>").Replace("</tableName>", "_250</tableName>");
                        }
                        else if (table.TableName == "TBINSTANCE" && colName == "REMOTINGPORT")
                        {
                            // The remoting port is always written as 0 for every instance row.
                            parameters[i].Value = 0;
                        }
                        else if (table.TableName == "TBINSTANCE" && colName == "SERVICENAME")
                        {
                            // Only the old service name inside the text is replaced, so any text
                            // around it is kept.
                            parameters[i].Value = row["SERVICENAME"].ToString().Replace("eFormsConnector", "JalvaTeceFormsConnectorService");
                        }
                        else if (table.TableName == "TBCOLDINSTANCE" && colName == "SERVICENAME")
                        {
                            parameters[i].Value = row["SERVICENAME"].ToString().Replace("eFormsColdProcessorService", "JalvaTeceFormsColdProcessorService");
                        }
                        else if ((table.TableName == "TBINSTANCE" || table.TableName == "TBCOLDINSTANCE") && colName == "REGISTERED")
                        {
                            // Instances whose source SERVICENAME is neither connector name are
                            // written as unregistered (0). The test reads the unrenamed source
                            // value, so the row must contain a SERVICENAME column.
                            if (row["SERVICENAME"].ToString() != "eFormsConnector" && row["SERVICENAME"].ToString() != "JalvaTeceFormsConnectorService")
                                parameters[i].Value = 0;
                            else
                                parameters[i].Value = row[colName];
                        }
                        else if (table.TableName == "TBCOLDCONNECTION" && colName == "WEBSERVICEADDRESS")
                        {
                            // The address is lower-cased before the replace, so the whole stored
                            // address ends up lower-case and the path segment is matched
                            // regardless of its original case. A NULL address becomes empty text.
                            parameters[i].Value = Convert.ToString(row[colName]).ToLower().Replace("/coldservice/", "/eformscoldservice/");
                        }
                        else
                        {
                            if (table.TableName == "TBINPUTCONNECTION" && colName == "INPUTFILEPATH"
                            || table.TableName == "TBFORMONNECTION" && colName == "LOCALDIRECTORY"
                            || table.TableName == "TBFILEONNECTION" && colName == "OUTPUTFILEPATH"
                            || table.TableName == "TBCOLDINSTANCE" && colName == "WORKPATH"
                            || table.TableName == "TBNDDJOB" && colName == "FILEINTEGRATION")
                            {
                                parameters[i].Value = Convert.ToString(row[colName]) + "\\250";
                            }
                            // Troca Nome de EMAIL para sufixo 250 para n reforçar processadores com origem SMTP do outro banco
                            else if (table.TableName == "TBEMAILACCOUNT" && colName == "EMAIL")
                            {
                                // A suffix is appended, so a@b becomes a@b_250. A NULL address
                                // becomes just _250, because Convert.ToString turns NULL into an
                                // empty string.
                                parameters[i].Value = Convert.ToString(row[colName]) + "_250";
                            }
                            // Default Email Protocol
                            else if (table.TableName == "TBEMAILSERVER" && colName == "PROTOCOL" && row.IsNull(colName))
                            {
                                // Only NULL values get this default; a stored PROTOCOL fails this
                                // test and the later ones, so it is copied unchanged.
                                parameters[i].Value = 2;
                            }
                            // Default Email Authentication
                            else if (table.TableName == "TBEMAILSERVER" && colName == "AUTHENTICATION" && row.IsNull(colName))
                            {
                                parameters[i].Value = 3;
                            }
                            // Acerta IDs de contas de email e de conexões no ENTRYXML dos jobs
                            else if (table.TableName == "TBNDDJOB" && colName == "ENTRYXML")
                            {
                                // Job entry XML has EmailAccount tags remapped through
                                // TBEMAILACCOUNT and NFeColdConnectionID tags through
                                // TBCONNECTION, using the same whole-tag replacement as the other
                                // XML columns. Both maps must be present in exportTables whenever
                                // this XML is non-empty.
                                var entryxml = Convert.ToString(row[colName]);

                                if (!string.IsNullOrEmpty(entryxml))
                                {
                                    foreach (var id in exportTables["TBEMAILACCOUNT"].Ids.Keys)
                                    {
                                        var idSearch = "<EmailAccount>" + id.ToString() + "</EmailAccount>";

                                        if (entryxml.Contains(idSearch))
                                        {
                                            var idReplace = "<EmailAccount>" + exportTables["TBEMAILACCOUNT"].Ids[id].ToString() + "</EmailAccount>";
                                            entryxml = entryxml.Replace(idSearch, idReplace);
                                        }
                                    }
                                  
                                    foreach (var id in exportTables["TBCONNECTION"].Ids.Keys)
                                    {
                                        var idSearch = "<NFeColdConnectionID>" + id.ToString() + "</NFeColdConnectionID>";

                                        if (entryxml.Contains(idSearch))
                                        {
                                            var idReplace = "<NFeColdConnectionID>" + exportTables["TBCONNECTION"].Ids[id].ToString() + "</NFeColdConnectionID>";
                                            entryxml = entryxml.Replace(idSearch, idReplace);
                                        }
                                    }

                                    parameters[i].Value = entryxml;
                                }
                                else
                                    parameters[i].Value = row[colName];
                            }
                            else
                                parameters[i].Value = row[colName];
                        }
                    }

                    // Logs each job row by its source ID at debug level, which requires the row to
                    // have an ID column.
                    if (table.TableName == "TBNDDJOB")
                        logger.Debug("Processando ID " + row["ID"].ToString());

                    // Runs the prepared insert with the parameter values just set. The same
                    // command serves every row.
                    DataBaseHelper.ExecutePrepared(cmd, parameters);

                    //ADD os Ids da tabela corrente em Processamento.
                    if (table.PrimaryKeyColumn != null && table.SelectNewId)
                    {
                        if (startingIdValue)
                        {
                            //OK = TESTADO. FUNCIONA.
                            startingIdValue = false;
                            lastId = dbProvider.GetIdentity(table.TableName, dbConnection, dbTransaction);
                        }
                        else
                        {
                            lastId++;
                        }
                            
                        // The map is keyed by the source primary key as Int64, so a repeated
                        // source key overwrites its earlier entry.
                        table.Ids[Convert.ToInt64(row[table.PrimaryKeyColumn])] = lastId;
                    }

                    //OK TESTADO. FUNCIONA.
                    if (table.TableName == "TBWAYCONNECTION")                        
                    {
                        // After a way connection row is inserted, a WayConnectionVO is filled from
                        // the source row through the connection DAO, and compiled ones get their
                        // master and child way tables created. The cast requires the provider's
                        // connection DAO to derive from AbstractConnectionDAOImpl.
                        var way = new WayConnectionVO();
                        var connectionDao = (IConnectionDAO)dbProvider.GetDAO(DAOConst.ConnectionDAO, dbConnection, dbTransaction);
                        ((AbstractConnectionDAOImpl)connectionDao).FillWayConnection(row, way);

                        if (way.Compiled)
                        {
                            var wayProcessDao = (IWayProcessDAO)dbProvider.GetDAO(DAOConst.WayProcessDAO, dbConnection, dbTransaction);
                            wayProcessDao.CreateMasterWayTable(way);
                            wayProcessDao.CreateChildWayTable(way);
                        }
                    }
                }
            }

            // Drops the loaded rows and the DataSet once they are written, leaving only the Ids
            // map. ReadData246 must run again before the same table can be written a second time.
            table.Ds.Tables[0].Rows.Clear();
            table.Ds = null;
        }

        public DataSet GetJobsWithoutExecutor()
        {
            // Placeholder {0} appears twice, so one kind list serves both conditions. Listed kinds
            // need an ENTRYEXECUTORID, every other kind needs a THREADID, and a job missing the
            // one its kind requires is returned.
            const string sql = @"SELECT ID, JOBNAME FROM TBNDDJOB WHERE
	                        (KIND IN ({0}) AND ENTRYEXECUTORID IS NULL) OR
	                        (KIND NOT IN ({0}) AND THREADID IS NULL)";

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text,
                                    string.Format(sql, string.Join(",", new[] {
                                                                    TorrelioJobType.Writer.GetHashCode(),
                                                                    TorrelioJobType.PrintManager.GetHashCode(),
                                                                    TorrelioJobType.Entry.GetHashCode(),
                                                                    TorrelioJobType.Integration.GetHashCode()
                                                                            })));
        }

        public DataSet GetJobsWithoutMonitorPermission()
        {
            // Returns jobs of the listed kinds that have no row in TBMONITORPERMISSION; jobs of
            // kinds outside the list are never returned.
            const string sql = @"SELECT ID, JOBNAME FROM TBNDDJOB 
                           WHERE KIND IN ({0}) AND 
                           ID NOT IN (SELECT DISTINCT NDDJOBID FROM TBMONITORPERMISSION)";

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text,
                                    string.Format(sql, string.Join(",", new[] {
                                                                    TorrelioJobType.NFe.GetHashCode(),
                                                                    TorrelioJobType.CTe.GetHashCode(),
                                                                    TorrelioJobType.Ccg.GetHashCode(),
                                                                    TorrelioJobType.Writer.GetHashCode(),
                                                                    TorrelioJobType.PrintManager.GetHashCode(),
                                                                    TorrelioJobType.Entry.GetHashCode()
                                                                            })));
        }

        public DataSet GetColdConnectionsWithoutColdWebPermission()
        {
            // Takes connections whose id also appears in TBCOLDCONNECTION but has no
            // TBCOLDPERMISSION row; TBCONNECTION supplies the name.
            const string sql = @"SELECT ID, NAME FROM TBCONNECTION
                           WHERE ID IN (SELECT ID FROM TBCOLDCONNECTION) AND
                                 ID NOT IN (SELECT DISTINCT COLDCONNECTIONID FROM TBCOLDPERMISSION)";

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        public DataSet GetFormsConnectionsWithoutJob()
        {
            // Takes forms connections whose id is not used as an OUTPUTID in TBNDDLINKCOMPONENT.
            // Under SQL null rules, a NULL OUTPUTID in the subquery makes NOT IN match no rows.
            const string sql = @"SELECT ID, NAME FROM TBCONNECTION
                           WHERE ID IN (SELECT ID FROM TBFORMCONNECTION) AND
                                 ID NOT IN (SELECT OUTPUTID FROM TBNDDLINKCOMPONENT)";

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        public DataSet GetColdConnectionsWithoutJob()
        {
            // Applies the same output-link test as GetFormsConnectionsWithoutJob, but to cold
            // connections.
            const string sql = @"SELECT ID, NAME FROM TBCONNECTION
                           WHERE ID IN (SELECT ID FROM TBCOLDCONNECTION) AND
                                 ID NOT IN (SELECT OUTPUTID FROM TBNDDLINKCOMPONENT)";

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Lists pending documents: log documents with DOCUMENTSTATUS 1 whose process KIND is 2 or
        /// 13, minus any process already listed in a lot whose LOTSTATUS is 0 or 1.
        /// </summary>
        public List<JalvaTec.eForms.VO.SearchPendingDocumentsResultVO> GetPendingDocuments()
        {
            //Obtém os processos pendentes de lotes ativos
            string commandText = @"SELECT PROCESSIDLIST FROM TBLOT WHERE LOTSTATUS in (0,1)";
            List<string> activeLotsProcess = new List<string>();
            IDataReader reader = DataBaseHelper.ExecuteReader(dbConnection, dbTransaction, CommandType.Text, commandText);

            while (reader.Read())
            {
                // PROCESSIDLIST is stored as text. Brackets and spaces are stripped and the rest
                // is split on commas, so "(12, 15)" gives "12" and "15". Later matching compares
                // strings, so a listed id written with leading zeros would not match.
                activeLotsProcess.AddRange(reader.GetString(0).Replace("(", "").Replace(")", "").Replace(" ", "").Split(','));
            }
            reader.Close();

            commandText = @"SELECT TP.PROCESSID, TL.LOGDOCID, TL.JOBID, TL.ACCESSKEY, TL.EMISSIONDATE FROM TBLOGDOCUMENT TL
                    INNER JOIN TBPROCESS TP ON TL.LOGDOCID = TP.LOGDOCID WHERE TL.DOCUMENTSTATUS = 1 AND TP.KIND IN (2, 13) ORDER BY TP.PROCESSID ASC";
            reader = DataBaseHelper.ExecuteReader(dbConnection, dbTransaction, CommandType.Text, commandText);
            var docularPendentes = new List<JalvaTec.eForms.VO.SearchPendingDocumentsResultVO>();

            while (reader.Read())
            {
                // Rows arrive ordered by process id, and any process found in an active lot is
                // skipped.
                long processid = reader.GetInt64(0);

                if (!activeLotsProcess.Contains(processid.ToString()))
                {
                    JalvaTec.eForms.VO.SearchPendingDocumentsResultVO documentoEmPendente = new JalvaTec.eForms.VO.SearchPendingDocumentsResultVO();
                    documentoEmPendente.ProcessId = processid;
                    documentoEmPendente.LogDocId = reader.GetInt64(1);
                    documentoEmPendente.JobId = reader.GetInt64(2);
                    string chave = reader.GetValue(3).ToString();
                    // The two characters at offsets 20 and 21 of the access key decide the prefix:
                    // "55" gives NFe and anything else gives CTe, so a key with 55 there becomes
                    // "NFe" followed by the key. Keys shorter than 22 characters make Substring
                    // throw.
                    documentoEmPendente.DocumentKey = chave.Substring(20,2).Equals("55") ? "NFe" + chave : "CTe" + chave;
                    documentoEmPendente.EmissionDate = reader.GetDateTime(4);
                    docularPendentes.Add(documentoEmPendente);
                }
            }
            reader.Close();
            return docularPendentes;
        }
      
        /// <summary>
        /// Returns the environment type of the job's output connection as "1" or "2". It follows
        /// TBNDDJOB to its link component and takes that component's OUTPUTID. It then reads
        /// AMBIENTTYPE from the CTe connection table for CTe jobs and from the NFe table for every
        /// other kind.
        /// </summary>
        public string GetTpAmb(SimpleJobVO job)
        {
            try
            {
                var sql = string.Format("select outputid from tbnddlinkcomponent where id = (select nddlinkcomponentid from tbnddjob where id = {0})", job.Id);
                var idConn = Convert.ToInt64(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql));

                if (job.Kind == TorrelioJobType.CTe)
                    sql = "select AMBIENTTYPE from tbcteconnection where id = " + idConn;
                else
                    sql = "select AMBIENTTYPE from tbnfeconnection where id = " + idConn;

                var result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql).ToString();

                // Any other value, and any exception along the way, ends in the default "1"; an
                // AMBIENTTYPE of 3, for instance, returns "1".
                if (result == "1" || result == "2")
                    return result;
            }
            catch
            { }

            return "1";
        }
        #endregion
    }
}
