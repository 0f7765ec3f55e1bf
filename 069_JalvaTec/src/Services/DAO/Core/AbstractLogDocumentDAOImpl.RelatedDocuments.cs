/*
 * Part of the log-document data-access class: looks up log documents by access key, job or id, and
 * maintains the TBRELATEDDOCUMENT tree that groups related documents. In that tree each row has
 * its own ID, a LOGDOCID and an optional PARENTID; a root row has PARENTID null and its children
 * point at the root's ID, and the methods here read and write that shape. Every query runs on the
 * inherited dbConnection and dbTransaction, so all of them join whatever transaction the caller
 * has open. Each SQL text uses {0} as a placeholder that String.Format replaces with the
 * provider's parameter prefix before the query runs.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractLogDocumentDAOImpl : AbstractDAOImpl, ILogDocumentDAO
    {
        /// <summary>
        /// Splits the key into its fields, runs one query and appends one LogDocumentProcessVO per
        /// matching row to the caller's list; the list is never cleared, so repeated calls
        /// accumulate results. Unlike FindDocumentByKey, this joins TBENTRYEXECUTOR through the
        /// job's ENTRYEXECUTORID, and because the join is J.ENTRYEXECUTORID = T.id, the ThreadId
        /// and InstanceId it fills carry the same number.
        /// </summary>
        public void FindEntryDocumentByKey(string documentKey, List<LogDocumentProcessVO> documents)
        {
            string cnpjEmit, model, serie, documentNumber, emissionType;
            HelperXml.GetDocumentNumberFields(documentKey, out cnpjEmit, out model, out serie, out documentNumber, out emissionType);
            // A null result or a missing part becomes DBNull in the parameters below; with SQL "="
            // a NULL comparison matches nothing, so such a key finds no rows.
            CNPJCPFAlfanumerico paramsCNPJAlfa = HelperXml.GetParamsCNPJAlfa(cnpjEmit);
            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            string query = @"SELECT LD.LOGDOCID, LD.JOBID, LD.DOCUMENTNUMBER, LD.ACCESSKEY, J.ENTRYEXECUTORID, T.ID INSTANCEID
						   FROM TBLOGDOCUMENT LD
                           INNER JOIN TBNDDJOB J ON LD.JOBID = J.ID
                           INNER JOIN TBENTRYEXECUTOR T ON J.ENTRYEXECUTORID = T.id
						        WHERE LD.EMISSIONTYPE = {0}EMISSIONTYPE 
                                    AND LD.MODEL = {0}MODEL 
                                    AND LD.SERIE = {0}SERIE
                                    AND LD.DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                    AND LD.CNPJEMITBASE = {0}CNPJEMITBASE
                                    AND LD.CNPJEMITORDEM = {0}CNPJEMITORDEM
                                    AND LD.CNPJEMITDV = {0}CNPJEMITDV";
            // Convert.ToInt16/ToInt32 throw on non-numeric text or values out of range, so a
            // malformed key fails here before any query is sent.
            dbParameters.Add("EMISSIONTYPE", Convert.ToInt16(emissionType));
            dbParameters.Add("MODEL", Convert.ToInt16(model));
            dbParameters.Add("SERIE", Convert.ToInt16(serie));
            dbParameters.Add("DOCUMENTNUMBER", Convert.ToInt32(documentNumber));
            dbParameters.Add("CNPJEMITBASE", paramsCNPJAlfa == null || !paramsCNPJAlfa.CnpjBase.HasValue ? (object)DBNull.Value : paramsCNPJAlfa.CnpjBase.Value);
            dbParameters.Add("CNPJEMITORDEM", paramsCNPJAlfa == null || !paramsCNPJAlfa.CnpjOrdem.HasValue ? (object)DBNull.Value : paramsCNPJAlfa.CnpjOrdem.Value);
            dbParameters.Add("CNPJEMITDV", paramsCNPJAlfa == null || !paramsCNPJAlfa.CnpjDv.HasValue ? (object)DBNull.Value : Convert.ToInt32(paramsCNPJAlfa.CnpjDv.Value));

            // Formatting substitutes the provider prefix into every {0} so the names match the
            // parameters added above.
            DataSet set = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, String.Format(query, dbProvider.DBParameterPrefix()), dbParameters);

            foreach (DataRow row in set.Tables[0].Rows)
            {
                LogDocumentProcessVO vo = new LogDocumentProcessVO();

                vo.LogDocId = GetLong(row["LOGDOCID"]);
                vo.JobId = GetInt(row["JOBID"]);
                // The executor columns can be DBNull, and in that case ThreadId and InstanceId
                // keep the VO's defaults.
                if(!(row["ENTRYEXECUTORID"] is DBNull))
                    vo.ThreadId = GetInt(row["ENTRYEXECUTORID"]);
                if(!(row["INSTANCEID"] is DBNull))
                    vo.InstanceId = GetLong(row["INSTANCEID"]);
                vo.DocumentNumber = Convert.ToString(row["DOCUMENTNUMBER"]);
                // The key is rebuilt from the row's columns (the query selects ACCESSKEY) instead
                // of echoing the input key.
                vo.DocumentKey = HelperXml.GetCompleteDocumentKey(row);

                documents.Add(vo);
            }
        }
        /// <summary>
        /// Same lookup and mapping as FindEntryDocumentByKey, but for jobs run by a thread: it
        /// joins TBTHREADJOB through J.threadid and takes ThreadId and InstanceId from THREADID and
        /// the thread's INSTANCEID, which are distinct values here. Results are appended to the
        /// caller's list.
        /// </summary>
        public void FindDocumentByKey(string documentKey, List<LogDocumentProcessVO> documents)
        {
            string cnpjEmit, model, serie, documentNumber, emissionType;
            HelperXml.GetDocumentNumberFields(documentKey, out cnpjEmit, out model, out serie, out documentNumber, out emissionType);
            CNPJCPFAlfanumerico paramsCNPJAlfa = HelperXml.GetParamsCNPJAlfa(cnpjEmit);
            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            string query = @"SELECT LD.LOGDOCID, LD.JOBID, LD.DOCUMENTNUMBER, LD.ACCESSKEY, J.THREADID, T.INSTANCEID
						   FROM TBLOGDOCUMENT LD
                           INNER JOIN TBNDDJOB J ON LD.JOBID = J.ID
                           INNER JOIN TBTHREADJOB T ON J.threadid = T.id
						        WHERE LD.EMISSIONTYPE = {0}EMISSIONTYPE 
                                    AND LD.MODEL = {0}MODEL 
                                    AND LD.SERIE = {0}SERIE
                                    AND LD.DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                    AND LD.CNPJEMITBASE = {0}CNPJEMITBASE
                                    AND LD.CNPJEMITORDEM = {0}CNPJEMITORDEM
                                    AND LD.CNPJEMITDV = {0}CNPJEMITDV";
            dbParameters.Add("EMISSIONTYPE", Convert.ToInt16(emissionType));
            dbParameters.Add("MODEL", Convert.ToInt16(model));
            dbParameters.Add("SERIE", Convert.ToInt16(serie));
            // The document number is bound as Int64 here, and the check digit below as Int16.
            dbParameters.Add("DOCUMENTNUMBER", Convert.ToInt64(documentNumber));
            dbParameters.Add("CNPJEMITBASE", paramsCNPJAlfa == null || !paramsCNPJAlfa.CnpjBase.HasValue ? (object)DBNull.Value : paramsCNPJAlfa.CnpjBase.Value);
            dbParameters.Add("CNPJEMITORDEM", paramsCNPJAlfa == null || !paramsCNPJAlfa.CnpjOrdem.HasValue ? (object)DBNull.Value : paramsCNPJAlfa.CnpjOrdem.Value);
            dbParameters.Add("CNPJEMITDV", paramsCNPJAlfa == null || !paramsCNPJAlfa.CnpjDv.HasValue ? (object)DBNull.Value : Convert.ToInt16(paramsCNPJAlfa.CnpjDv.Value));

            DataSet set = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, String.Format(query, dbProvider.DBParameterPrefix()), dbParameters);

            foreach (DataRow row in set.Tables[0].Rows)
            {
                LogDocumentProcessVO vo = new LogDocumentProcessVO();

                vo.LogDocId = GetLong(row["LOGDOCID"]);
                vo.JobId = GetInt(row["JOBID"]);
                // A null THREADID or INSTANCEID leaves the matching VO property at its default.
                if(!(row["THREADID"] is DBNull))
                    vo.ThreadId = GetInt(row["THREADID"]);
				if(!(row["INSTANCEID"] is DBNull))
					vo.InstanceId = GetLong(row["INSTANCEID"]);
                vo.DocumentNumber = Convert.ToString(row["DOCUMENTNUMBER"]);
                vo.DocumentKey = HelperXml.GetCompleteDocumentKey(row);

                documents.Add(vo);
            }
        }
        /// <summary>
        /// Returns the rebuilt access key of every log document whose ALLOWDELETE flag equals the
        /// argument; an empty list when none match.
        /// </summary>
        public List<String> FindDocumentKeysByAllowDelete(bool allowDelete)
        {
            // Only the literals 1 or 0 are concatenated, chosen from the bool, so the text of the
            // query is fixed.
            string query = "SELECT ACCESSKEY FROM TBLOGDOCUMENT WHERE ALLOWDELETE = " + (allowDelete ? "1" : "0");

            DataSet set = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);

            List<String> keys = new List<string>();

            foreach (DataRow row in set.Tables[0].Rows)
            {
                String key = HelperXml.GetCompleteDocumentKey(row);
                keys.Add(key);
            }

            return keys;
        }
        /// <summary>
        /// Finds the access key of the first document with this job, number and series; returns
        /// null when nothing matches.
        /// </summary>
        public String FindDocumentKeyForPrint(long jobId, long documentNumber, int documentSerie)
        {
            string queryFinder = "SELECT ACCESSKEY FROM TBLOGDOCUMENT WHERE JOBID = {0}JOBID AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER AND SERIE = {0}DOCUMENTSERIE";

            queryFinder = String.Format(queryFinder, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParameterConfigurationDB = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParameterConfigurationDB.Add("JOBID", jobId);
            dbParameterConfigurationDB.Add("DOCUMENTNUMBER", documentNumber);
            dbParameterConfigurationDB.Add("DOCUMENTSERIE", documentSerie);


            // The placeholders were already replaced above, so this second Format leaves the
            // string unchanged.
            queryFinder = String.Format(queryFinder, dbProvider.DBParameterPrefix());
            DataSet set = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, queryFinder, dbParameterConfigurationDB);

            // Without an ORDER BY, if several rows match, the one returned is whichever the
            // database yields first.
            if (set.Tables[0].Rows.Count > 0)
            {
                DataRow row = set.Tables[0].Rows[0];
                String key = HelperXml.GetCompleteDocumentKey(row);
                return key;
            }

            return null;
        }
        /// <summary>
        /// Retorna a porta Remoting definida para o (Thread) que processou o LogDocId informado
        /// </summary>
        /// <param name="logDocId"></param>
        /// <returns></returns>
        public int FindRemotingPortByLogDocId(long logDocId)
        {
            // Walks log document to job to thread to instance and reads that instance's
            // REMOTINGPORT.
            string query = @"SELECT REMOTINGPORT
						   FROM tbinstance i
                           INNER JOIN tbthreadjob t ON t.instanceid = i.id 
                           INNER JOIN tbnddjob j ON j.threadid = t.id 
                           INNER JOIN tblogdocument l ON l.jobid = j.id
						   WHERE l.logdocid = {0}LOGDOCID";
            query = String.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParameters.Add("LOGDOCID", logDocId);

            DataSet set = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, dbParameters);

            //Retorno default da porta da Instancia Base
            int port = -1;
            // -1 is returned both when the chain has no row and when the port column is null.
            if (set.Tables[0].Rows.Count > 0 && !set.Tables[0].Rows[0].IsNull("REMOTINGPORT"))
                port = Convert.ToInt32(set.Tables[0].Rows[0]["REMOTINGPORT"]);

            return port;
        }
        /// <summary>
        /// Returns the TBRELATEDDOCUMENT row ID for the log document, or 0 when it has no row in
        /// the tree; PARENTID is selected but not used.
        /// </summary>
        public Int64 GetRelatedDocumentId(Int64 logDocId)
        {
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("LOGDOCUMENTID", logDocId, ParameterDirection.Input, DbType.Int64));
            string query = "SELECT ID, PARENTID FROM TBRELATEDDOCUMENT WHERE LOGDOCID = {0}LOGDOCUMENTID";
            query = String.Format(query, dbProvider.DBParameterPrefix());
            DataSet returnSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            // Only the first row is read if a log document appears more than once.
            if (returnSet.Tables[0].Rows.Count == 0)
                return 0;
            else
            {
                DataRow row = returnSet.Tables[0].Rows[0];
                long returnId = GetLong(row["ID"]);
                return returnId;
            }
        }
        /// <summary>
        /// Returns the root ID of the document's group: PARENTID for a child, its own ID for a
        /// root, 0 when not in the tree. Example: root row ID 10 with PARENTID null gives 10; child
        /// row ID 12 with PARENTID 10 also gives 10.
        /// </summary>
        public Int64 GetParentId(Int64 logDocId)
        {
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("LOGDOCUMENTID", logDocId, ParameterDirection.Input, DbType.Int64));
            string query = "SELECT ID, PARENTID FROM TBRELATEDDOCUMENT WHERE LOGDOCID = {0}LOGDOCUMENTID";
            query = String.Format(query, dbProvider.DBParameterPrefix());
            DataSet returnSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            if (returnSet.Tables[0].Rows.Count == 0)
                return 0;
            else
            {
                DataRow row = returnSet.Tables[0].Rows[0];
                Int64 returnId = 0;

                returnId = GetLong(!row.IsNull("PARENTID") ? row["PARENTID"] : row["ID"]);
                return returnId;
            }
        }

        /// <summary>
        /// Finds the instance of the thread that ran an EntryNFe job holding the document
        /// identified by the key, or 0 when nothing matches or the instance column is null.
        /// </summary>
        public virtual Int64 GetInstanceId(string documentKey)
        {
            Int64 returnID = 0;
            string cnpjEmit, model, serie, documentNumber, emissionType;
            bool retorno;

            // The bool result is stored but not checked, so a key that fails to split still
            // reaches the query with whatever the out values hold.
            retorno = HelperXml.GetDocumentNumberFields(documentKey, out cnpjEmit, out model, out serie, out documentNumber, out emissionType);

            CNPJCPFAlfanumerico paramsCNPJAlfa = HelperXml.GetParamsCNPJAlfa(cnpjEmit);

            // Values go in as strings or nullables and the DbType on each parameter sets the
            // database type; a null CNPJ part makes that comparison match nothing. JOBKIND takes
            // the enum's GetHashCode, which for an enum is its underlying integer value.
            DataBaseParameters parameters = new DataBaseParameters()
            {
                dbProvider.CreateParameter("EMISSIONTYPE", emissionType, ParameterDirection.Input, DbType.Int16),
                dbProvider.CreateParameter("MODEL", model, ParameterDirection.Input, DbType.Int16),
                dbProvider.CreateParameter("SERIE", serie, ParameterDirection.Input, DbType.Int16),
                dbProvider.CreateParameter("DOCUMENTNUMBER", documentNumber, ParameterDirection.Input, DbType.Int64),
                dbProvider.CreateParameter("CNPJEMITBASE", paramsCNPJAlfa?.CnpjBase, ParameterDirection.Input, DbType.Int64),
                dbProvider.CreateParameter("CNPJEMITORDEM", paramsCNPJAlfa?.CnpjOrdem, ParameterDirection.Input, DbType.Int32),
                dbProvider.CreateParameter("CNPJEMITDV", paramsCNPJAlfa?.CnpjDv, ParameterDirection.Input, DbType.Int16),
                dbProvider.CreateParameter("JOBKIND", TorrelioJobType.EntryNFe.GetHashCode(), ParameterDirection.Input, DbType.Int16)
            };

            // TOP 1 with no ORDER BY picks one qualifying job's thread when the document appears
            // in several jobs.
            string query = @"SELECT INSTANCEID AS INSTANCE FROM TBTHREADJOB WHERE ID = 
                                (SELECT TOP 1 THREADID FROM TBNDDJOB WHERE KIND IN ( {0}JOBKIND ) AND ID IN
                                    (SELECT JOBID FROM TBLOGDOCUMENT WHERE EMISSIONTYPE = {0}EMISSIONTYPE
                                                                       AND MODEL = {0}MODEL
                                                                       AND SERIE = {0}SERIE
                                                                       AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                                                                       AND CNPJEMITBASE = {0}CNPJEMITBASE
                                                                       AND CNPJEMITORDEM = {0}CNPJEMITORDEM
                                                                       AND CNPJEMITDV = {0}CNPJEMITDV))";

            query = String.Format(query, dbProvider.DBParameterPrefix());
            DataSet returnSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            if (returnSet.Tables[0].Rows.Count == 0)
                return 0;
            else
            {
                DataRow row = returnSet.Tables[0].Rows[0];
                // A null INSTANCE column is mapped to 0, matching the no-row result.
                returnID = GetLong(!row.IsNull("INSTANCE") ? row["INSTANCE"] : 0);
                return returnID;
            }
        }
        /// <summary>
        /// Returns the LOGDOCID of the root row for a child document, or -1 when the document has
        /// no row or is itself a root, because then the inner PARENTID is null and matches no ID.
        /// </summary>
        public Int64 GetParentLogDocId(Int64 logDocId)
        {
            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("LOGDOCUMENTID", logDocId, ParameterDirection.Input, DbType.Int64));
            string query = "SELECT LOGDOCID FROM TBRELATEDDOCUMENT WHERE ID = (SELECT PARENTID FROM TBRELATEDDOCUMENT WHERE LOGDOCID = {0}LOGDOCUMENTID)";
            query = String.Format(query, dbProvider.DBParameterPrefix());
            DataSet returnSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            // Convert.ToInt64 on a null LOGDOCID would throw; the -1 path covers only the no-row
            // case.
            if (returnSet.Tables[0].Rows.Count == 0)
                return -1;
            else
                return Convert.ToInt64(returnSet.Tables[0].Rows[0]["LOGDOCID"]);
        }
        /// <summary>
        /// Picks the related document to use when a substitution is integrated: for a root, its
        /// first child; for a child, one of its siblings. Returns -1 when the document is not in
        /// the tree or there is no such relative.
        /// </summary>
        public Int64 GetRelatedLogDocIdForSubstitutionIntegration(Int64 logDocId, string tpEmis)
        {
            string query = "SELECT ID, PARENTID FROM TBRELATEDDOCUMENT WHERE LOGDOCID = {0}LOGDOCUMENTID";
            query = String.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("LOGDOCUMENTID", logDocId);
            DataSet returnSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            // The first query fixes which branch runs: no row ends here, null PARENTID means the
            // document is the root.
            if (returnSet.Tables[0].Rows.Count == 0)
                return -1;
            else if (returnSet.Tables[0].Rows[0].IsNull("PARENTID")) //É Pai
            {
                // Children are ordered by ID, so the earliest-inserted child of this root is
                // returned.
                query = "SELECT LOGDOCID FROM TBRELATEDDOCUMENT WHERE PARENTID = {0}PARENTID ORDER BY ID";
                query = String.Format(query, dbProvider.DBParameterPrefix());
                parameters.Clear();
                parameters.Add("PARENTID", Convert.ToInt64(returnSet.Tables[0].Rows[0]["ID"]));
                returnSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

                if (returnSet.Tables[0].Rows.Count == 0)
                    return -1;
                else
                    return Convert.ToInt64(returnSet.Tables[0].Rows[0]["LOGDOCID"]);
            }
            else //É Filho
            {
                // Siblings are the other children of the same root; the root row itself has null
                // PARENTID and is never among them.
                query = "SELECT LOGDOCID FROM TBRELATEDDOCUMENT WHERE PARENTID = {0}PARENTID AND LOGDOCID <> {0}LOGDOCID ORDER BY ID";
                query = String.Format(query, dbProvider.DBParameterPrefix());

                parameters.Clear();
                parameters.Add("PARENTID", Convert.ToInt64(returnSet.Tables[0].Rows[0]["PARENTID"]));
                parameters.Add("LOGDOCID", logDocId);

                returnSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

                if (returnSet.Tables[0].Rows.Count == 0)
                    return -1;
                else
                {
                    // Verifica se o documento recusado é o cancelamento.
                    int result = returnSet.Tables[0].Rows.Count - 1;
                    // Example: root 10 with children for log docs 100, 101, 102 inserted in that
                    // order; called with 101, siblings are 100 and 102, the default index 1 gives
                    // 102, and tpEmis "4" gives 100. With one sibling index 0 is used and tpEmis
                    // is never read.
                    if (returnSet.Tables[0].Rows.Count > 1)
                    {
                        if (tpEmis.Equals("4")) // EPEC
                        {
                            result = 0;
                        }
                    }
                    // tpEmis is only dereferenced when there are two or more siblings, so a null
                    // value throws only in that case.
                    return Convert.ToInt64(returnSet.Tables[0].Rows[result]["LOGDOCID"]);
                }
            }
        }
        /// <summary>
        /// Returns ACCESSKEY, LOGDOCID and JOBID for the whole group: the row whose ID equals the
        /// argument plus every row pointing to it as PARENTID. Returns null, not an empty set, when
        /// the group has no documents, so callers must check for null.
        /// </summary>
        public virtual DataSet FindDocumentKeysByParentRelatedId(Int64 parentRelatedId)
        {
            string query = @"SELECT ACCESSKEY, LOGDOCID, JOBID FROM TBLOGDOCUMENT WHERE LOGDOCID IN (
								SELECT LOGDOCID FROM TBRELATEDDOCUMENT WHERE PARENTID = {0}DOCID OR ID = {0}DOCID)";

            DataBaseParameters dbParameters = new DataBaseParameters();
            dbParameters.Add(dbProvider.CreateParameter("DOCID", parentRelatedId, ParameterDirection.Input, DbType.Int64));
            query = String.Format(query, dbProvider.DBParameterPrefix());

            DataSet returnSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, dbParameters);

            if (returnSet.Tables[0].Rows.Count == 0)
                return null;
            else
                return returnSet;
        }
        /// <summary>
        /// Builds the status view of every document in the group rooted at documentId; logdocId is
        /// not read. Returns null instead of an empty list when nothing matches.
        /// </summary>
        public List<LogDocumentSelectedVO> FindRelatedDocuments(Int64 documentId, Int64 logdocId)
        {
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            // The same value is bound under two names, one for each placeholder in the query.
            parameters.Add("DOCID1", documentId);
            parameters.Add("DOCID2", documentId);

            // The comma join with TBLOGDOCUMENTSTATUS yields one row per status entry, so a
            // document with several status rows produces several VOs.
            string query = @"SELECT STA.LOGDOCID, STA.KIND, DOC.LASTINTERACTION, STA.PROCESSID, DOC.DOCUMENTNUMBER,
								  DOC.ACCESSKEY, DOC.DOCUMENTDATE, DOC.JOBID, DOC.HIDDEN
						   FROM TBLOGDOCUMENTSTATUS STA, TBLOGDOCUMENT DOC
						   WHERE STA.LOGDOCID IN (SELECT LOGDOCID FROM TBRELATEDDOCUMENT WHERE PARENTID = {0}DOCID1 OR ID = {0}DOCID2) AND
								 STA.LOGDOCID = DOC.LOGDOCID
						   ORDER BY STA.LOGDOCID";
            query = String.Format(query, dbProvider.DBParameterPrefix());

            DataSet returnSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            if (returnSet.Tables[0].Rows.Count == 0)
                return null;
            else
            {
                List<LogDocumentSelectedVO> logDoc = new List<LogDocumentSelectedVO>();

                foreach (DataRow row in returnSet.Tables[0].Rows)
                {
                    LogDocumentSelectedVO ldsvo = new LogDocumentSelectedVO();
                    // Each row is mapped by FillLogDocument, which casts the date columns
                    // directly.
                    FillLogDocument(row, ldsvo);
                    logDoc.Add(ldsvo);
                }
                return logDoc;
            }
        }
        /// <summary>
        /// True when the log document has at least one TBRELATEDDOCUMENT row, as root or child.
        /// </summary>
        public bool HasRelatedDocument(Int64 logDocId)
        {

            string query = "SELECT COUNT(*) FROM TBRELATEDDOCUMENT WHERE LOGDOCID = {0}LOGDOCID";
            query = String.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocId);

            // The scalar is parsed through its string form, so the provider's numeric type for
            // COUNT does not matter.
            int returnValue = int.Parse(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, parameters).ToString());
            return returnValue > 0;
        }
        /// <summary>
        /// Returns one child LOGDOCID of the row owned by this log document, or -1 when it has
        /// none; with no ORDER BY, which child comes back when there are several is up to the
        /// database.
        /// </summary>
        public Int64 FindRelatedLogDocId(Int64 logDocId)
        {
            string query = "SELECT LOGDOCID FROM TBRELATEDDOCUMENT WHERE PARENTID = (SELECT ID FROM TBRELATEDDOCUMENT WHERE LOGDOCID = {0}LOGDOCID)";
            query = String.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocId);

            object returnValue = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            // ExecuteScalar reports no row and a null column differently, so both checks map to
            // -1.
            if (returnValue == null || returnValue is DBNull)
                return -1;
            else
                return Convert.ToInt64(returnValue);
        }

        /// <summary>
        /// The base implementation throws, so InsertRelatedDocument cannot succeed unless a
        /// subclass overrides this to supply the next ID.
        /// </summary>
        public virtual Int64 GetNewRelatedDocumentID()
        {
            throw new Exception();
        }

        /// <summary>
        /// Inserts one tree row for the log document and returns its new ID; the caller uses that
        /// ID as parentId when it later adds children.
        /// </summary>
        public virtual Int64 InsertRelatedDocument(Int64 parentId, Int64 logDocId)
        {
            string query = "INSERT INTO TBRELATEDDOCUMENT (ID, PARENTID, LOGDOCID) VALUES ({0}ID, {0}PARENTID, {0}LOGDOCID)";

            query = String.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            Int64 id = GetNewRelatedDocumentID();
            parameters.Add("ID", id);
            // A parentId of zero or less stores NULL, which makes the new row a root.
            if (parentId > 0)
                parameters.Add("PARENTID", parentId);
            else
                parameters.Add("PARENTID", DBNull.Value);
            parameters.Add("LOGDOCID", logDocId);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);

            return id;
        }

        /// <summary>
        /// Copies one row from FindRelatedDocuments into the VO. LASTINTERACTION and DOCUMENTDATE
        /// are cast directly to DateTime, so a null in either throws InvalidCastException.
        /// </summary>
        private void FillLogDocument(DataRow row, LogDocumentSelectedVO ldsvo)
        {
            ldsvo.DocumentId = GetLong(row["LOGDOCID"]);
            ldsvo.JobId = GetLong(row["JOBID"]);
            // A null KIND is shown as SendPendency with ProcessId 0.
            if (row.IsNull("KIND"))
            {
                ldsvo.Kind = LogDocumentStatusEnum.SendPendency;
                ldsvo.StatusDate = (DateTime)row["LASTINTERACTION"];
                ldsvo.ProcessId = 0;
            }
            else
            {
                ldsvo.Kind = (LogDocumentStatusEnum)GetInt(row["KIND"]);
                ldsvo.StatusDate = (DateTime)row["LASTINTERACTION"];
                // A null PROCESSID has empty string text, so the VO's ProcessId stays at its
                // default.
                if (!String.IsNullOrWhiteSpace(row["PROCESSID"].ToString()))
                    ldsvo.ProcessId = GetLong(row["PROCESSID"]);
            }
            ldsvo.DocNumber = Convert.ToString(row["DOCUMENTNUMBER"]);
            ldsvo.DocKey = HelperXml.GetCompleteDocumentKey(row);
            ldsvo.CreatedDate = (DateTime)row["DOCUMENTDATE"];
            // A null HIDDEN is read as false.
            ldsvo.Hidden = !row.IsNull("HIDDEN") ? Convert.ToBoolean(row["HIDDEN"]) : false;
        }

        /// <summary>
        /// Returns the IDs of this job's documents that are still send- or receive-pending and have
        /// an AbortRequested status row; an empty list when none.
        /// </summary>
        public virtual List<Int64> FindDocumentsWithAbortRequest(Int64 jobId)
        {
            string query = @"SELECT LOGDOCID FROM TBLOGDOCUMENT
						   WHERE JOBID = {0}JOBID AND
								 DOCUMENTSTATUS IN ({1}, {2}) AND
								 LOGDOCID IN (SELECT LOGDOCID FROM TBLOGDOCUMENTSTATUS WHERE KIND = {3})";
            // Placeholders 1 to 3 receive the enum integer values as literals, and only {0}
            // becomes the parameter prefix for JOBID.
            query = String.Format(query, dbProvider.DBParameterPrefix(), LogDocumentPendingStatusEnum.SendPending.GetHashCode(), LogDocumentPendingStatusEnum.ReceivePending.GetHashCode(), LogDocumentStatusEnum.AbortRequested.GetHashCode());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("JOBID", jobId);

            DataSet returnSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            List<Int64> logDocList = new List<Int64>();
            foreach (DataRow row in returnSet.Tables[0].Rows)
                logDocList.Add(Convert.ToInt64(row["LOGDOCID"]));

            return logDocList;
        }

        /// <summary>
        /// Filters the given IDs down to those that can be returned on their own: IDs with no
        /// TBRELATEDDOCUMENT row, followed by IDs that are the only child of their root. It empties
        /// the caller's list, because each batch is removed with RemoveRange as it is taken.
        /// </summary>
        public List<Int64> ReturnRelatedDocuments(List<Int64> logDocIds)
        {
            string query = "SELECT LOGDOCID FROM TBRELATEDDOCUMENT WHERE ({0})";

            List<Int64> docsToReturn = new List<Int64>();
            List<Int64> docsPotencialToReturn = new List<Int64>();

            //Retornando documentos sem relacão
            while (logDocIds.Count > 0)
            {
                // The OR filter is rebuilt for every batch of at most 300 IDs; for 650 IDs the
                // loop runs three times with 300, 300 and 50.
                string where = String.Empty;
                List<Int64> listaInterna = new List<Int64>();

                //Empacotando uma lista
                int maxValue = logDocIds.Count > 300 ? 300 : logDocIds.Count;
                // The IDs are numbers formatted into the SQL text, not bound as parameters.
                listaInterna = logDocIds.GetRange(0, maxValue);
                logDocIds.RemoveRange(0, maxValue);

                //Criando Where
                for (int i = 0; i < listaInterna.Count; i++)
                    where += " LOGDOCID = " + listaInterna[i] + " OR ";

                //Retirando o Ultumo OR
                if (where.Substring(where.Length - 3).Equals("OR "))
                    where = String.Format(query, where.Remove(where.Length - 3));
                else //Se não sobrou nada retira apenas o where
                    where = String.Format(query, where);

                // For IDs 5 and 7 the filter reads " LOGDOCID = 5 OR  LOGDOCID = 7 " after the
                // trailing "OR " is trimmed.
                DataSet returnSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, where);
                List<Int64> comRelacaoInterna = new List<Int64>();

                foreach (DataRow row in returnSet.Tables[0].Rows)
                {
                    comRelacaoInterna.Add(Convert.ToInt64(row["LOGDOCID"]));
                }

                // IDs that have a tree row are set aside for the second phase; the rest are final
                // results straight away.
                foreach (Int64 numero in listaInterna)
                {
                    if (comRelacaoInterna.Contains(numero))
                        docsPotencialToReturn.Add(numero);
                    else
                        docsToReturn.Add(numero);
                }
            }

            //Retornando documentos relacionados sem outras relações
            query = "SELECT RD.LOGDOCID FROM TBRELATEDDOCUMENT RD WHERE ({0}) AND (SELECT COUNT(PARENTID) FROM TBRELATEDDOCUMENT WHERE PARENTID = RD.PARENTID) = 1 AND RD.PARENTID IS NOT NULL";

            // The second query keeps a row only if it is a child and its root has exactly one
            // child, so roots and children with siblings are dropped.
            while (docsPotencialToReturn.Count > 0)
            {
                string where = String.Empty;
                List<Int64> listaInterna = new List<Int64>();

                //Empacotando uma lista
                int maxValue = docsPotencialToReturn.Count > 300 ? 300 : docsPotencialToReturn.Count;
                // The same batching of up to 300 IDs is applied to the candidates held back in the
                // first phase.
                listaInterna = docsPotencialToReturn.GetRange(0, maxValue);
                docsPotencialToReturn.RemoveRange(0, maxValue);

                //Criando Where
                for (int i = 0; i < listaInterna.Count; i++)
                    where += " LOGDOCID = " + listaInterna[i] + " OR ";

                //Retirando o Ultumo OR
                if (where.Substring(where.Length - 3).Equals("OR "))
                    where = String.Format(query, where.Remove(where.Length - 3));
                else //Se não sobrou nada retira apenas o where
                    where = String.Format(query, where);

                DataSet returnSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, where);
                List<Int64> comRelacaoInterna = new List<Int64>();

                foreach (DataRow row in returnSet.Tables[0].Rows)
                {
                    comRelacaoInterna.Add(Convert.ToInt64(row["LOGDOCID"]));
                }

                // Only candidates found by the second query are added; every other candidate is
                // left out of the result.
                foreach (Int64 numero in listaInterna)
                {
                    if (comRelacaoInterna.Contains(numero))
                        docsToReturn.Add(numero);
                }
            }

            //Retornando ReturnarRelacionados
            return docsToReturn;
        }
    }
}
