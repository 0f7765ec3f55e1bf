/*
 * Maps rows of the TBNDDJOB table to entry-document job objects and writes those objects back. The
 * Fill methods take a DataRow. For NFe, CTe and CTeOS they enrich a job object the caller passes
 * in, and for MDFe they build a new one. Along the way they decode the ENTRYXML and CONFIGXML
 * columns, turn stored ids into objects through the formulary, logo, connection, integration and
 * config services, and fill empty contingency connections from the global contingency config.
 * FindAllTorrelioEntryJobs reads the rows and hands the NFe, CTe and CTeOS ones to
 * FillTORRELIOEntryJob. The two Set methods build a provider-specific UPDATE and bind one
 * parameter per placeholder, using the shared dbConnection and dbTransaction.
 */
using log4net;
using TORRELIO.Space.Base.Domain;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.EntryExecutor;
using JalvaTec.eForms.Services.Business.EntryInstance;
using JalvaTec.eForms.Services.Business.ExportFileFormat;
using JalvaTec.eForms.Services.Business.Logos;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.DynamicField;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Manager;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using static JalvaTec.eForms.VO.Util.CoreUtil;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO
    {
        /// <summary>
        /// Enriches an NFe job that the caller has already created and passes in, and returns the
        /// same instance. Fields set earlier keep their values unless a step here overwrites them.
        /// </summary>
        public TorrelioEntryNFeJobVO FillTORRELIOEntryNFeJob(DataRow row, TorrelioEntryNFeJobVO job)
        {
            // ENTRYXML is decoded only when the column is not NULL. A NULL column leaves the job's
            // entry document settings as they were.
            if (!row.IsNull("ENTRYXML"))
            {
                DecodeEntryNFeDocumentsConfigFields(job, Convert.ToString(row["ENTRYXML"]));
            }

            // The config service is looked up on every call. The contingency config supplies the
            // global SVC connection ids used below.
            IConfigService configService = (IConfigService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Config);
            ConfigContingencyVO configContingencyVO = configService.GetConfig<ConfigContingencyVO>(ParametersType.ParametersContingency);
            ConfigEntryDocumentsVO configEntryDocumentsVO = configService.GetConfig<ConfigEntryDocumentsVO>(ParametersType.ParametersEntryDocuments);
            // A contingency connection already on the job wins. The global one is loaded only when
            // the job has none, the config exists and its id is positive. For example, an
            // SVCANNFeConnectionID of 0 leaves the property null.
            if (job.SVCANNFeConnection == null)
            {
                if (configContingencyVO != null && configContingencyVO.SVCANNFeConnectionID > 0)
                    job.SVCANNFeConnection = (NfeConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(configContingencyVO.SVCANNFeConnectionID);
            }

            if (job.SVCRSNFeConnection == null)
            {
                if (configContingencyVO != null && configContingencyVO.SVCRSNFeConnectionID > 0)
                    job.SVCRSNFeConnection = (NfeConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(configContingencyVO.SVCRSNFeConnectionID);
            }

            // The PJL columns are read without a NULL check. Convert.ToString turns a DB NULL into
            // an empty string, so these properties come back empty, not null, when
            // SetTorrelioEntryJob stored NULL for blank data.
            job.PjlHeaderData = Convert.ToString(row["PJLHEADERDATA"]);

            job.pjlFooterData = Convert.ToString(row["PJLFOOTERDATA"]);

            // POWERBICONFIG holds the JSON that SetTorrelioEntryJob writes with
            // JsonConvert.SerializeObject, so reading and writing use the same Newtonsoft format.
            job.PowerBIConfig = JsonConvert.DeserializeObject<PowerBIConfig>(Convert.ToString(row["POWERBICONFIG"]));

            // JOBKEYRECEPCAO is the column SetTorrelioEntryJob fills from the trimmed JobKeyEntry.
            job.JobKeyEntry = Convert.ToString(row["JOBKEYRECEPCAO"]);

            // When Logo is null, the lifted comparison null > 0 is false and the lookup is
            // skipped. Ids of 0 or less are also left alone. A positive id replaces the partial
            // Logo with the full record from the logo service.
            if (job.Logo?.Id > 0)
            {
                job.Logo = _logoService.GetLogoById(job.Logo.Id);
            }

            return job;
        }

        /// <summary>
        /// CTe counterpart of the NFe method. It adds the portrait formulary from
        /// FORMULARYSETTINGSID and a landscape formulary from the decoded XMLConfig, and it has no
        /// PJL columns.
        /// </summary>
        public TorrelioEntryCTeJobVO FillTORRELIOEntryCTeJob(DataRow row, TorrelioEntryCTeJobVO job)
        {
            // The class-level FormularyService resolves the column's id. A NULL column leaves
            // FormularyCTe as the caller set it.
            if (!row.IsNull("FORMULARYSETTINGSID"))
            {
                job.FormularyCTe = FormularyService.FindCTeFormularyByCode(Convert.ToInt32(row["FORMULARYSETTINGSID"]));
            }

            if (!row.IsNull("ENTRYXML"))
            {
                DecodeEntryCTeDocumentsConfigFields(job, Convert.ToString(row["ENTRYXML"]));
            }

            // This step has to run after the ENTRYXML decode, because FormularyCTeLandscapeID
            // lives in the XMLConfig that the decode fills. The landscape formulary is loaded only
            // for a positive id.
            if (job.XMLConfig != null && job.XMLConfig.FormularyCTeLandscapeID > 0)
                job.FormularyCTeLandscape = FormularyService.FindCTeFormularyByCode(job.XMLConfig.FormularyCTeLandscapeID);

            IConfigService configService = (IConfigService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Config);
            ConfigContingencyVO configContingencyVO = configService.GetConfig<ConfigContingencyVO>(ParametersType.ParametersContingency);
            ConfigEntryDocumentsVO configEntryDocumentsVO = configService.GetConfig<ConfigEntryDocumentsVO>(ParametersType.ParametersEntryDocuments);
            // SVCRS and SVCSP connections follow the same rule as in the NFe method: a connection
            // already on the job is kept, and otherwise it is taken from the contingency config
            // only for a positive id.
            if (job.SVCRSConnection == null)
            {
                if (configContingencyVO != null && configContingencyVO.SVCRSConnectionID > 0)
                    job.SVCRSConnection = (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(configContingencyVO.SVCRSConnectionID);
            }

            if (job.SVCSPConnection == null)
            {
                if (configContingencyVO != null && configContingencyVO.SVCSPConnectionID > 0)
                    job.SVCSPConnection = (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(configContingencyVO.SVCSPConnectionID);
            }

            // The CTe job reads POWERBICONFIG like the NFe job. SetTorrelioEntryJob writes that
            // column for the EntryCTe kind as well.
            job.PowerBIConfig = JsonConvert.DeserializeObject<PowerBIConfig>(Convert.ToString(row["POWERBICONFIG"]));

            job.JobKeyEntry = Convert.ToString(row["JOBKEYRECEPCAO"]);

            if (job.Logo?.Id > 0)
            {
                job.Logo = _logoService.GetLogoById(job.Logo.Id);
            }

            return job;
        }

        /// <summary>
        /// CTeOS counterpart. It also resolves CTeDfeConnection, and it reads no POWERBICONFIG
        /// column, which matches the CTeOS UPDATE, since that statement does not write one.
        /// </summary>
        public TorrelioEntryCTeOSJobVO FillTORRELIOEntryCTeOSJob(DataRow row, TorrelioEntryCTeOSJobVO job)
        {
            if (!row.IsNull("FORMULARYSETTINGSID"))
            {
                // The formulary service here is a local fetched from ConnectorServiceFactory and
                // is scoped to this block. The landscape lookup further down uses the class-level
                // FormularyService.
                IFormularyService FormularyService = (IFormularyService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Formulary);
                job.FormularyCTeOS = FormularyService.FindCTeOSFormularyByCode(Convert.ToInt32(row["FORMULARYSETTINGSID"]));
            }
            if (!row.IsNull("ENTRYXML"))
            {
                DecodeEntryCTeOSDocumentsConfigFields(job, Convert.ToString(row["ENTRYXML"]));
            }

            // Runs after the ENTRYXML decode, since the landscape id comes from the XMLConfig
            // filled there.
            if (job.XMLConfig != null && job.XMLConfig.FormularyCTeOSLandscapeID > 0)
                job.FormularyCTeOSLandscape = FormularyService.FindCTeOSFormularyByCode(job.XMLConfig.FormularyCTeOSLandscapeID);

            IConfigService configService = (IConfigService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Config);
            ConfigContingencyVO configContingencyVO = configService.GetConfig<ConfigContingencyVO>(ParametersType.ParametersContingency);
            ConfigEntryDocumentsVO configEntryDocumentsVO = configService.GetConfig<ConfigEntryDocumentsVO>(ParametersType.ParametersEntryDocuments);
            // Unlike the contingency connections, the DFe connection id comes from the job's own
            // XMLConfig, and it is loaded whenever the property is null, with no positive-id test.
            if (job.CTeDfeConnection == null)
            {
                job.CTeDfeConnection = (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(job.XMLConfig.CTeConnectionDFeID);
            }

            if (job.SVCRSConnection == null)
            {
                if (configContingencyVO != null && configContingencyVO.SVCRSConnectionID > 0)
                    job.SVCRSConnection = (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(configContingencyVO.SVCRSConnectionID);
            }

            if (job.SVCSPConnection == null)
            {
                if (configContingencyVO != null && configContingencyVO.SVCSPConnectionID > 0)
                    job.SVCSPConnection = (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(configContingencyVO.SVCSPConnectionID);
            }

            job.JobKeyEntry = Convert.ToString(row["JOBKEYRECEPCAO"]);

            if (job.Logo?.Id > 0)
            {
                job.Logo = _logoService.GetLogoById(job.Logo.Id);
            }

            return job;
        }

        /// <summary>
        /// Builds a new MDFe job entirely from the row, unlike the other Fill methods, which enrich
        /// an object passed in. Each optional reference column is resolved only when it is not
        /// NULL, so a missing id leaves the property at its default.
        /// </summary>
        public TorrelioEntryMDFeJobVO FillTORRELIOEntryMDFeJob(DataRow row)
        {
            IDynamicFieldService dynamicFieldService = (IDynamicFieldService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DynamicField);

            TorrelioEntryMDFeJobVO job = new TorrelioEntryMDFeJobVO();

            job.id = Convert.ToInt32(row["ID"]);
            job.kind = Convert.ToInt16(row["KIND"]);
            job.jobName = Convert.ToString(row["JOBNAME"]);
            job.CertName = Convert.ToString(row["CERTNAME"]);
            job.FileIntegration = Convert.ToString(row["FILEINTEGRATION"]);
            // ProcessEvents is set to true for every MDFe job, whatever the row holds.
            job.ProcessEvents = true;

            if (!row.IsNull("MDFEFORMULARYSETTINGSID"))
            {
                IFormularyService FormularyService = (IFormularyService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Formulary);
                job.FormularyMDFe = FormularyService.FindMDFeFormularyByCode(Convert.ToInt32(row["MDFEFORMULARYSETTINGSID"]));
            }

            if (!row.IsNull("ENTRYEXECUTORID"))
            {
                int entryExecutorId = Convert.ToInt16(row["ENTRYEXECUTORID"]);
                job.EntryExecutor = new EntryExecutorServiceImpl().FindExecutorById(entryExecutorId);
                // The entry instance is looked up by the same executor id and attached only when
                // the executor itself was found. A missing executor leaves EntryExecutor null with
                // no instance lookup.
                if (job.EntryExecutor != null)
                {
                    job.EntryExecutor.EntryInstance = new EntryInstanceServiceImpl().FindEntryInstanceByExecutorId(entryExecutorId);
                }
            }

            if (!row.IsNull("DYNAMICFIELDID"))
            {
                job.DynamicField = dynamicFieldService.FindDynamicFieldByCode(Convert.ToInt32(row["DYNAMICFIELDID"]));
            }

            // The landscape dynamic field is loaded only for a positive DynamicFieldLandscapeId.
            if (job.DynamicFieldLandscapeId > 0)
                job.DynamicFieldLandscape = dynamicFieldService.FindDynamicFieldByCode(job.DynamicFieldLandscapeId);

            if (!row.IsNull("INTEGRATIONID"))
            {
                IIntegrationService integrationService = (IIntegrationService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Integration);
                // The integration id is read as Int64, matching the long Id that both Set methods
                // write.
                job.Integration = integrationService.GetIntegration(Convert.ToInt64(row["INTEGRATIONID"]));
            }

            if (!row.IsNull("EXPORTFILEFORMATID"))
            {
                IExportFileFormatService exportFileFormatService = (IExportFileFormatService)ServiceFactory.Instance.Factory.GetService(ServiceConst.ExportFileFormatService);
                // The export file format is looked up by a long id. The Set methods write
                // ExportFileFormat.Id back to EXPORTFILEFORMATID whenever the object is non-null.
                job.ExportFileFormat = exportFileFormatService.GetById(Convert.ToInt64(row["EXPORTFILEFORMATID"]));
            }

            // ENTRYXML holds the serialized XMLConfig written by SetTorrelioEntryMDFeJob. Decoding
            // it here must stay compatible with CoreUtil.Serialize there.
            if (!row.IsNull("ENTRYXML"))
                DecodeEntryDocumentsMDFeConfigFields(job, Convert.ToString(row["ENTRYXML"]));

            // The lower-case column name still finds the column, because DataRow name lookup
            // ignores case unless two columns differ only in case.
            if (!row.IsNull("inputconnectionid"))
                job.InputConnection = inputConnectionService.GetInputConnection(Convert.ToInt32(row["inputconnectionid"]));

            // CONFIGXML is decoded with no NULL check. Its writer is EncodeJobConfigXml in
            // SetTorrelioEntryMDFeJob.
            DecodeJobConfigXml(Convert.ToString(row["CONFIGXML"]), job);

            // Both formulary checks depend on XMLConfig, which is filled by the ENTRYXML decode
            // above. A positive PortraitFormularyMDFeID overrides the formulary loaded from
            // MDFEFORMULARYSETTINGSID. For example, a column value of 3 and a portrait id of 7
            // leave FormularyMDFe holding formulary 7.
            if (job.XMLConfig != null && job.XMLConfig.LandscapeFormularyMDFeID > 0)
                job.LandscapeFormularyMDFe = FormularyService.FindMDFeFormularyByCode(job.XMLConfig.LandscapeFormularyMDFeID);

            if (job.XMLConfig != null && job.XMLConfig.PortraitFormularyMDFeID > 0)
                job.FormularyMDFe = FormularyService.FindMDFeFormularyByCode(job.XMLConfig.PortraitFormularyMDFeID);

            // The logo reload follows both decodes, so it sees whatever Logo id they produced. A
            // null Logo, or an id of 0 or less, is left unchanged.
            if (job.Logo?.Id > 0)
            {
                job.Logo = _logoService.GetLogoById(job.Logo.Id);
            }

            // JOBKEY and ENCODETYPEID are optional. When they are NULL, JobKey and EncodeType keep
            // the values of a freshly built job.
            if (!row.IsNull("JOBKEY"))
                job.JobKey = Convert.ToString(row["JOBKEY"]);

            if (!row.IsNull("ENCODETYPEID"))
                job.EncodeType = (JobEncodeType)Convert.ToInt32(row["ENCODETYPEID"]);

            return job;
        }

        /// <summary>
        /// Returns NFe, CTe and CTeOS entry jobs only. Any other KIND is skipped, and because of
        /// the INNER JOIN, a job whose ENTRYEXECUTORID has no TBENTRYEXECUTOR row is not returned
        /// at all.
        /// </summary>
        public List<TorrelioEntryJobVO> FindAllTorrelioEntryJobs()
        {
            // FillTORRELIOEntryJob can read only the columns named here, including the executor
            // aliases ENTRYEXECUTORDID, EXECUTORNAME and EXECUTORPRIORITY.
            string lstText =
                @"SELECT JOB.ID, JOB.JOBNAME, JOB.KIND,
                         JOB.ENTRYEXECUTORID,
					     JOB.INPUTCONNECTIONID,
                         JOB.INTEGRATIONID,
                         JOB.FILEINTEGRATION,
					     JOB.NDDLINKCOMPONENTID,
                         JOB.FORMULARYSETTINGSID,
					     EE.ID AS ENTRYEXECUTORDID,
					     EE.NAME AS EXECUTORNAME,
					     EE.PRIORITY AS EXECUTORPRIORITY,
                         EE.ENTRYINSTANCEID,
                         JOB.USEERRORINTEGRATION,
					     JOB.CERTNAME,
					     JOB.JOBKEY,
                         JOB.IGNOREKEYCHANGES,
                         JOB.B2BBODYSUBJECTID,
                         JOB.B2BEMAILACCOUNTID,
                         JOB.ENCODETYPEID,
                         JOB.ENTRYXML,
                         JOB.CONFIGXML,
                         JOB.EXPORTFILEFORMATID,
                         JOB.POWERBICONFIG,
                         JOB.JOBKEYRECEPCAO
                    FROM TBNDDJOB JOB
              INNER JOIN TBENTRYEXECUTOR EE ON JOB.ENTRYEXECUTORID = EE.ID ";

            // The query runs inside the shared connection and transaction, and only the first
            // table of the returned DataSet is read.
            DataSet ds = DataBaseHelper.ExecuteDataSet((IDbConnection)dbConnection, (IDbTransaction)dbTransaction, CommandType.Text, lstText);
            List<TorrelioEntryJobVO> listJobs = new List<TorrelioEntryJobVO>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // KIND is stored as a number and cast straight to TorrelioJobType. The switch
                // lists the three kinds this method returns and falls through to break for the
                // rest.
                TorrelioJobType kind = (TorrelioJobType)Convert.ToInt16(row["KIND"]);
                switch (kind)
                {
                    case TorrelioJobType.EntryNFe:
                    case TorrelioJobType.EntryCTe:
                    case TorrelioJobType.EntryCTeOS:
                        listJobs.Add(FillTORRELIOEntryJob(row));
                        break;
                    default:
                        break;
                }
            }
            return listJobs;
        }

        /// <summary>
        /// Writes an NFe, CTe or CTeOS job back to its row by id. The statement is chosen by kind,
        /// and the parameters added below match its placeholders. NFe has no FORMULARYSETTINGSID
        /// but writes PJL header, footer and POWERBICONFIG. CTeOS has FORMULARYSETTINGSID and no
        /// POWERBICONFIG. The last branch has both.
        /// </summary>
        public void SetTorrelioEntryJob(TorrelioEntryJobVO objTorrelioEntryJob)
        {
            int iInputConnectionID = InitField.iNumberOpt;
            int iFormularyID = InitField.iNumberOpt;

            // kind is compared with each member's GetHashCode result. isNFSE is true only for
            // EntryCTe. Any kind that is neither NFe nor CTeOS takes the last statement and is
            // cast to TorrelioEntryCTeJobVO below.
            bool isNFE = objTorrelioEntryJob.kind == TorrelioJobType.EntryNFe.GetHashCode();
            bool isCTEOS = objTorrelioEntryJob.kind == TorrelioJobType.EntryCTeOS.GetHashCode();
            bool isNFSE = objTorrelioEntryJob.kind == TorrelioJobType.EntryCTe.GetHashCode();
            string lstText = string.Empty;

            if (isNFE)
            {
                lstText = @"UPDATE TBNDDJOB SET
                        JOBNAME = {0}JOBNAME,
                        KIND = {0}KIND,
                        FILEINTEGRATION = {0}FILEINTEGRATION,
                        INPUTCONNECTIONID = {0}INPUTCONNECTIONID,
                        INTEGRATIONID = {0}INTEGRATIONID,
                        USEERRORINTEGRATION = {0}USEERRORINTEGRATION,
                        DYNAMICFIELDID = {0}DYNAMICFIELDID,
                        CERTNAME = {0}CERTNAME,
                        JOBKEY = {0}JOBKEY,
                        ENCODETYPEID = {0}ENCODETYPEID,
                        B2BEMAILACCOUNTID = {0}B2BEMAILACCOUNTID,
                        B2BBODYSUBJECTID = {0}B2BBODYSUBJECTID,
                        IGNOREKEYCHANGES = {0}IGNOREKEYCHANGES,
                        ENTRYXML = {0}ENTRYXML,
                        CONFIGXML = {0}CONFIGXML,
                        EXPORTFILEFORMATID = {0}EXPORTFILEFORMATID,
                        PJLHEADERDATA = {0}PJLHEADERDATA,
                        PJLFOOTERDATA = {0}PJLFOOTERDATA,
                        POWERBICONFIG = {0}POWERBICONFIG,
                        JOBKEYRECEPCAO = {0}JOBKEYRECEPCAO
                    WHERE ID = {0}ID";
            } else if (isCTEOS)
            {
                lstText = @"UPDATE TBNDDJOB SET
                        JOBNAME = {0}JOBNAME,
                        KIND = {0}KIND,
                        FILEINTEGRATION = {0}FILEINTEGRATION,
                        INPUTCONNECTIONID = {0}INPUTCONNECTIONID,
                        INTEGRATIONID = {0}INTEGRATIONID,
                        USEERRORINTEGRATION = {0}USEERRORINTEGRATION,
                        FORMULARYSETTINGSID = {0}FORMULARYSETTINGSID,
                        DYNAMICFIELDID = {0}DYNAMICFIELDID,
                        CERTNAME = {0}CERTNAME,
                        JOBKEY = {0}JOBKEY,
                        ENCODETYPEID = {0}ENCODETYPEID,
                        B2BEMAILACCOUNTID = {0}B2BEMAILACCOUNTID,
                        B2BBODYSUBJECTID = {0}B2BBODYSUBJECTID,
                        IGNOREKEYCHANGES = {0}IGNOREKEYCHANGES,
                        ENTRYXML = {0}ENTRYXML,
                        CONFIGXML = {0}CONFIGXML,
                        EXPORTFILEFORMATID = {0}EXPORTFILEFORMATID,
                        JOBKEYRECEPCAO = {0}JOBKEYRECEPCAO
                    WHERE ID = {0}ID";
            } else
            {
                lstText = @"UPDATE TBNDDJOB SET
                        JOBNAME = {0}JOBNAME,
                        KIND = {0}KIND,
                        FILEINTEGRATION = {0}FILEINTEGRATION,
                        INPUTCONNECTIONID = {0}INPUTCONNECTIONID,
                        INTEGRATIONID = {0}INTEGRATIONID,
                        USEERRORINTEGRATION = {0}USEERRORINTEGRATION,
                        FORMULARYSETTINGSID = {0}FORMULARYSETTINGSID,
                        DYNAMICFIELDID = {0}DYNAMICFIELDID,
                        CERTNAME = {0}CERTNAME,
                        JOBKEY = {0}JOBKEY,
                        ENCODETYPEID = {0}ENCODETYPEID,
                        B2BEMAILACCOUNTID = {0}B2BEMAILACCOUNTID,
                        B2BBODYSUBJECTID = {0}B2BBODYSUBJECTID,
                        IGNOREKEYCHANGES = {0}IGNOREKEYCHANGES,
                        ENTRYXML = {0}ENTRYXML,
                        CONFIGXML = {0}CONFIGXML,
                        EXPORTFILEFORMATID = {0}EXPORTFILEFORMATID,
                        POWERBICONFIG = {0}POWERBICONFIG,
                        JOBKEYRECEPCAO = {0}JOBKEYRECEPCAO
                    WHERE ID = {0}ID";
            }

            // {0} becomes the provider's parameter prefix. With a prefix of "@", "{0}JOBNAME"
            // turns into "@JOBNAME" and "ID = {0}ID" into "ID = @ID". The names passed to Add
            // below carry no prefix.
            lstText = string.Format(lstText, dbProvider.DBParameterPrefix());

            DataBaseParameters objDataBaseParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            objDataBaseParameters.Add("JOBNAME", objTorrelioEntryJob.jobName);

            // A negative kind is written as NULL, and 0 or above is written as is.
            if (objTorrelioEntryJob.kind > -1)
                objDataBaseParameters.Add("KIND", objTorrelioEntryJob.kind);
            else
                objDataBaseParameters.Add("KIND", DBNull.Value);

            // Both null and empty FileIntegration are stored as NULL.
            if (!string.IsNullOrEmpty(objTorrelioEntryJob.FileIntegration))
                objDataBaseParameters.Add("FILEINTEGRATION", objTorrelioEntryJob.FileIntegration);
            else
                objDataBaseParameters.Add("FILEINTEGRATION", DBNull.Value);

            // The id stays at InitField.iNumberOpt unless a connection is set. Only a positive id
            // is written; anything else becomes NULL.
            if (objTorrelioEntryJob.InputConnection != null)
                iInputConnectionID = objTorrelioEntryJob.InputConnection.id;

            if (iInputConnectionID > 0)
                objDataBaseParameters.Add("INPUTCONNECTIONID", iInputConnectionID);
            else
                objDataBaseParameters.Add("INPUTCONNECTIONID", DBNull.Value);

            // With no integration the id is 0. Any id of 0 or less is stored as NULL.
            long integrationId = objTorrelioEntryJob.Integration != null ? objTorrelioEntryJob.Integration.Id : 0;
            if (integrationId > 0)
                objDataBaseParameters.Add("INTEGRATIONID", integrationId);
            else
                objDataBaseParameters.Add("INTEGRATIONID", DBNull.Value);

            // Booleans are stored as 1 or 0.
            objDataBaseParameters.Add("USEERRORINTEGRATION", (objTorrelioEntryJob.UseErrorIntegration ? 1 : 0));

            // FORMULARYSETTINGSID is bound only for kinds other than NFe, because the NFe UPDATE
            // has no such placeholder. The cast picks the VO type that matches the kind, and a
            // missing or non-positive formulary id becomes NULL.
            if (!isNFE)
            {
                if (isCTEOS)
                {
                    TorrelioEntryCTeOSJobVO objTorrelioEntryCTeOSJob = (TorrelioEntryCTeOSJobVO)objTorrelioEntryJob;
                    iFormularyID = objTorrelioEntryCTeOSJob.FormularyCTeOS != null ? objTorrelioEntryCTeOSJob.FormularyCTeOS.Id : 0;
                    if (iFormularyID > 0)
                        objDataBaseParameters.Add("FORMULARYSETTINGSID", iFormularyID);
                    else
                        objDataBaseParameters.Add("FORMULARYSETTINGSID", DBNull.Value);
                } else
                {
                    TorrelioEntryCTeJobVO objTorrelioEntryCTeJob = (TorrelioEntryCTeJobVO)objTorrelioEntryJob;
                    iFormularyID = objTorrelioEntryCTeJob.FormularyCTe != null ? objTorrelioEntryCTeJob.FormularyCTe.Id : 0;
                    if (iFormularyID > 0)
                        objDataBaseParameters.Add("FORMULARYSETTINGSID", iFormularyID);
                    else
                        objDataBaseParameters.Add("FORMULARYSETTINGSID", DBNull.Value);
                }
            }

            // A null DynamicField, or an ID of 0 or less, is stored as NULL.
            int iDynamicFieldID = objTorrelioEntryJob.DynamicField != null ? objTorrelioEntryJob.DynamicField.ID : 0;
            if (iDynamicFieldID > 0)
                objDataBaseParameters.Add("DYNAMICFIELDID", iDynamicFieldID);
            else
                objDataBaseParameters.Add("DYNAMICFIELDID", DBNull.Value);

            objDataBaseParameters.Add("CERTNAME", objTorrelioEntryJob.CertName);

            // JobKey is trimmed before storing, so " K1 " is saved as "K1".
            objDataBaseParameters.Add("JOBKEY", objTorrelioEntryJob.JobKey.Trim());
            // EncodeType is written as its GetHashCode result.
            objDataBaseParameters.Add("ENCODETYPEID", objTorrelioEntryJob.EncodeType.GetHashCode());

            // B2B ids are written only when positive and NULL otherwise. The object cast gives
            // both arms of the conditional one type.
            objDataBaseParameters.Add("B2BEMAILACCOUNTID",
                objTorrelioEntryJob.B2BEmailAccountId > 0 ? objTorrelioEntryJob.B2BEmailAccountId : (object)DBNull.Value);

            objDataBaseParameters.Add("B2BBODYSUBJECTID",
                objTorrelioEntryJob.B2BBodySubjectId > 0 ? objTorrelioEntryJob.B2BBodySubjectId : (object)DBNull.Value);

            objDataBaseParameters.Add("IGNOREKEYCHANGES", (objTorrelioEntryJob.IgnoreAccessKeyChanges ? 1 : 0));

            // ENTRYXML uses the kind-specific encoder. Each one has a Decode counterpart that the
            // Fill methods call, so a format change must be made on both sides.
            if (isNFE)
            {
                TorrelioEntryNFeJobVO objTorrelioEntryNFeJob = (TorrelioEntryNFeJobVO)objTorrelioEntryJob;
                objDataBaseParameters.Add("ENTRYXML", EncodeEntryNFeDocumentsConfigFields(objTorrelioEntryNFeJob));
            } else if (isCTEOS)
            {
                TorrelioEntryCTeOSJobVO objTorrelioEntryCTeOSJob = (TorrelioEntryCTeOSJobVO)objTorrelioEntryJob;
                objDataBaseParameters.Add("ENTRYXML", EncodeEntryCTeOSDocumentsConfigFields(objTorrelioEntryCTeOSJob));
            } else
            {
                TorrelioEntryCTeJobVO objTorrelioEntryCTeJob = (TorrelioEntryCTeJobVO)objTorrelioEntryJob;
                objDataBaseParameters.Add("ENTRYXML", EncodeEntryCTeDocumentsConfigFields(objTorrelioEntryCTeJob));
            }

            // CONFIGXML is encoded the same way for every kind.
            objDataBaseParameters.Add("CONFIGXML", EncodeJobConfigXml(objTorrelioEntryJob));

            // A null ExportFileFormat is stored as NULL. Otherwise its Id is written with no
            // positive-id test.
            objDataBaseParameters.Add("EXPORTFILEFORMATID", objTorrelioEntryJob.ExportFileFormat == null ? DBNull.Value : (object)objTorrelioEntryJob.ExportFileFormat.Id);

            if (isNFE)
            {
                TorrelioEntryNFeJobVO objTorrelioEntryNFeJob = (TorrelioEntryNFeJobVO)objTorrelioEntryJob;

                // Null or whitespace-only PJL data is stored as NULL, which
                // FillTORRELIOEntryNFeJob reads back as an empty string.
                objDataBaseParameters.Add("PJLHEADERDATA", string.IsNullOrWhiteSpace(objTorrelioEntryJob.PjlHeaderData) ? DBNull.Value : (object)objTorrelioEntryJob.PjlHeaderData);
                objDataBaseParameters.Add("PJLFOOTERDATA", string.IsNullOrWhiteSpace(objTorrelioEntryJob.pjlFooterData) ? DBNull.Value : (object)objTorrelioEntryJob.pjlFooterData);
                // PowerBIConfig is serialized with JsonConvert, the library
                // FillTORRELIOEntryNFeJob and FillTORRELIOEntryCTeJob use to deserialize it. A
                // null config is stored as NULL.
                if (objTorrelioEntryNFeJob.PowerBIConfig != null)
                {
                    string json = JsonConvert.SerializeObject(objTorrelioEntryNFeJob.PowerBIConfig);
                    objDataBaseParameters.Add("POWERBICONFIG", json);
                } else
                    objDataBaseParameters.Add("POWERBICONFIG", DBNull.Value);
            }

            // Because isNFSE holds only for EntryCTe, CTe jobs bind POWERBICONFIG here as well.
            // CTeOS binds none, matching its statement.
            if (isNFSE)
            {
                TorrelioEntryCTeJobVO objTorrelioEntryNFeJob = (TorrelioEntryCTeJobVO)objTorrelioEntryJob;
                if (objTorrelioEntryNFeJob.PowerBIConfig != null)
                {
                    string json = JsonConvert.SerializeObject(objTorrelioEntryNFeJob.PowerBIConfig);
                    objDataBaseParameters.Add("POWERBICONFIG", json);
                } else
                    objDataBaseParameters.Add("POWERBICONFIG", DBNull.Value);
            }

            // JobKeyEntry is trimmed like JobKey and stored in JOBKEYRECEPCAO.
            objDataBaseParameters.Add("JOBKEYRECEPCAO", objTorrelioEntryJob.JobKeyEntry.Trim());

            // ID is the WHERE key. An id that matches no row leaves the table unchanged.
            objDataBaseParameters.Add("ID", objTorrelioEntryJob.id);

            DataBaseHelper.ExecuteNonQuery((IDbConnection)dbConnection, (IDbTransaction)dbTransaction, CommandType.Text,
                lstText, objDataBaseParameters, false);

        }

        /// <summary>
        /// The MDFe update uses its own column list. The parameter rules differ slightly from
        /// SetTorrelioEntryJob, as noted below.
        /// </summary>
        public void SetTorrelioEntryMDFeJob(TorrelioEntryMDFeJobVO job)
        {
            // This statement writes MDFEFORMULARYSETTINGSID instead of FORMULARYSETTINGSID. It has
            // no USEERRORINTEGRATION, B2B, IGNOREKEYCHANGES, PJL, POWERBICONFIG or JOBKEYRECEPCAO
            // column, so an MDFe update leaves those columns holding what they held before.
            string lstText =
@"UPDATE TBNDDJOB SET
                        JOBNAME = {0}JOBNAME,
                        KIND = {0}KIND,
                        FILEINTEGRATION = {0}FILEINTEGRATION,
                        INTEGRATIONID = {0}INTEGRATIONID,
                        MDFEFORMULARYSETTINGSID = {0}MDFEFORMULARYSETTINGSID,
                        DYNAMICFIELDID = {0}DYNAMICFIELDID,
                        CERTNAME = {0}CERTNAME,
                        ENTRYXML = {0}ENTRYXML,
                        CONFIGXML = {0}CONFIGXML,
                        EXPORTFILEFORMATID = {0}EXPORTFILEFORMATID,
                        JOBKEY = {0}JOBKEY,
                        ENCODETYPEID = {0}ENCODETYPEID,
                        INPUTCONNECTIONID = {0}INPUTCONNECTIONID
                    WHERE ID = {0}ID";

            // As in SetTorrelioEntryJob, the provider prefix replaces {0} before any parameter is
            // bound.
            lstText = string.Format(lstText, dbProvider.DBParameterPrefix());

            DataBaseParameters objDataBaseParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            objDataBaseParameters.Add("JOBNAME", job.jobName);

            // Same NULL rules as SetTorrelioEntryJob: a negative kind, and an empty or null
            // FileIntegration, are stored as NULL.
            if (job.kind > -1)
                objDataBaseParameters.Add("KIND", job.kind);
            else
                objDataBaseParameters.Add("KIND", DBNull.Value);

            if (!string.IsNullOrEmpty(job.FileIntegration))
                objDataBaseParameters.Add("FILEINTEGRATION", job.FileIntegration);
            else
                objDataBaseParameters.Add("FILEINTEGRATION", DBNull.Value);

            // An integration id of 0 or less is stored as NULL.
            long integrationId = job.Integration != null ? job.Integration.Id : 0;
            if (integrationId > 0)
                objDataBaseParameters.Add("INTEGRATIONID", integrationId);
            else
                objDataBaseParameters.Add("INTEGRATIONID", DBNull.Value);

            // FormularyMDFe may hold the portrait formulary that FillTORRELIOEntryMDFeJob took
            // from XMLConfig, so the id stored here can be that portrait id. A missing or
            // non-positive id becomes NULL.
            int iFormularyID = job.FormularyMDFe != null ? job.FormularyMDFe.Id : 0;
            if (iFormularyID > 0)
                objDataBaseParameters.Add("MDFEFORMULARYSETTINGSID", iFormularyID);
            else
                objDataBaseParameters.Add("MDFEFORMULARYSETTINGSID", DBNull.Value);

            // A null DynamicField, or an ID of 0 or less, is stored as NULL.
            int iDynamicFieldID = job.DynamicField != null ? job.DynamicField.ID : 0;
            if (iDynamicFieldID > 0)
                objDataBaseParameters.Add("DYNAMICFIELDID", iDynamicFieldID);
            else
                objDataBaseParameters.Add("DYNAMICFIELDID", DBNull.Value);

            objDataBaseParameters.Add("CERTNAME", job.CertName);

            // Other kinds use their Encode…DocumentsConfigFields helpers, but the MDFe ENTRYXML is
            // the whole XMLConfig passed through CoreUtil.Serialize.
            objDataBaseParameters.Add("ENTRYXML", CoreUtil.Serialize(job.XMLConfig));

            // CONFIGXML is decoded by DecodeJobConfigXml in FillTORRELIOEntryMDFeJob.
            objDataBaseParameters.Add("CONFIGXML", EncodeJobConfigXml(job));

            // A null ExportFileFormat is stored as NULL, and otherwise its Id is written as is.
            objDataBaseParameters.Add("EXPORTFILEFORMATID", job.ExportFileFormat == null ? DBNull.Value : (object)job.ExportFileFormat.Id);

            // Unlike SetTorrelioEntryJob, JobKey is stored without trimming. A null value is
            // passed to Add as it is.
            objDataBaseParameters.Add("JOBKEY", job.JobKey);
            // EncodeType is stored as its integer value, which is the value
            // FillTORRELIOEntryMDFeJob casts back.
            objDataBaseParameters.Add("ENCODETYPEID", Convert.ToInt32(job.EncodeType));
            // Unlike SetTorrelioEntryJob, any non-null connection writes its id with no
            // positive-id test.
            if (job.InputConnection != null)
                objDataBaseParameters.Add("INPUTCONNECTIONID", job.InputConnection.id);
            else
                objDataBaseParameters.Add("INPUTCONNECTIONID", DBNull.Value);

            // ID is the WHERE key, so a job id with no matching row updates nothing.
            objDataBaseParameters.Add("ID", job.id);

            DataBaseHelper.ExecuteNonQuery((IDbConnection)dbConnection, (IDbTransaction)dbTransaction, CommandType.Text,
                lstText, objDataBaseParameters, false);
        }

    }
}
