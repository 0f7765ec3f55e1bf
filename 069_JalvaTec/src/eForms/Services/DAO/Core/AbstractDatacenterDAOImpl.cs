/*
 * Implements the datacenter data access on top of AbstractDAOImpl: every query runs through
 * DataBaseHelper on the inherited dbConnection and dbTransaction, and parameter placeholders are
 * built from dbProvider's prefix. The read side lists active forms and jobs, restricted to jobs
 * whose thread row has a non-null INSTANCEID. It also lists enterprises, filial parameters and
 * filials, turning each DataRow into a value object through the private Fill helpers. The write
 * side publishes a file into TBPUBLISHING and creates an emission point through a chain of
 * inserts. In that chain each insert hands its returned id to the next: legal entity, then filial,
 * then emission point, then formularies.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.Datacenter;
using JalvaTec.eForms.VO.Datacenter;
using JalvaTec.eForms.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.DAO;
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.eForms.VO;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public class AbstractDatacenterDAOImpl : AbstractDAOImpl, IDatacenterDAO
    {
        #region Public Methods

        /// <summary>
        /// Gathers forms from three sources, all limited to jobs on a thread with a non-null
        /// INSTANCEID. The first is paths stored directly in TBFORMULARY, the second is the page
        /// files of each CTe formulary setting, and the third is the page files of each MDFe
        /// formulary setting. Rows from the first query are appended as they come; rows from the
        /// second and third go through VerifyActiveFormularyToAdd.
        /// </summary>
        public List<DatacenterFormularyVO> FindAllActiveForms()
        {
            var forms = new List<DatacenterFormularyVO>();
            var selectStatement = @"SELECT distinct(F.PATH), J.JOBKEY FROM TBFORMULARY F, TBNDDJOB J
                           WHERE J.ID = F.NDDJOBID AND
                                 F.NDDJOBID IN (
	                                 SELECT ID FROM TBNDDJOB WHERE THREADID IN (SELECT ID FROM TBTHREADJOB WHERE INSTANCEID IS NOT NULL)
	                             )";

            // Only Tables[0] is read; the statement yields one table of PATH and JOBKEY pairs,
            // each already DISTINCT in the database.
            DataSet resultSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectStatement);
            foreach (DataRow fileRow in resultSet.Tables[0].Rows)
            {
                var toAdd = new DatacenterFormularyVO();
                toAdd.JobKey = Convert.ToString(fileRow["JOBKEY"]);
                toAdd.Path = Convert.ToString(fileRow["PATH"]);
                forms.Add(toAdd);
            }

            // Selects each distinct pair of CTe settings id and job key, so a setting shared by
            // two jobs is loaded once per job.
            selectStatement = @"SELECT DISTINCT(FORMULARYSETTINGSID), JOBKEY
                    FROM TBNDDJOB
                    WHERE FORMULARYSETTINGSID IS NOT NULL AND
	                      THREADID IN (SELECT ID FROM TBTHREADJOB WHERE INSTANCEID IS NOT NULL)";

            resultSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectStatement);
            // The service is fetched once and reused for every row of both the CTe and the MDFe
            // loops below.
            var formsService = (IFormularyService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Formulary);
            foreach (DataRow row in resultSet.Tables[0].Rows)
            {
                // Convert.ToInt32 throws if the id does not fit an int. The WHERE clause already
                // excludes NULL ids.
                int cteFormulariesCode = Convert.ToInt32(row["FORMULARYSETTINGSID"]);
                string jobKey = Convert.ToString(row["JOBKEY"]);
                // Every modal and burden object on the returned formulary is dereferenced without
                // a check, so each must be non-null; only the file names themselves may be null or
                // empty.
                FormularyCTe cteFormulary = formsService.FindCTeFormularyByCode(cteFormulariesCode);
                // Each modal contributes up to two entries, first page and second page. The calls
                // that follow cover every modal and burden variant of the CTe formulary, and an
                // empty name on any of them is skipped.
                VerifyActiveFormularyToAdd(forms, cteFormulary.SupplementedModal.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.SupplementedModal.FileNameSecondPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.PlaneRoadModal.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.PlaneRoadModal.FileNameSecondPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.PlaneRoadModal.DangerousBurden.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.PlaneRoadModal.DangerousBurden.FileNameSecondPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RailRoadModal.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RailRoadModal.FileNameSecondPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RoadModal.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RoadModal.FileNameSecondPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RoadModal.ClosedBurden.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RoadModal.ClosedBurden.FileNameSecondPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RoadModal.DangerousBurden.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RoadModal.DangerousBurden.FileNameSecondPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RoadModal.FractionedBurden.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RoadModal.FractionedBurden.FileNameSecondPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RoadModal.FractionedDangerousBurden.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RoadModal.FractionedDangerousBurden.FileNameSecondPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RoadModal.NewVehiclesClosed.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RoadModal.NewVehiclesClosed.FileNameSecondPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RoadModal.NewVehiclesFractioned.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RoadModal.NewVehiclesFractioned.FileNameSecondPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RoadModal300.Burden.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RoadModal300.Burden.FileNameSecondPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RoadModal300.NewVehicles.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.RoadModal300.NewVehicles.FileNameSecondPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.WaySewerModal.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.WaySewerModal.FileNameSecondPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.WayWaterModal.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, cteFormulary.WayWaterModal.FileNameSecondPage, jobKey);
            }

            // Same pattern as the CTe query, but keyed on the MDFe settings column.
            selectStatement = @"SELECT DISTINCT(MDFEFORMULARYSETTINGSID), JOBKEY
                    FROM TBNDDJOB
                    WHERE MDFEFORMULARYSETTINGSID IS NOT NULL AND
	                      THREADID IN (SELECT ID FROM TBTHREADJOB WHERE INSTANCEID IS NOT NULL)";

            resultSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectStatement);
            foreach (DataRow row in resultSet.Tables[0].Rows)
            {
                int mdfeFormulariesCode = Convert.ToInt32(row["MDFEFORMULARYSETTINGSID"]);
                string jobKey = Convert.ToString(row["JOBKEY"]);
                FormularyMDFe mdfeFormulary = formsService.FindMDFeFormularyByCode(mdfeFormulariesCode);

                // An MDFe formulary has four modals, so each row adds at most eight entries.
                VerifyActiveFormularyToAdd(forms, mdfeFormulary.RailRoadModal.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, mdfeFormulary.RailRoadModal.FileNameSecondPage, jobKey);
                VerifyActiveFormularyToAdd(forms, mdfeFormulary.RoadModal.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, mdfeFormulary.RoadModal.FileNameSecondPage, jobKey);
                VerifyActiveFormularyToAdd(forms, mdfeFormulary.WayWaterModal.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, mdfeFormulary.WayWaterModal.FileNameSecondPage, jobKey);
                VerifyActiveFormularyToAdd(forms, mdfeFormulary.WayAirModal.FileNameFirstPage, jobKey);
                VerifyActiveFormularyToAdd(forms, mdfeFormulary.WayAirModal.FileNameSecondPage, jobKey);
            }

            return forms;
        }

        /// <summary>
        /// Adds a path and job key pair only when the name is non-empty. A fresh
        /// DatacenterFormularyVO is built and compared with List.Contains, so duplicates are
        /// filtered exactly as far as that type's Equals considers two instances equal.
        /// </summary>
        private void VerifyActiveFormularyToAdd(List<DatacenterFormularyVO> forms, string formToAdd, string jobKey)
        {
            if (!string.IsNullOrEmpty(formToAdd))
            {

                var toAdd = new DatacenterFormularyVO();
                toAdd.JobKey = jobKey;
                toAdd.Path = formToAdd;
                if (!forms.Contains(toAdd))
                    forms.Add(toAdd);
            }
        }

        /// <summary>
        /// Loads each job of kind NFe, CTe or MDFe that sits on a thread with a non-null
        /// INSTANCEID, one service lookup per id.
        /// </summary>
        public List<TORRELIOEletronicJobVO> FindAllActiveJobs()
        {
            var jobs = new List<TORRELIOEletronicJobVO>();
            var selectStatement = @"SELECT ID FROM TBNDDJOB
                           WHERE KIND IN ({0}, {1}, {2}) AND
                                 THREADID IN (SELECT ID FROM TBTHREADJOB WHERE INSTANCEID IS NOT NULL)";
            // For an int-backed enum, GetHashCode returns the underlying value, so KIND is matched
            // against the enum's numbers. Renumbering TorrelioJobType would change which stored
            // jobs match.
            selectStatement = String.Format(selectStatement, TorrelioJobType.NFe.GetHashCode(), TorrelioJobType.CTe.GetHashCode(), TorrelioJobType.MDFe.GetHashCode());

            DataSet resultSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectStatement);
            // Each row costs one call to FindTorrelioJobByCode, so the work grows linearly with
            // the number of active jobs.
            var jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            foreach (DataRow jobRow in resultSet.Tables[0].Rows)
            {
                int jobCode = Convert.ToInt32(jobRow["ID"]);
                // Every job of these kinds must come back as a TORRELIOEletronicJobVO. Any other
                // runtime type makes this cast throw InvalidCastException.
                TORRELIOEletronicJobVO job = (TORRELIOEletronicJobVO)jobService.FindTorrelioJobByCode(jobCode);
                jobs.Add(job);
            }

            return jobs;
        }

        /// <summary>
        /// Inserts one row into TBPUBLISHING holding the file bytes, the file kind as its enum
        /// number, the job key, the user and the local time of publishing.
        /// </summary>
        public void PublishDatacenterFile(string fileName, byte[] documentData, DatacenterFileType type, string jobKey, string userName)
        {
            var insertStatement = @"INSERT INTO TBPUBLISHING
                              (FILENAME, DOCUMENTDATA, KIND, JOBKEY, PUBLISHDATE, USERNAME, STATUS)
                           VALUES
                              ({0}FILENAME, {0}DOCUMENTDATA, {0}KIND, {0}JOBKEY, {0}PUBLISHDATE, {0}USERNAME, {0}STATUS)";
            // The {0} marks become the provider's parameter prefix. With a prefix of @, for
            // example, the values list reads @FILENAME, @DOCUMENTDATA and so on, matching the
            // names added below without a prefix.
            insertStatement = String.Format(insertStatement, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("FILENAME", fileName);
            parameters.Add("DOCUMENTDATA", documentData);
            // GetHashCode of an int-backed enum is its underlying value, so KIND stores the number
            // of DatacenterFileType.
            parameters.Add("KIND", type.GetHashCode());
            parameters.Add("JOBKEY", jobKey);
            // DateTime.Now is server local time, not UTC, so readers of PUBLISHDATE must assume
            // the same time zone.
            parameters.Add("PUBLISHDATE", DateTime.Now);
            parameters.Add("USERNAME", userName);
            // New publications always start with STATUS 0.
            parameters.Add("STATUS", 0);

            // The final false is the same flag the Insert helpers below pass as true to get back a
            // new id; this method discards the result.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, insertStatement, parameters, false);
        }
        #endregion

        /// <summary>
        /// Returns null when no enterprise has the id; otherwise only the first row of the join is
        /// mapped. The inner join also yields nothing for an enterprise whose legal entity row is
        /// absent.
        /// </summary>
        public EnterpriseDcVO GetSimpleEnterpriseInfo(long enterpriseId)
        {
            var selectStatement = @"SELECT ENT.ID, ENT.WEBSERVICESID, LE.ID AS LEGALENTITYID, LE.NAME, LE.CNPJ, LE.STATEINSCRIPTION FROM TBENTERPRISE ENT
		                   INNER JOIN TBLEGALENTITY LE ON ENT.LEGALENTITYID = LE.ID WHERE ENT.ID = {0}ENTERPRISEID";
            selectStatement = String.Format(selectStatement, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(dbProvider);
            parameters.Add("ENTERPRISEID", enterpriseId);

            DataSet resultSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectStatement, parameters);
            if (resultSet.Tables[0].Rows.Count == 0)
                return null;

            return FillSimpleEnterprise(resultSet.Tables[0].Rows[0]);
        }

        /// <summary>
        /// Same join as GetSimpleEnterpriseInfo but without a filter, so one EnterpriseDcVO is
        /// built per enterprise that has a legal entity.
        /// </summary>
        public List<EnterpriseDcVO> GetAllSimpleEnterprises()
        {
            var enterprises = new List<EnterpriseDcVO>();
            var selectStatement = @"SELECT ENT.ID, ENT.WEBSERVICESID, LE.ID AS LEGALENTITYID, LE.NAME, LE.CNPJ, LE.STATEINSCRIPTION FROM TBENTERPRISE ENT
		                   INNER JOIN TBLEGALENTITY LE ON ENT.LEGALENTITYID = LE.ID";
            selectStatement = String.Format(selectStatement, dbProvider.DBParameterPrefix());

            DataSet resultSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectStatement);
            foreach (DataRow row in resultSet.Tables[0].Rows)
            {
                enterprises.Add(FillSimpleEnterprise(row));
            }

            return enterprises;
        }

        /// <summary>
        /// Maps every TBFILIALPARAMETERS row. The square brackets around NAME are the quoting form
        /// that SQL Server and similar providers accept.
        /// </summary>
        public List<FilialParametersVO> GetAllFilialParameters()
        {
            var filialParameters = new List<FilialParametersVO>();
            var selectStatement = @"SELECT ID, [NAME], SENDVERSION, CANCELVERSION, NULLIFYVERSION, AMBIENTKIND, DOCUMENTKIND, INTEGRATIONKIND FROM TBFILIALPARAMETERS";
            selectStatement = String.Format(selectStatement, dbProvider.DBParameterPrefix());

            DataSet resultSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectStatement);
            foreach (DataRow row in resultSet.Tables[0].Rows)
            {
                filialParameters.Add(FillFilialParameters(row));
            }

            return filialParameters;
        }

        /// <summary>
        /// The LEFT JOIN keeps filials whose LEGALENTITYID is NULL, which InsertFilial writes for
        /// filials that use the enterprise's data. The enterprise's own legal entity is joined
        /// again under the ENTERPRISE column aliases so FillFilial can fall back to it.
        /// </summary>
        public List<FilialVO> GetAllFilialsFromEnterprise(long enterpriseId)
        {
            var filials = new List<FilialVO>();
            var selectStatement = @"SELECT FILIAL.ID, FILIAL.USEENTERPRISEINFO, LE.NAME, LE.CNPJ, LE.STATEINSCRIPTION, LE.ID LEGALENTITYID, ENTLE.NAME ENTERPRISENAME,	ENTLE.CNPJ ENTERPRISECNPJ, ENTLE.STATEINSCRIPTION ENTERPRISEIE 
		                    FROM TBFILIAL FILIAL
		                    LEFT JOIN TBLEGALENTITY LE ON FILIAL.LEGALENTITYID = LE.ID
		                    INNER JOIN TBENTERPRISE ENT ON FILIAL.ENTERPRISEID = ENT.ID
		                    INNER JOIN TBLEGALENTITY ENTLE ON ENT.LEGALENTITYID = ENTLE.ID
		                    WHERE ENTERPRISEID = {0}ENTERPRISEID";
            selectStatement = String.Format(selectStatement, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("ENTERPRISEID", enterpriseId);
            DataSet resultSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, selectStatement, parameters);
            foreach (DataRow row in resultSet.Tables[0].Rows)
            {
                filials.Add(FillFilial(row));
            }

            return filials;
        }

        /// <summary>
        /// Case-insensitive check of the key against both JOBKEY and EVENTJOBKEY of every emission
        /// point. The key is lowered here and the columns in SQL, so "Job1" matches a stored
        /// "JOB1". A null jobKey throws NullReferenceException before any query runs.
        /// </summary>
        public bool HasEmissionPointWithJobKey(string jobKey)
        {
            jobKey = jobKey.ToLower();
            var selectStatement = @"SELECT COUNT(ID) FROM TBEMISSIONPOINT WHERE LOWER(JOBKEY) = {0}JOBKEY OR LOWER(EVENTJOBKEY) = {0}JOBKEY";

            selectStatement = String.Format(selectStatement, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("JOBKEY", jobKey);
            object count = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, selectStatement, parameters);
            // COUNT returns a number even for zero matches. The null check guards providers that
            // hand back nothing, and Convert.ToInt64 accepts either int or long results.
            return count != null && Convert.ToInt64(count) > 0;
        }
        /// <summary>
        /// Checks case-insensitively whether any emission point of the given enterprise already
        /// uses the directory name. Points are tied to the enterprise through their filial, so the
        /// same name under another enterprise does not count. A null directoryName throws before
        /// the query.
        /// </summary>
        public bool DirectoryNameInUse(long enterpriseId, string directoryName)
        {
            directoryName = directoryName.ToLower();
            var selectStatement = @"SELECT COUNT(EP.ID) FROM TBEMISSIONPOINT EP
                            INNER JOIN TBFILIAL FILIAL ON EP.FILIALID = FILIAL.ID
                            INNER JOIN TBENTERPRISE ENT ON FILIAL.ENTERPRISEID = ENT.ID
                            WHERE LOWER(DIRECTORYNAME) = {0}DIRECTORYNAME AND  ENT.ID = {0}ENTERPRISEID";

            selectStatement = String.Format(selectStatement, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("DIRECTORYNAME", directoryName);
            parameters.Add("ENTERPRISEID", enterpriseId);
            object count = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, selectStatement, parameters);
            return count != null && Convert.ToInt64(count) > 0;
        }

        /// <summary>
        /// Creates an emission point, optionally together with a new filial and legal entity. Steps
        /// run in dependency order: legal entity id, then filial id, then emission point id, then
        /// each formulary. All of them use the same dbConnection and dbTransaction, so whether a
        /// failure halfway keeps the earlier rows depends on how the caller handles that
        /// transaction.
        /// </summary>
        public void CreateEmissionPoint(EmissionPointCreatorDTO model)
        {
            int legalEntityId, emissionPointId;
            // The -1 starting value is replaced on every branch below, so it never reaches the
            // database.
            long filialId = -1;

            if (model.CreateNewFilial)
            {
                if (model.UseEnterpriseLegalEntity)
                {
                    // When the filial reuses the enterprise's data, InsertFilial stores NULL as
                    // LEGALENTITYID whatever id is passed here, so no legal entity row is created.
                    filialId = InsertFilial(model.UseEnterpriseLegalEntity, model.EnterpriseId, model.EnterpriseLegalEntityId, model.FilialParametersId);
                }
                else
                {
                    legalEntityId = InsertLegalEntity(model.FilialName, model.FilialCNPJ, model.FilialIE);
                    filialId = InsertFilial(model.UseEnterpriseLegalEntity, model.EnterpriseId, legalEntityId, model.FilialParametersId);
                }
            }
            else
            {
                // An existing filial is used as given; its id is not checked against EnterpriseId
                // here.
                filialId = model.FilialId;
            }

            // Writes the resolved ids into the caller's EmissionPoint object itself, so the model
            // keeps these values after the call.
            model.EmissionPoint.FilialId = filialId;
            model.EmissionPoint.FilialParametersId = model.FilialParametersId;
            model.EmissionPoint.WebservicesId = model.WebServicesId;

            emissionPointId = InsertEmissionPoint(model.EmissionPoint);

            // Each formulary in the model is stamped with the new point id and inserted; an empty
            // list simply adds none.
            foreach (var formulary in model.Formularies)
            {
                formulary.EmissionPointId = emissionPointId;
                InsertFormulary(formulary);
            }
        }

        /// <summary>
        /// Inserts a legal entity and returns the int that ExecuteNonQuery gives back when its last
        /// argument is true, which CreateEmissionPoint uses as the new row's id.
        /// </summary>
        private int InsertLegalEntity(string name, string cnpj, string stateInscription)
        {
            var statement = String.Format(@"INSERT INTO TBLEGALENTITY([NAME], [CNPJ], [STATEINSCRIPTION]) 
                                         VALUES ({0}NAME, {0}CNPJ, {0}STATEINSCRIPTION)", dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(dbProvider);
            parameters.Add("NAME", name);
            parameters.Add("CNPJ", cnpj);
            parameters.Add("STATEINSCRIPTION", stateInscription);
            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, statement, parameters, true);
        }

        /// <summary>
        /// Modal and subtype are stored as their enum numbers via GetHashCode, so renumbering those
        /// enums changes how stored forms are read.
        /// </summary>
        private int InsertFormulary(DCFormularyVO formulary)
        {
            var statement = String.Format(@"INSERT INTO TBFORMULARY(FIRSTPAGENAME, SECONDPAGENAME, MODALKIND, MODALSUBTYPEKIND, EMISSIONPOINTID)
                                         VALUES ({0}FIRSTPAGENAME, {0}SECONDPAGENAME, {0}MODALKIND, {0}MODALSUBTYPEKIND, {0}EMISSIONPOINTID)",  dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(dbProvider);
            parameters.Add("FIRSTPAGENAME", formulary.FirstPageName);
            parameters.Add("SECONDPAGENAME", formulary.SecondPageName);
            parameters.Add("MODALKIND", formulary.Modal.GetHashCode());
            parameters.Add("MODALSUBTYPEKIND", formulary.ModalSubtype.GetHashCode());
            parameters.Add("EMISSIONPOINTID", formulary.EmissionPointId);
            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, statement, parameters, true);
        }

        /// <summary>
        /// USEENTERPRISEINFO decides the legal entity column. When it is true, LEGALENTITYID is
        /// written as DBNull and the legalEntityId argument is ignored; FillFilial later reads the
        /// name, CNPJ and state inscription from the enterprise instead.
        /// </summary>
        private int InsertFilial(bool useEnterpriseInfo, long enterpriseId, long legalEntityId, long filialParametersId)
        {
            var statement = String.Format(@"INSERT INTO TBFILIAL (USEENTERPRISEINFO, ENTERPRISEID, LEGALENTITYID, FILIALPARAMETERSID)
                                               VALUES ({0}USEENTERPRISEINFO, {0}ENTERPRISEID, {0}LEGALENTITYID, {0}FILIALPARAMETERSID)", dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(dbProvider);
            parameters.Add("USEENTERPRISEINFO", useEnterpriseInfo);
            parameters.Add("ENTERPRISEID", enterpriseId);
            if (useEnterpriseInfo)
                parameters.Add("LEGALENTITYID", DBNull.Value);
            else
                parameters.Add("LEGALENTITYID", legalEntityId);
            parameters.Add("FILIALPARAMETERSID", filialParametersId);
            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, statement, parameters, true);
        }

        /// <summary>
        /// Writes all emission point columns in one statement; each {0}NAME in the values list must
        /// have a parameter of the same name added below. DocumentKind, ContingencyKind and
        /// Encoding are stored as their enum numbers.
        /// </summary>
        private int InsertEmissionPoint(EmissionPointVO point)
        {
            var statement = String.Format(@"INSERT INTO TBEMISSIONPOINT (ISACTIVE, [NAME], PRINTERNAME, CONTINGENCYPRINTERNAME, DIRECTORYNAME, FORMSADDRESS, JOBKEY, EVENTJOBKEY, 
                                                        DOCUMENTKIND, CONTINGENCYKIND, [ENCODING], USEEPECINTEGRATION, USESTATICINTEGRATION, USEADE, RETURNPRINTIFAUTORIZED, 
			                                            CONTROLLEDPRINTDOCUMENTQTD, INTEGRATIONDIRECTORY, REMOTEPRINTDIRECTORY, CONNECTORCONFIGXML, FILIALPARAMETERSID, WEBSERVICESID, 
			                                            FILIALID, USEAUDITORNFE)
                                                      VALUES  ({0}ISACTIVE, {0}NAME, {0}PRINTERNAME, {0}CONTINGENCYPRINTERNAME, {0}DIRECTORYNAME, {0}FORMSADDRESS, {0}JOBKEY, {0}EVENTJOBKEY, 
                                                        {0}DOCUMENTKIND, {0}CONTINGENCYKIND, {0}ENCODING, {0}USEEPECINTEGRATION, {0}USESTATICINTEGRATION, {0}USEADE, {0}RETURNPRINTIFAUTORIZED, 
		                                                {0}CONTROLLEDPRINTDOCUMENTQTD, {0}INTEGRATIONDIRECTORY, {0}REMOTEPRINTDIRECTORY, {0}CONNECTORCONFIGXML, {0}FILIALPARAMETERSID, 
		                                                {0}WEBSERVICESID, {0}FILIALID, {0}USEAUDITORNFE)", dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(dbProvider);
            parameters.Add("ISACTIVE", point.IsActive);
            parameters.Add("NAME", point.Name);
            parameters.Add("PRINTERNAME", point.PrinterName);
            parameters.Add("CONTINGENCYPRINTERNAME", point.ContingencyPrinterName);
            parameters.Add("DIRECTORYNAME", point.DirectoryName);
            parameters.Add("FORMSADDRESS", point.FormsAddress);
            parameters.Add("JOBKEY", point.JobKey);
            parameters.Add("EVENTJOBKEY", point.EventJobKey);
            parameters.Add("DOCUMENTKIND", point.DocumentKind.GetHashCode());
            parameters.Add("CONTINGENCYKIND", point.ContingencyKind.GetHashCode());
            parameters.Add("ENCODING", point.Encoding.GetHashCode());
            parameters.Add("USEEPECINTEGRATION", point.UseEpecIntegration);
            parameters.Add("USESTATICINTEGRATION", point.UseStaticIntegration);
            parameters.Add("USEADE", point.UseADE);
            parameters.Add("RETURNPRINTIFAUTORIZED", point.ReturnPrintIfAutorized);
            parameters.Add("CONTROLLEDPRINTDOCUMENTQTD", point.ControlledPrintDocumentBatchQuantity);
            parameters.Add("INTEGRATIONDIRECTORY", point.IntegrationDirectory);
            parameters.Add("REMOTEPRINTDIRECTORY", point.RemotePrintDirectory);
            parameters.Add("CONNECTORCONFIGXML", point.ConnectorConfigXml);
            parameters.Add("FILIALPARAMETERSID", point.FilialParametersId);
            parameters.Add("WEBSERVICESID", point.WebservicesId);
            parameters.Add("FILIALID", point.FilialId);
            parameters.Add("USEAUDITORNFE", point.UseAuditorNFe);
            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, statement, parameters, true);
        }

        /// <summary>
        /// Every value passes through ToString before conversion. A DBNull becomes an empty string,
        /// and Convert.ToInt64 then throws FormatException, so ID, WEBSERVICESID, CNPJ and
        /// LEGALENTITYID must be non-null. CNPJ is parsed as a long, so leading zeros are not kept:
        /// "0123" becomes 123.
        /// </summary>
        private EnterpriseDcVO FillSimpleEnterprise(DataRow row)
        {
            var ent = new EnterpriseDcVO()
            {
                Id = Convert.ToInt64(row["ID"].ToString()),
                Name = row["NAME"].ToString(),
                WebservicesID = Convert.ToInt64(row["WEBSERVICESID"].ToString()),
                CNPJ = Convert.ToInt64(row["CNPJ"].ToString()),
                StateInscription = row["STATEINSCRIPTION"].ToString(),
                LegalEntityId = Convert.ToInt64(row["LEGALENTITYID"].ToString())
            };
            return ent;
        }

        /// <summary>
        /// The enum casts do not check range, so a stored number with no matching member still
        /// yields an enum value holding that number rather than an error.
        /// </summary>
        private FilialParametersVO FillFilialParameters(DataRow row)
        {
            var fp = new FilialParametersVO()
            {
                Id = Convert.ToInt64(row["ID"].ToString()),
                AmbientKind = (AmbientKindEnum)Convert.ToInt32(row["AMBIENTKIND"].ToString()),
                CancelVersion = row["CANCELVERSION"].ToString(),
                NullifyVersion = row["NULLIFYVERSION"].ToString(),
                SendVersion = row["SENDVERSION"].ToString(),
                Name = row["NAME"].ToString(),
                DocumentKind = (FileKindEnum)Convert.ToInt32(row["DOCUMENTKIND"].ToString()),
                IntegrationKind = (FileKindEnum)Convert.ToInt32(row["INTEGRATIONKIND"].ToString())
            };
            return fp;
        }

        /// <summary>
        /// Builds a filial from one row of the GetAllFilialsFromEnterprise join. When
        /// USEENTERPRISEINFO is true, the name, CNPJ and state inscription come from the
        /// enterprise's legal entity columns; otherwise they come from the filial's own.
        /// </summary>
        private FilialVO FillFilial(DataRow row)
        {
            // The column's string form must be "True" or "False" in any letter case. A value that
            // prints as "1" would make Convert.ToBoolean throw FormatException.
            bool useBaseInfo = Convert.ToBoolean(row["USEENTERPRISEINFO"].ToString());
            long legalid = 0;
            // The LEFT JOIN gives a NULL LEGALENTITYID for filials that use the enterprise's data.
            // Converting its empty string throws, and the exception is swallowed, so such filials
            // get LegalEntityId 0.
            try
            {
                legalid = Convert.ToInt64(row["LEGALENTITYID"].ToString());
            }
            catch { }
            var filial = new FilialVO()
            {
                Id = Convert.ToInt64(row["ID"].ToString()),
                Name = useBaseInfo ? row["ENTERPRISENAME"].ToString() : row["NAME"].ToString(),
                CNPJ = useBaseInfo ? Convert.ToInt64(row["ENTERPRISECNPJ"].ToString()) : Convert.ToInt64(row["CNPJ"].ToString()),
                StateInscription = useBaseInfo ? row["ENTERPRISEIE"].ToString() : row["STATEINSCRIPTION"].ToString(),
                UseEnterpriseInfo = useBaseInfo,
                LegalEntityId = legalid
            };

            return filial;
        }
    }
}
