/*
 * Inserts entry jobs as rows of TBNDDJOB and reads back the stored MDF-e entry configuration.
 * AddTorrelioEntryJob picks one of three INSERT shapes from the job's kind and fills the matching
 * parameters, writing NULL for missing references and for ids that are not positive. It runs the
 * insert, reads the new identity, and then inserts the job's forms. AddTorrelioEntryMDFeJob does
 * the same with one fixed statement for MDF-e jobs, but adds no forms.
 * DecodeEntryDocumentsMDFeConfigFields reverses the ENTRYXML written by the MDF-e insert, turning
 * stored ids into connection objects. Every insert and identity read uses the class's dbConnection
 * and dbTransaction.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using System;
using System.Data;
using JalvaTec.Services.Business.InputConnection;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO
    {
        #region AddTorrelioEntryJob

        /// <summary>
        /// Adciona um novo job de entrada de NFe com o sistema EntryDocument
        /// </summary>
        public virtual int AddTorrelioEntryJob(TorrelioEntryJobVO objEntryTorrelioJob)
        {
            // Both ids start at the InitField default and are replaced only when the related
            // object is present. The checks below write an id only when it is positive, so a
            // missing object or an id of zero or less is stored as NULL.
            long lngIntegrationID = InitField.iNumberOpt;
            int iInputConnectioId = InitField.iNumberOpt;

            if (objEntryTorrelioJob.Integration != null)
                lngIntegrationID = objEntryTorrelioJob.Integration.Id;

            // For an int-backed enum, GetHashCode returns the member's numeric value, so kind is
            // compared with the enum's numbers. Only EntryNFe and EntryCTeOS get their own SQL and
            // parameters, and every other kind takes the third branch.
            bool isCTeJob = objEntryTorrelioJob.kind == TorrelioJobType.EntryNFe.GetHashCode();
            bool isCTeOsJob = objEntryTorrelioJob.kind == TorrelioJobType.EntryCTeOS.GetHashCode();
            var dbPrefixo = dbProvider.DBParameterPrefix();

            string strCmd;

            // The three statements differ only in optional columns. The EntryNFe one has
            // POWERBICONFIG and both PJL columns but no FORMULARYSETTINGSID. The EntryCTeOS one
            // has FORMULARYSETTINGSID but no POWERBICONFIG. The last one has both. A column added
            // to one statement needs its parameter added in the same branch below.
            if (isCTeJob)
            {
                strCmd = @"INSERT INTO TBNDDJOB (JOBNAME, INPUTCONNECTIONID, FILEINTEGRATION, INTEGRATIONID, USEERRORINTEGRATION, CERTNAME, JOBKEY, KIND, ENCODETYPEID,
                           B2BEMAILACCOUNTID, B2BBODYSUBJECTID, IGNOREKEYCHANGES, ENTRYXML, POWERBICONFIG, CONFIGXML, DYNAMICFIELDID, ENTRYEXECUTORID, EXPORTFILEFORMATID, PJLHEADERDATA, PJLFOOTERDATA, USESYNCWS, JOBKEYRECEPCAO) VALUES({0}JOBNAME, {0}INPUTCONNECTIONID, {0}FILEINTEGRATION, {0}INTEGRATIONID,
                           {0}USEERRORINTEGRATION, {0}CERTNAME, {0}JOBKEY, {0}KIND, {0}ENCODETYPEID, {0}B2BEMAILACCOUNTID, {0}B2BBODYSUBJECTID, {0}IGNOREKEYCHANGES, {0}ENTRYXML, {0}POWERBICONFIG,
                           {0}CONFIGXML, {0}DYNAMICFIELDID, {0}ENTRYEXECUTORID, {0}EXPORTFILEFORMATID, {0}PJLHEADERDATA, {0}PJLFOOTERDATA, {0}USESYNCWS, {0}JOBKEYRECEPCAO)";
            }
            else if (isCTeOsJob)
            {
                strCmd = @"INSERT INTO TBNDDJOB (JOBNAME, INPUTCONNECTIONID, FILEINTEGRATION, INTEGRATIONID, USEERRORINTEGRATION, CERTNAME, JOBKEY, KIND, ENCODETYPEID,
                           B2BEMAILACCOUNTID, B2BBODYSUBJECTID, IGNOREKEYCHANGES, ENTRYXML, FORMULARYSETTINGSID, CONFIGXML, DYNAMICFIELDID, ENTRYEXECUTORID, EXPORTFILEFORMATID, USESYNCWS, JOBKEYRECEPCAO) VALUES({0}JOBNAME, {0}INPUTCONNECTIONID, {0}FILEINTEGRATION, {0}INTEGRATIONID,
                           {0}USEERRORINTEGRATION, {0}CERTNAME, {0}JOBKEY, {0}KIND, {0}ENCODETYPEID, {0}B2BEMAILACCOUNTID, {0}B2BBODYSUBJECTID, {0}IGNOREKEYCHANGES,
                           {0}ENTRYXML, {0}FORMULARYSETTINGSID, {0}CONFIGXML, {0}DYNAMICFIELDID, {0}ENTRYEXECUTORID, {0}EXPORTFILEFORMATID, {0}USESYNCWS, {0}JOBKEYRECEPCAO)";
            }
            else
            {
                strCmd = @"INSERT INTO TBNDDJOB (JOBNAME, INPUTCONNECTIONID, FILEINTEGRATION, INTEGRATIONID, USEERRORINTEGRATION, CERTNAME, JOBKEY, KIND, ENCODETYPEID,
                           B2BEMAILACCOUNTID, B2BBODYSUBJECTID, IGNOREKEYCHANGES, ENTRYXML, FORMULARYSETTINGSID, POWERBICONFIG, CONFIGXML, DYNAMICFIELDID, ENTRYEXECUTORID, EXPORTFILEFORMATID, USESYNCWS, JOBKEYRECEPCAO) VALUES({0}JOBNAME, {0}INPUTCONNECTIONID, {0}FILEINTEGRATION, {0}INTEGRATIONID,
                           {0}USEERRORINTEGRATION, {0}CERTNAME, {0}JOBKEY, {0}KIND, {0}ENCODETYPEID, {0}B2BEMAILACCOUNTID, {0}B2BBODYSUBJECTID, {0}IGNOREKEYCHANGES,
                           {0}ENTRYXML, {0}FORMULARYSETTINGSID, {0}POWERBICONFIG, {0}CONFIGXML, {0}DYNAMICFIELDID, {0}ENTRYEXECUTORID, {0}EXPORTFILEFORMATID, {0}USESYNCWS, {0}JOBKEYRECEPCAO)";
            }

            // Each {0} becomes the parameter prefix of the database that dbProvider targets, so
            // one SQL text serves every provider.
            strCmd = string.Format(strCmd, dbPrefixo);

            // Parameters are added in the column order of the chosen statement, and the
            // branch-specific ones are added at the matching points.
            DataBaseParameters objListParam = new DataBaseParameters(DatabaseContext.Instance.Provider);
            objListParam.Add("JOBNAME", objEntryTorrelioJob.jobName);

            if (objEntryTorrelioJob.InputConnection is not null)
                iInputConnectioId = objEntryTorrelioJob.InputConnection.id;

            if (iInputConnectioId > 0)
                objListParam.Add("INPUTCONNECTIONID", iInputConnectioId);
            else
                objListParam.Add("INPUTCONNECTIONID", DBNull.Value);

            // FILEINTEGRATION, CERTNAME and KIND are passed as given, with no mapping to NULL.
            objListParam.Add("FILEINTEGRATION", objEntryTorrelioJob.FileIntegration);
            if (lngIntegrationID > 0)
                objListParam.Add("INTEGRATIONID", lngIntegrationID);
            else
                objListParam.Add("INTEGRATIONID", DBNull.Value);

            // Boolean flags are stored as the integers 1 and 0.
            objListParam.Add("USEERRORINTEGRATION", objEntryTorrelioJob.UseErrorIntegration ? 1 : 0);
            objListParam.Add("CERTNAME", objEntryTorrelioJob.CertName);
            // Trim strips surrounding whitespace, and ?. lets a null key pass through as null
            // instead of throwing.
            objListParam.Add("JOBKEY", objEntryTorrelioJob.JobKey?.Trim());
            objListParam.Add("KIND", objEntryTorrelioJob.kind);
            // GetHashCode turns the enum into its numeric value, as it does for kind.
            objListParam.Add("ENCODETYPEID", objEntryTorrelioJob.EncodeType.GetHashCode());

            if (objEntryTorrelioJob.B2BEmailAccountId > 0)
                objListParam.Add("B2BEMAILACCOUNTID", objEntryTorrelioJob.B2BEmailAccountId);
            else
                objListParam.Add("B2BEMAILACCOUNTID", DBNull.Value);

            if (objEntryTorrelioJob.B2BBodySubjectId > 0)
                objListParam.Add("B2BBODYSUBJECTID", objEntryTorrelioJob.B2BBodySubjectId);
            else
                objListParam.Add("B2BBODYSUBJECTID", DBNull.Value);

            objListParam.Add("IGNOREKEYCHANGES", objEntryTorrelioJob.IgnoreAccessKeyChanges ? 1 : 0);

            if (isCTeJob)
            {
                // The cast throws InvalidCastException unless the object really is a
                // TorrelioEntryNFeJobVO. ENTRYXML for this kind comes from
                // EncodeEntryNFeDocumentsConfigFields.
                TorrelioEntryNFeJobVO objEntryCTeTorrelioJob = (TorrelioEntryNFeJobVO)objEntryTorrelioJob;
                objListParam.Add("ENTRYXML", EncodeEntryNFeDocumentsConfigFields(objEntryCTeTorrelioJob));
                if (objEntryCTeTorrelioJob.PowerBIConfig is not null)
                {
                    // The Power BI settings are stored as JSON text produced by Newtonsoft with
                    // default settings, and a null config becomes NULL.
                    var serializedObject = Newtonsoft.Json.JsonConvert.SerializeObject(objEntryCTeTorrelioJob.PowerBIConfig);
                    objListParam.Add("POWERBICONFIG", serializedObject);
                }
                else
                    objListParam.Add("POWERBICONFIG", DBNull.Value);
            }
            else if (isCTeOsJob)
            {
                TorrelioEntryCTeOSJobVO objEntryCTeOSTorrelioJob = (TorrelioEntryCTeOSJobVO)objEntryTorrelioJob;
                objListParam.Add("ENTRYXML", EncodeEntryCTeOSDocumentsConfigFields(objEntryCTeOSTorrelioJob));

                // The form settings id is written only when the CTe-OS form exists and its Id is
                // positive.
                if (objEntryCTeOSTorrelioJob.FormularyCTeOS is not null && objEntryCTeOSTorrelioJob.FormularyCTeOS.Id > 0)
                    objListParam.Add("FORMULARYSETTINGSID", objEntryCTeOSTorrelioJob.FormularyCTeOS.Id);
                else
                    objListParam.Add("FORMULARYSETTINGSID", DBNull.Value);
            }
            else
            {
                // Any kind other than the two checked above lands here. The cast throws
                // InvalidCastException unless the object is an TorrelioEntryCTeJobVO.
                TorrelioEntryCTeJobVO objEntryCTeJobEntry = (TorrelioEntryCTeJobVO)objEntryTorrelioJob;
                objListParam.Add("ENTRYXML", EncodeEntryCTeDocumentsConfigFields(objEntryCTeJobEntry));

                if (objEntryCTeJobEntry.FormularyCTe is not null && objEntryCTeJobEntry.FormularyCTe.Id > 0)
                    objListParam.Add("FORMULARYSETTINGSID", objEntryCTeJobEntry.FormularyCTe.Id);
                else
                    objListParam.Add("FORMULARYSETTINGSID", DBNull.Value);

                if (objEntryCTeJobEntry.PowerBIConfig is not null)
                {
                    var serializedObject = Newtonsoft.Json.JsonConvert.SerializeObject(objEntryCTeJobEntry.PowerBIConfig);
                    objListParam.Add("POWERBICONFIG", serializedObject);
                }
                else
                    objListParam.Add("POWERBICONFIG", DBNull.Value);
            }

            // CONFIGXML is built from the base job for every kind, after the kind-specific
            // ENTRYXML.
            objListParam.Add("CONFIGXML", EncodeJobConfigXml(objEntryTorrelioJob));

            if (objEntryTorrelioJob.DynamicField is not null && objEntryTorrelioJob.DynamicField.ID > 0)
                objListParam.Add("DYNAMICFIELDID", objEntryTorrelioJob.DynamicField.ID);
            else
                objListParam.Add("DYNAMICFIELDID", DBNull.Value);

            if (objEntryTorrelioJob.EntryExecutor is not null && objEntryTorrelioJob.EntryExecutor.id > 0)
                objListParam.Add("ENTRYEXECUTORID", objEntryTorrelioJob.EntryExecutor.id);
            else
                objListParam.Add("ENTRYEXECUTORID", DBNull.Value);

            // Unlike the other references, only a null ExportFileFormat gives NULL, and an Id of
            // zero or below is written as it is.
            objListParam.Add("EXPORTFILEFORMATID", objEntryTorrelioJob.ExportFileFormat is null ? DBNull.Value : objEntryTorrelioJob.ExportFileFormat.Id);

            if (isCTeJob)
            {
                TorrelioEntryNFeJobVO objEntryCTeTorrelioJob = (TorrelioEntryNFeJobVO)objEntryTorrelioJob;
                // This applies only to EntryNFe jobs. Null, empty or whitespace-only PJL text
                // becomes NULL, and the values are read from the base object.
                objListParam.Add("PJLHEADERDATA", string.IsNullOrWhiteSpace(objEntryTorrelioJob.PjlHeaderData) ? DBNull.Value : objEntryTorrelioJob.PjlHeaderData);
                objListParam.Add("PJLFOOTERDATA", string.IsNullOrWhiteSpace(objEntryTorrelioJob.pjlFooterData) ? DBNull.Value : objEntryTorrelioJob.pjlFooterData);
            }

            objListParam.Add("USESYNCWS", objEntryTorrelioJob.UseSyncWS ? 1 : 0);
            objListParam.Add("JOBKEYRECEPCAO", objEntryTorrelioJob.JobKeyEntry?.Trim());

            // The insert and GetIdentity share the same connection and transaction, which keeps
            // the identity lookup together with this insert. The result is cast to int and stored
            // on the VO before any form is added.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strCmd, objListParam, false);
            objEntryTorrelioJob.id = (int)dbProvider.GetIdentity("TBNDDJOB", dbConnection, dbTransaction);

            // Only top-level forms are inserted here, each followed by its direct Formularies. A
            // form with a ParentFormulary is skipped and is inserted only through its parent's
            // list. Example: the list [A, B], where A.Formularies is [B] and B's parent is A,
            // inserts A, then B, and then skips B, so each form is inserted once. A null Formulary
            // list throws at the foreach.
            foreach (FormularyVO eachFormulary in objEntryTorrelioJob.Formulary)
            {
                if (eachFormulary.ParentFormulary == null)
                {
                    eachFormulary.Id = AddFormulary(eachFormulary);
                    foreach (FormularyVO eachSubFormulary in eachFormulary.Formularies)
                        eachSubFormulary.Id = AddFormulary(eachSubFormulary);
                }
            }

            // The same id is also left on objEntryTorrelioJob.id for the caller.
            return objEntryTorrelioJob.id;
        }

        /// <summary>
        /// Configura Job de Entrada de MDF-e
        /// </summary>
        public virtual int AddTorrelioEntryMDFeJob(TorrelioEntryMDFeJobVO job)
        {
            long integrationID = JalvaTec.eForms.VO.Util.InitField.iNumberOpt;
            int inputConnectioId = JalvaTec.eForms.VO.Util.InitField.iNumberOpt;

            if (job.Integration != null)
                integrationID = job.Integration.Id;

            // This one statement serves every MDF-e job. It has MDFEFORMULARYSETTINGSID and no
            // USEERRORINTEGRATION, B2B, IGNOREKEYCHANGES, POWERBICONFIG, USESYNCWS or
            // JOBKEYRECEPCAO columns.
            string strCmd = @"INSERT INTO TBNDDJOB (JOBNAME, FILEINTEGRATION, INTEGRATIONID, CERTNAME, JOBKEY, ENCODETYPEID, KIND, DYNAMICFIELDID, ENTRYXML, MDFEFORMULARYSETTINGSID, CONFIGXML, ENTRYEXECUTORID, EXPORTFILEFORMATID, INPUTCONNECTIONID) 
                           VALUES({0}JOBNAME, {0}FILEINTEGRATION, {0}INTEGRATIONID, {0}CERTNAME, {0}JOBKEY, {0}ENCODETYPEID, {0}KIND, {0}DYNAMICFIELDID, {0}ENTRYXML, {0}MDFEFORMULARYSETTINGSID, {0}CONFIGXML, {0}ENTRYEXECUTORID, {0}EXPORTFILEFORMATID, {0}INPUTCONNECTIONID)";
            strCmd = String.Format(strCmd, dbProvider.DBParameterPrefix());

            // Here the parameters are not added in column order, since JOBKEY, ENCODETYPEID and
            // INPUTCONNECTIONID come last. Each one is added under the name of its placeholder.
            DataBaseParameters objListParam = new DataBaseParameters(DatabaseContext.Instance.Provider);
            objListParam.Add("JOBNAME", job.jobName);
            objListParam.Add("FILEINTEGRATION", job.FileIntegration);

            if (integrationID > 0)
                objListParam.Add("INTEGRATIONID", integrationID);
            else
                objListParam.Add("INTEGRATIONID", DBNull.Value);

            objListParam.Add("CERTNAME", job.CertName);
            objListParam.Add("KIND", job.kind);

            if (job.DynamicField != null && job.DynamicField.ID > 0)
                objListParam.Add("DYNAMICFIELDID", job.DynamicField.ID);
            else
                objListParam.Add("DYNAMICFIELDID", DBNull.Value);

            // XMLConfig is serialized as it is, and this is the text that
            // DecodeEntryDocumentsMDFeConfigFields later reads back.
            objListParam.Add("ENTRYXML", CoreUtil.Serialize(job.XMLConfig));

            if (job.FormularyMDFe != null && job.FormularyMDFe.Id > 0)
                objListParam.Add("MDFEFORMULARYSETTINGSID", job.FormularyMDFe.Id);
            else
                objListParam.Add("MDFEFORMULARYSETTINGSID", DBNull.Value);

            objListParam.Add("CONFIGXML", EncodeJobConfigXml(job));

            if (job.EntryExecutor != null && job.EntryExecutor.id > 0)
                objListParam.Add("ENTRYEXECUTORID", job.EntryExecutor.id);
            else
                objListParam.Add("ENTRYEXECUTORID", DBNull.Value);

            objListParam.Add("EXPORTFILEFORMATID", job.ExportFileFormat is null ? DBNull.Value : job.ExportFileFormat.Id);

            // Here the key is stored as given, without the Trim applied in AddTorrelioEntryJob.
            if (job.JobKey != null)
                objListParam.Add("JOBKEY", job.JobKey);
            else
                objListParam.Add("JOBKEY", DBNull.Value);

            // A null EncodeType becomes NULL. Otherwise Convert.ToInt32 stores the enum's numeric
            // value.
            if (job.EncodeType != null)
                objListParam.Add("ENCODETYPEID", Convert.ToInt32(job.EncodeType));
            else
                objListParam.Add("ENCODETYPEID", DBNull.Value);

            // The input connection follows the same rule as in AddTorrelioEntryJob: it is written
            // only when present with a positive id, otherwise NULL.
            if (job.InputConnection != null)
                inputConnectioId = job.InputConnection.id;

            if (inputConnectioId > 0)
                objListParam.Add("INPUTCONNECTIONID", inputConnectioId);
            else
                objListParam.Add("INPUTCONNECTIONID", DBNull.Value);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strCmd, objListParam, false);

            // The new id is only returned. job.id is not updated, unlike in AddTorrelioEntryJob.
            return (int)dbProvider.GetIdentity("TBNDDJOB", dbConnection, dbTransaction);
        }

        /// <summary>
        /// Rebuilds the MDF-e job's settings from the ENTRYXML text written by
        /// AddTorrelioEntryMDFeJob, loading each referenced connection that has a positive id.
        /// </summary>
        protected void DecodeEntryDocumentsMDFeConfigFields(TorrelioEntryMDFeJobVO job, string xml)
        {
            XMLEntryMdfeConfigVO objMDFeJobVO = (XMLEntryMdfeConfigVO)CoreUtil.Deserialize(xml, typeof(XMLEntryMdfeConfigVO));
            // An id of zero or less leaves MDFeDfeConnection unchanged. The cast throws
            // InvalidCastException if the output connection with that id is not an
            // MdfeConnectionVO.
            if (objMDFeJobVO.MDFeConnectionDFeID > 0)
                job.MDFeDfeConnection = (MdfeConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(objMDFeJobVO.MDFeConnectionDFeID);

            // The stored id is converted to int for the service call, and the loaded connection is
            // set on InputConnectionToERPFiles.
            if (objMDFeJobVO.EventInputConnectionId > 0)
                job.InputConnectionToERPFiles = inputConnectionService.GetInputConnection(Convert.ToInt32(objMDFeJobVO.EventInputConnectionId));

            // The value -1 means no type was stored, and then the job keeps its current
            // EncodeCompressType. Any other number is cast to JobEncodeType as it is.
            if (objMDFeJobVO.EncodeCompressType != -1)
                job.EncodeCompressType = (JobEncodeType)objMDFeJobVO.EncodeCompressType;

            // It is assigned last, so XMLConfig is the same object whose ids were resolved above.
            // A later AddTorrelioEntryMDFeJob serializes it back into ENTRYXML.
            job.XMLConfig = objMDFeJobVO;
        }

        #endregion AddTorrelioEntryJob
    }
}
