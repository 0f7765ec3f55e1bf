/*
 * Reads job rows from TBNDDJOB and either turns them into job value objects or returns them as
 * DataSets for listings. The single-job lookups filter on an id and a fixed kind number and return
 * null when nothing matches. The ENTRYXML readers query ids in batches of 100 and pull two e-mail
 * account values out of each row's XML. GetTorrelioEntryJob builds optional id and executor
 * filters, and its rows feed FillTORRELIOEntryJob, which picks a kind-specific fill from KIND and
 * then resolves related records through services. Every query runs through
 * DataBaseHelper.ExecuteDataSet on the instance's dbConnection and dbTransaction.
 */
using JalvaTec.eForms.Remoting;
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.EntryExecutor;
using JalvaTec.eForms.Services.Business.EntryInstance;
using JalvaTec.eForms.Services.Business.ExportFileFormat;
using JalvaTec.eForms.Services.Business.FormatFields;
using JalvaTec.eForms.Services.Business.Logos;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.License.SupportComponent;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.DynamicField;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using Oblato.Parser;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO, IDatabaseDAO
    {
        /// <inheritdoc />
        public TorrelioEntryMDFeJobVO FindTorrelioEntryMDFeJobByCode(int id)
        {
            // The id is bound as a typed Int32 parameter named JOBID. The SQL text refers to it
            // through dbProvider.DBParameterPrefix(), so the placeholder uses the marker that
            // dbProvider expects.
            var pars = new DataBaseParameters();
            pars.Add(dbProvider.CreateParameter("JOBID", id, ParameterDirection.Input, DbType.Int32));
            // The literal KIND = 9 narrows the match. An id that belongs to a job of another kind
            // returns null here, not that job.
            string sql = "SELECT * FROM TBNDDJOB WHERE KIND = 9 AND ID = " + dbProvider.DBParameterPrefix() + "JOBID";

            DataSet dset = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, pars);

            // Verifica se chegou nenhum registro
            if (dset.Tables[0].Rows.Count == 0)
                return null;

            // Only the first row is read. The filled value comes from FillTORRELIOEntryMDFeJob,
            // not from FillTORRELIOEntryJob.
            return FillTORRELIOEntryMDFeJob(dset.Tables[0].Rows[0]);
        }

        /// <inheritdoc />
        public TorrelioEntryCTeOSJobVO FindTorrelioEntryCTeOSJobByCode(int id)
        {
            var pars = new DataBaseParameters();
            pars.Add(dbProvider.CreateParameter("JOBID", id, ParameterDirection.Input, DbType.Int32));
            // Same lookup as the MDFe one, but with the literal kind 12. An id of any other kind
            // returns null.
            string sql = "SELECT * FROM TBNDDJOB WHERE KIND = 12 AND ID = " + dbProvider.DBParameterPrefix() + "JOBID";

            DataSet dset = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, pars);

            // Verifica se chegou nenhum registro
            if (dset.Tables[0].Rows.Count == 0)
                return null;

            // The cast needs the kind-12 row to be filled as a TorrelioEntryCTeOSJobVO. If
            // FillTORRELIOEntryJob returns any other type, the cast throws InvalidCastException.
            return (TorrelioEntryCTeOSJobVO)FillTORRELIOEntryJob(dset.Tables[0].Rows[0]);
        }

        /// <inheritdoc />
        public List<XMLEntryConfigVO> FindTorrelioEntryXmlConfigNFeByJobId(List<long> listIds)
        {
            // One entry is added per row whose ENTRYXML is not null. Ids with no row, or with a
            // null ENTRYXML, add nothing, so the result can be shorter than the input.
            var resultXml = new List<XMLEntryConfigVO>();
            
            // The caller's list is consumed and is empty on return. For example, 250 ids are taken
            // as 100, 100 and 50, which makes three queries. An empty list runs no query and
            // returns an empty result.
            while (listIds.Count > 0)
            {
                var tempQuantity = listIds.Count > 100 ? 100 : listIds.Count;
                var actualQuantiyListIds = listIds.GetRange(0, tempQuantity);
                listIds.RemoveRange(0, tempQuantity);
                
                // The batch of long ids is joined into the IN list as text, so each statement
                // holds at most 100 ids.
                string sql = $"SELECT ENTRYXML FROM TBNDDJOB WHERE ID IN ({string.Join(",", actualQuantiyListIds)})";
                
                DataSet dset = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
                
                // Rows come back in the database's order, not in the order of listIds.
                foreach (DataRow row in dset.Tables[0].Rows)
                {
                    // The VO only carries a fresh XMLConfig. The job object itself is dropped, and
                    // only job.XMLConfig goes into the result.
                    var job = new TorrelioEntryNFeJobVO();
                    if (!row.IsNull("ENTRYXML"))
                    {
                        // The stored XML goes through HelperXml.CleanXml before XmlManipulation
                        // parses it, and TagSeek reads single tag values from the result.
                        var xmlManipulation =
                            new XmlManipulation(HelperXml.CleanXml(Convert.ToString(row["ENTRYXML"])));

                        job.XMLConfig.EmailAccount = Convert.ToInt32(xmlManipulation.TagSeek("EmailAccount"));
                        var sharedEmailAccountId = xmlManipulation.TagSeek("SharedEmailAccountID");
                        // A missing or empty SharedEmailAccountID tag becomes 0, so callers can
                        // treat 0 as "no shared account".
                        job.XMLConfig.SharedEmailAccountId = !string.IsNullOrEmpty(sharedEmailAccountId) ? Convert.ToInt32(sharedEmailAccountId) : 0;   

                        resultXml.Add(job.XMLConfig);
                    }
                }
            }
            
            return resultXml;
        }
        
        /// <inheritdoc />
        public List<XMLEntryConfigVO> FindTorrelioEntryXmlConfigCTeByJobId(List<long> listIds)
        {
            // Works like FindTorrelioEntryXmlConfigNFeByJobId: batches of 100, the caller's list
            // emptied, and rows with a null ENTRYXML skipped. Only the carrier VO type differs.
            var resultXml = new List<XMLEntryConfigVO>();
            
            while (listIds.Count > 0)
            {
                var tempQuantity = listIds.Count > 100 ? 100 : listIds.Count;
                var actualQuantiyListIds = listIds.GetRange(0, tempQuantity);
                listIds.RemoveRange(0, tempQuantity);
                
                string sql = $"SELECT ENTRYXML FROM TBNDDJOB WHERE ID IN ({string.Join(",", actualQuantiyListIds)})";
                
                DataSet dset = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
                
                foreach (DataRow row in dset.Tables[0].Rows)
                {
                    // A CTe job VO is created only for its XMLConfig, so each result entry has the
                    // same shape as in the NFe method.
                    TorrelioEntryCTeJobVO job = new TorrelioEntryCTeJobVO();
                    if (!row.IsNull("ENTRYXML"))
                    {
                        var xmlManipulation =
                            new XmlManipulation(HelperXml.CleanXml(Convert.ToString(row["ENTRYXML"])));

                        job.XMLConfig.EmailAccount = Convert.ToInt32(xmlManipulation.TagSeek("EmailAccount"));
                        var sharedEmailAccountId = xmlManipulation.TagSeek("SharedEmailAccountID");
                        job.XMLConfig.SharedEmailAccountId = !string.IsNullOrEmpty(sharedEmailAccountId) ? Convert.ToInt32(sharedEmailAccountId) : 0;   

                        resultXml.Add(job.XMLConfig);
                    }
                }
            }
            
            return resultXml;
        }

        /// <inheritDoc />
        public DataSet GetTorrelioEntryJob(int id, int executorId)
        {
            // This query selects every column that FillTORRELIOEntryJob reads. If you drop one
            // here, the DataRow indexer there throws ArgumentException. The INNER JOIN leaves out
            // jobs whose executor row does not exist.
            var sql = "SELECT JOB.ID, JOB.JOBNAME, JOB.KIND,\r\n                         JOB.ENTRYEXECUTORID,\r\n\t\t\t\t\t     JOB.INPUTCONNECTIONID,\r\n                         JOB.INTEGRATIONID,\r\n                         JOB.FILEINTEGRATION,\r\n\t\t\t\t\t     JOB.NDDLINKCOMPONENTID,\r\n                         JOB.FORMULARYSETTINGSID,\r\n                         JOB.MDFEFORMULARYSETTINGSID,\r\n                         JOB.DYNAMICFIELDID,\r\n\t\t\t\t\t     EE.ID AS ENTRYEXECUTORDID,\r\n\t\t\t\t\t     EE.NAME AS EXECUTORNAME,\r\n\t\t\t\t\t     EE.PRIORITY AS EXECUTORPRIORITY,\r\n                         EE.ENTRYINSTANCEID,\r\n                         JOB.USEERRORINTEGRATION,\r\n\t\t\t\t\t     JOB.CERTNAME,\r\n\t\t\t\t\t     JOB.JOBKEY,\r\n                         JOB.IGNOREKEYCHANGES,\r\n                         JOB.B2BBODYSUBJECTID,\r\n                         JOB.B2BEMAILACCOUNTID,\r\n                         JOB.ENCODETYPEID,\r\n                         JOB.ENTRYXML,\r\n                         JOB.CONFIGXML,\r\n                         JOB.EXPORTFILEFORMATID,\r\n                         JOB.PJLHEADERDATA,\r\n                         JOB.PJLFOOTERDATA,\r\n                         JOB.POWERBICONFIG,\r\n                         JOB.JOBKEYRECEPCAO\r\n                    FROM TBNDDJOB JOB\r\n              INNER JOIN TBENTRYEXECUTOR EE ON JOB.ENTRYEXECUTORID = EE.ID";
            // Each filter piece starts with "AND " so pieces can be appended in any order. The
            // first "AND " is cut off when the WHERE clause is added.
            String where = String.Empty;

            // InitField.iNumberOpt means "no filter" for either argument. Passing it for both
            // returns every job that has an existing executor, of every kind.
            if (id != InitField.iNumberOpt)
            {
                where += "AND JOB.ID = " + id + " ";
            }

            if (executorId != InitField.iNumberOpt)
            {
                where += "AND EE.ID = " + executorId + " ";
            }

            // Example: id 5 and executor 3 give "AND JOB.ID = 5 AND EE.ID = 3 ". Substring(4)
            // leaves "JOB.ID = 5 AND EE.ID = 3 " after " WHERE ".
            sql += where.Length > 0 ? " WHERE " + where.Substring(4) : string.Empty;

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            // The caller gets the DataSet that CleanConfigXmlFromDataSet returns, not the raw
            // query result.
            return CleanConfigXmlFromDataSet(dataSet);
        }

        public List<TorrelioJobVO> GetTorrelioEntryJobByEntryExecutorId(int executorId)
        {
            // With the sentinel as the id, only the executor filter applies. The INNER JOIN in
            // GetTorrelioEntryJob means an executor id with no TBENTRYEXECUTOR row yields an empty
            // list.
            DataSet dset = GetTorrelioEntryJob(JalvaTec.eForms.VO.Util.InitField.iNumberOpt, executorId);

            List<TorrelioJobVO> retorno = new List<TorrelioJobVO>();

            foreach (DataRow row in dset.Tables[0].Rows)
            {
                // Only MDFe, NFe, CTe and CTeOS rows (issuing or entry kind) produce a job; rows of any other kind are
                // left out of the result.
                TorrelioJobType tipoJob = (TorrelioJobType)(Convert.ToInt16(row["KIND"]));

                // MDFe kinds go to their own fill. The six NFe, CTe and CTeOS kinds share
                // FillTORRELIOEntryJob, which reads KIND again to choose the concrete VO.
                switch (tipoJob)
                {
                    case TorrelioJobType.MDFe :
                    case TorrelioJobType.EntryMDFe :
                        retorno.Add(FillTORRELIOEntryMDFeJob(row));
                        break;
                    
                    case TorrelioJobType.NFe :
                    case TorrelioJobType.CTe :
                    case TorrelioJobType.CTeOS :
                    case TorrelioJobType.EntryNFe :
                    case TorrelioJobType.EntryCTe :
                    case TorrelioJobType.EntryCTeOS :
                        retorno.Add(FillTORRELIOEntryJob(row));
                        break;
                }
            }

            return retorno;
        }


        /// <summary>
        /// Unlike GetTorrelioEntryJob, no kind filter applies and the DataSet is returned without
        /// CleanConfigXmlFromDataSet.
        /// </summary>
        public DataSet GetTorrelioEntryJobId(int id, int executorId)
        {
            // This uses the same INNER JOIN and filter rules as GetTorrelioEntryJob, but reads
            // only the ids.
            var sql = "SELECT JOB.ID FROM TBNDDJOB JOB\r\n                          INNER JOIN TBENTRYEXECUTOR EE ON JOB.ENTRYEXECUTORID = EE.ID";
            String where = String.Empty;

            // iNumberOpt turns a filter off here too. With both arguments set to it, every job id
            // that has an existing executor comes back.
            if (id != InitField.iNumberOpt)
            {
                where += "AND JOB.ID = " + id + " ";
            }

            if (executorId != InitField.iNumberOpt)
            {
                where += "AND EE.ID = " + executorId + " ";
            }

            // Substring(4) drops the leading "AND " of the first filter piece, as in
            // GetTorrelioEntryJob.
            sql += where.Length > 0 ? " WHERE " + where.Substring(4) : string.Empty;

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        public List<long> GetTorrelioEntryJobIdByEntryExecutorId(int executorId)
        {
            // No kind filter is applied, so ids of every job kind under the executor are returned,
            // not only the kinds that GetTorrelioEntryJobByEntryExecutorId turns into jobs.
            DataSet dset = GetTorrelioEntryJobId(JalvaTec.eForms.VO.Util.InitField.iNumberOpt, executorId);

            List<long> retorno = new List<long>();

            foreach (DataRow row in dset.Tables[0].Rows)
            {
                // IDs are read as Int64, which matches the List<long> that the ENTRYXML batch
                // readers take.
                retorno.Add(Convert.ToInt64(row["ID"]));
            }

            return retorno;
        }

        /// <inheritDoc />
        public DataSet FindAllEntryJobs()
        {
            // The LEFT OUTER JOINs keep jobs that have no executor, connection or instance row. In
            // those rows, EXECUTORNAME, INPUTCONNECTIONNAME and INSTANCENAME come back as DBNull.
            // This differs from the INNER JOIN in GetTorrelioEntryJob, which drops such jobs. The
            // IN list holds the three entry kinds, and rows are sorted by job name.
            var sql = $@"
                SELECT
                    JOB.ID, JOB.JOBNAME AS NAME, JOB.SEQUENTIALCONTROL, JOB.LOTSIZE, JOB.FILESIZE, JOB.INPUTCONNECTIONID, INP.NAME AS INPUTCONNECTIONNAME,
                    JOB.FILEINTEGRATION, JOB.AUTOMATICFIELDS, EXE.NAME AS EXECUTORNAME, INST.NAME AS INSTANCENAME
                FROM
                    TBNDDJOB JOB
                    LEFT OUTER JOIN TBENTRYEXECUTOR EXE ON JOB.ENTRYEXECUTORID  = EXE.ID
                    LEFT OUTER JOIN TBCONNECTION INP ON JOB.INPUTCONNECTIONID = INP.ID
                    LEFT OUTER JOIN TBENTRYINSTANCE INST ON INST.ID = EXE.ENTRYINSTANCEID
                WHERE
                    JOB.KIND IN ({TorrelioJobType.EntryNFe.GetHashCode()}, {TorrelioJobType.EntryCTe.GetHashCode()}, {TorrelioJobType.EntryCTeOS.GetHashCode()})
                ORDER BY JOB.JOBNAME ASC";

            // These rows lack CONFIGXML, KIND and other columns that FillTORRELIOEntryJob reads,
            // so they are for listing only.
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <inheritDoc />
        public DataSet FindAllEntryNFeJobs()
        {
            // Filters on the EntryNFe kind only. The columns and joins match FindAllEntryJobs.
            var sql = $@"
                SELECT
                    JOB.ID, JOB.JOBNAME AS NAME, JOB.SEQUENTIALCONTROL, JOB.LOTSIZE, JOB.FILESIZE, JOB.INPUTCONNECTIONID, INP.NAME AS INPUTCONNECTIONNAME,
                    JOB.FILEINTEGRATION, JOB.AUTOMATICFIELDS, EXE.NAME AS EXECUTORNAME, INST.NAME AS INSTANCENAME
                FROM
                    TBNDDJOB JOB
                    LEFT OUTER JOIN TBENTRYEXECUTOR EXE ON JOB.ENTRYEXECUTORID  = EXE.ID
                    LEFT OUTER JOIN TBCONNECTION INP ON JOB.INPUTCONNECTIONID = INP.ID
                    LEFT OUTER JOIN TBENTRYINSTANCE INST ON INST.ID = EXE.ENTRYINSTANCEID
                WHERE
                    JOB.KIND = {TorrelioJobType.EntryNFe.GetHashCode()}
                ORDER BY JOB.JOBNAME ASC";
            
            // Returns the same column set as FindAllEntryJobs, so callers can bind either DataSet
            // the same way.
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }
        
        public DataSet FindAllEntryCTeJobs()
        {
            // The same listing query as FindAllEntryJobs, limited to the EntryCTe kind.
            var sql = $@"
                SELECT
                    JOB.ID, JOB.JOBNAME AS NAME, JOB.SEQUENTIALCONTROL, JOB.LOTSIZE, JOB.FILESIZE, JOB.INPUTCONNECTIONID, INP.NAME AS INPUTCONNECTIONNAME,
                    JOB.FILEINTEGRATION, JOB.AUTOMATICFIELDS, EXE.NAME AS EXECUTORNAME, INST.NAME AS INSTANCENAME
                FROM
                    TBNDDJOB JOB
                    LEFT OUTER JOIN TBENTRYEXECUTOR EXE ON JOB.ENTRYEXECUTORID  = EXE.ID
                    LEFT OUTER JOIN TBCONNECTION INP ON JOB.INPUTCONNECTIONID = INP.ID
                    LEFT OUTER JOIN TBENTRYINSTANCE INST ON INST.ID = EXE.ENTRYINSTANCEID
                WHERE
                    JOB.KIND = {TorrelioJobType.EntryCTe.GetHashCode()}
                ORDER BY JOB.JOBNAME ASC";
            
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <inheritDoc />
        public DataSet FindAllEntryCTeOSJobs()
        {
            // The same listing query as FindAllEntryJobs, limited to the EntryCTeOS kind.
            var sql = $@"
                SELECT
                    JOB.ID, JOB.JOBNAME AS NAME, JOB.SEQUENTIALCONTROL, JOB.LOTSIZE, JOB.FILESIZE, JOB.INPUTCONNECTIONID, INP.NAME AS INPUTCONNECTIONNAME,
                    JOB.FILEINTEGRATION, JOB.AUTOMATICFIELDS, EXE.NAME AS EXECUTORNAME, INST.NAME AS INSTANCENAME
                FROM
                    TBNDDJOB JOB
                    LEFT OUTER JOIN TBENTRYEXECUTOR EXE ON JOB.ENTRYEXECUTORID  = EXE.ID
                    LEFT OUTER JOIN TBCONNECTION INP ON JOB.INPUTCONNECTIONID = INP.ID
                    LEFT OUTER JOIN TBENTRYINSTANCE INST ON INST.ID = EXE.ENTRYINSTANCEID
                WHERE
                    JOB.KIND = {TorrelioJobType.EntryCTeOS.GetHashCode()}
                ORDER BY JOB.JOBNAME ASC";

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }
        
        /// <inheritDoc />
        public DataSet FindAllEntryMdfeJobs()
        {
            // This uses the same literal kind 9 as FindTorrelioEntryMDFeJobByCode. It has no
            // connection join, so no input connection columns are returned.
            var sql = $@"
                SELECT
                    JOB.ID, JOB.JOBNAME AS NAME, JOB.FILEINTEGRATION, JOB.AUTOMATICFIELDS, EXE.NAME AS EXECUTORNAME, INST.NAME AS INSTANCENAME
                FROM
                    TBNDDJOB JOB
                    LEFT OUTER JOIN TBENTRYEXECUTOR EXE ON JOB.ENTRYEXECUTORID  = EXE.ID
                    LEFT OUTER JOIN TBENTRYINSTANCE INST ON INST.ID = EXE.ENTRYINSTANCEID
                WHERE
                    JOB.KIND = 9
                ORDER BY JOB.JOBNAME ASC";

            // Rows carry only id, name, file integration, automatic fields, executor name and
            // instance name. Jobs without an executor or instance still appear, with DBNull names.
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        public List<TorrelioJobVO> GetAllTorrelioEntryJobsForDFeSettings()
        {
            // No executor join is used, so jobs are returned whether or not an executor row
            // exists. Every column that FillTORRELIOEntryJob reads is included in this list.
            var sql = @"SELECT JOB.ID, JOB.JOBNAME, JOB.SEQUENTIALCONTROL, JOB.LOTSIZE, JOB.KIND, JOB.FILESIZE, JOB.THREADID, JOB.PJLHEADERDATA, JOB.PJLFOOTERDATA, JOB.INPUTCONNECTIONID, JOB.NDDLINKCOMPONENTID,
                    JOB.FILEINTEGRATION, JOB.AUTOMATICFIELDS, JOB.ETIMEOUT, JOB.FORMULARYSETTINGSID, JOB.CTEFORMULARYXML, JOB.ENCODETYPEID, JOB.GROUPED, JOB.B2BEMAILACCOUNTID,
                    JOB.B2BBODYSUBJECTID, JOB.DYNAMICFIELDID, JOB.CLEARABLEFIELDSID, JOB.USEONLYFORMSOUTPUT, JOB.INTEGRATIONID, JOB.VALIDATEDOCUMENTSBEFORESEND,
                    JOB.USEMEDICALSUMMARYLINE, JOB.IGNOREFIRSTMEDICALLINE, JOB.AUTOMATICPRINTFORCANCEL, JOB.CONTINGENCYTYPE, JOB.NOTPRINTDETVAG, JOB.HIDEREMDOCUMENTS, JOB.SENDPDFWITHXML ,JOB.SENDOTHERDOCSWITHPDF,
                    JOB.USEERRORINTEGRATION, JOB.RETURNRECEIPTTIMEOUT, JOB.CERTNAME, JOB.AUTOMATENULLIFY, JOB.AUTOMATECANINU, JOB.AUTOMATECONTINGDOCGEN,
                    JOB.REUSESERIENDOC, JOB.IGNOREMEDICAL, JOB.SENDTIMEOUT, JOB.FORMATFIELDSID, JOB.AUTOMATECONTINGDOCGENRET, JOB.JOBKEY, JOB.FILEFINALTAG,
                    JOB.SEQUENTIALPRINT, JOB.IGNOREKEYCHANGES, JOB.ENTRYXML ,JOB.ENTRYEXECUTORID, JOB.CREATEALLPRODUCTSLINE, JOB.CONFIGXML,
                    JOB.JOBKEYEVENTS, JOB.EVENTEXECUTORID, JOB.SVCCONNECTIONID, JOB.MDFEFORMULARYSETTINGSID, JOB.MDFEFORMULARYXML, JOB.VERSIONDLL, JOB.ADDITIONALDATAAUTOMATICFIELDS, JOB.EXPORTFILEFORMATID, JOB.USESYNCWS, JOB.POWERBICONFIG, JOB.JOBKEYRECEPCAO
                FROM TBNDDJOB JOB
                WHERE JOB.KIND IN ({0})";
            
            // string.Format puts the comma-separated kind list into {0}. The template has no other
            // braces, so the Format call does not trip over it.
            sql = string.Format(sql, string.Join(",", new List<int>()
            {
                TorrelioJobType.SEVENTEEN.GetHashCode(),
                TorrelioJobType.MDFe.GetHashCode(),
                TorrelioJobType.EntryNFe.GetHashCode(),
                TorrelioJobType.EntryCTe.GetHashCode(),
                TorrelioJobType.EntryCTeOS.GetHashCode()
            }));
            
            DataSet dset = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            List<TorrelioJobVO> jobs = new List<TorrelioJobVO>();

            foreach (DataRow row in dset.Tables[0].Rows)
            {
                // KIND is read as Int16 and cast to the enum, the same way the other readers in
                // this class do it.
                TorrelioJobType tipoJob = (TorrelioJobType) (Convert.ToInt16(row["KIND"]));

                // Rows whose kind matches none of these case labels are skipped without error.
                switch (tipoJob)
                {
                    case TorrelioJobType.MDFe :
                        // This path calls FillTORRELIOEntryMDFeJob directly and does not go
                        // through FillTORRELIOEntryJob. The common-field and service lookups in
                        // FillTORRELIOEntryJob therefore do not run for this row here.
                        jobs.Add(FillTORRELIOEntryMDFeJob(row));
                        break;
                    case TorrelioJobType.NFe :
                    case TorrelioJobType.CTe :
                    case TorrelioJobType.CTeOS :
                        jobs.Add(FillTORRELIOEntryJob(row));
                        break;
                }
            }

            return jobs;
        }

        /// <inheritDoc />
        public TorrelioEntryJobVO FillTORRELIOEntryJob(DataRow row)
        {
            // The row must carry the columns selected by GetTorrelioEntryJob; a missing column
            // makes the DataRow indexer throw ArgumentException. The kind-specific fill runs
            // first. The common fields below are assigned after it, so they overwrite any value it
            // set for the same fields.
            TorrelioEntryJobVO job = null;
            TorrelioJobType tipoJob = (TorrelioJobType)(Convert.ToInt16(row["KIND"]));

            // The dynamic-field service is fetched once, before the switch, because two lookups
            // below use it. It comes from ConnectorServiceFactory, while the other services come
            // from ServiceFactory.Instance.Factory.
            IDynamicFieldService serviceDynamicField =
                (IDynamicFieldService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DynamicField);

            switch (tipoJob)
            {
                case TorrelioJobType.NFe:
                case TorrelioJobType.EntryNFe:
                    job = new TorrelioEntryNFeJobVO();
                    // The kind-specific fill returns the object to keep, and that return value
                    // replaces job.
                    job = FillTORRELIOEntryNFeJob(row, (TorrelioEntryNFeJobVO)job);
                    break;
                case TorrelioJobType.CTe:
                case TorrelioJobType.EntryCTe:
                    job = new TorrelioEntryCTeJobVO();
                    job = FillTORRELIOEntryCTeJob(row, (TorrelioEntryCTeJobVO) job);
                    break;
                case TorrelioJobType.CTeOS:
                case TorrelioJobType.EntryCTeOS:
                    job = new TorrelioEntryCTeOSJobVO();
                    job = FillTORRELIOEntryCTeOSJob(row, (TorrelioEntryCTeOSJobVO) job);
                    break;
                case TorrelioJobType.MDFe:
                case TorrelioJobType.EntryMDFe:
                    job = new TorrelioEntryMDFeJobVO();
                    // The MDFe fill builds and returns its own VO from the row, and its result is
                    // what job holds afterwards.
                    job = FillTORRELIOEntryMDFeJob(row);
                    break;
                default:
                    // Unknown kinds get a base TorrelioEntryJobVO that holds only the common
                    // fields set below.
                    job = new TorrelioEntryJobVO();
                    break;
            }

            // Convert.ToString turns a DBNull JOBNAME or CERTNAME into an empty string instead of
            // throwing.
            job.id = Convert.ToInt32(row["ID"]);
            job.kind = Convert.ToInt16(row["KIND"]);
            job.jobName = Convert.ToString(row["JOBNAME"]);
            job.CertName = Convert.ToString(row["CERTNAME"]);

            // A null column leaves UseErrorIntegration at the VO's own default.
            if (!row.IsNull("USEERRORINTEGRATION"))
                job.UseErrorIntegration = Convert.ToBoolean(row["USEERRORINTEGRATION"]);

            job.FileIntegration = Convert.ToString(row["FILEINTEGRATION"]);
            // A null B2B body-subject or e-mail-account id becomes -1, not 0.
            job.B2BBodySubjectId = !row.IsNull("B2BBODYSUBJECTID") ? Convert.ToInt32(row["B2BBODYSUBJECTID"]) : -1;
            job.B2BEmailAccountId = !row.IsNull("B2BEMAILACCOUNTID") ? Convert.ToInt32(row["B2BEMAILACCOUNTID"]) : -1;  
            
            job.JobKey = !row.IsNull("JOBKEY") ? Convert.ToString(row["JOBKEY"]) : string.Empty;
            // A null ENCODETYPEID gives encode type value 0.
            job.EncodeType = !row.IsNull("ENCODETYPEID") ? (JobEncodeType)Convert.ToInt16(row["ENCODETYPEID"]) : 0;

            // The config service and both config objects are fetched again on every call, once per
            // row filled.
            IConfigService serviceConfig =
                (IConfigService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Config);

            ConfigContingencyVO configContingency = serviceConfig.GetConfig<ConfigContingencyVO>(
                ParametersType.ParametersContingency);

            ConfigEntryDocumentsVO configEntryDocuments = serviceConfig.GetConfig<ConfigEntryDocumentsVO>(
                ParametersType.ParametersEntryDocuments);

            // When no entry-documents config is found, PathInvalidEntry becomes an empty string.
            job.PathInvalidEntry = configEntryDocuments != null ? configEntryDocuments.PathInvalidEntry : string.Empty;

            // Each related record is looked up only when its id column is not null. Otherwise the
            // property keeps whatever value it has at this point.
            if (!row.IsNull("INPUTCONNECTIONID"))
            {
                var serviceInputConnection =
                    (IInputConnectionService)ServiceFactory.Instance.Factory.GetService(ServiceConst.InputConnection);
                job.InputConnection =
                    serviceInputConnection.GetInputConnection(Convert.ToInt32(row["INPUTCONNECTIONID"]));
            }

            if (!row.IsNull("DYNAMICFIELDID"))
            {
                job.DynamicField =
                    serviceDynamicField.FindDynamicFieldByCode(Convert.ToInt32(row["DYNAMICFIELDID"]));
            }

            // This check runs before DecodeJobConfigXml, so it sees only the landscape id already
            // set by the kind-specific fill or the VO's default.
            if (job.DynamicFieldLandscapeId > 0)
                job.DynamicFieldLandscape = serviceDynamicField.FindDynamicFieldByCode(job.DynamicFieldLandscapeId);

            if (!row.IsNull("ENTRYEXECUTORID"))
            {
                // The executor id is converted to Int16, so it must fit in -32768..32767. A larger
                // value throws OverflowException.
                var executorId = Convert.ToInt16(row["ENTRYEXECUTORID"]);
                job.EntryExecutor =
                    new JalvaTec.eForms.Services.Business.EntryExecutor.EntryExecutorServiceImpl().FindExecutorById(
                        executorId);
                // The instance is attached only when the executor was found. It is looked up by
                // the executor id, not through the executor object.
                if (job.EntryExecutor != null)
                {
                    job.EntryExecutor.EntryInstance =
                        new JalvaTec.eForms.Services.Business.EntryInstance.EntryInstanceServiceImpl()
                            .FindEntryInstanceByExecutorId(
                                executorId);
                }
            }

            if (!row.IsNull("INTEGRATIONID"))
            { 
                var integrationService = (IIntegrationService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Integration);
                // Integration and export-format ids are read as Int64, while the input connection
                // and dynamic field ids are read as Int32.
                job.Integration = integrationService.GetIntegration(Convert.ToInt64(row["INTEGRATIONID"]));
            }
            
            if (!row.IsNull("EXPORTFILEFORMATID"))
            { 
                var exportFileFormatService = (IExportFileFormatService)ServiceFactory.Instance.Factory.GetService(ServiceConst.ExportFileFormatService);
                job.ExportFileFormat = exportFileFormatService.GetById(Convert.ToInt64(row["EXPORTFILEFORMATID"]));
            }

            job.IgnoreAccessKeyChanges = !row.IsNull("IGNOREKEYCHANGES") ? Convert.ToBoolean(row["IGNOREKEYCHANGES"]) : false;

            // The decode runs after every column-based assignment above, so it can change fields
            // already set from the row. A null CONFIGXML is passed as an empty string.
            DecodeJobConfigXml(Convert.ToString(row["CONFIGXML"]), job);

            // This is assigned after DecodeJobConfigXml, so the JOBKEYRECEPCAO column value
            // replaces anything the decode set for JobKeyEntry.
            job.JobKeyEntry = !row.IsNull("JOBKEYRECEPCAO") ? Convert.ToString(row["JOBKEYRECEPCAO"]) : string.Empty;        

            // A null Logo makes the lifted comparison false, so the step is skipped. With a Logo
            // whose Id is 7, the object is swapped for _logoService.GetLogoById(7).
            if (job.Logo?.Id > 0)
            {
                job.Logo = _logoService.GetLogoById(job.Logo.Id);
            }

            return job;
        }
    }
}
