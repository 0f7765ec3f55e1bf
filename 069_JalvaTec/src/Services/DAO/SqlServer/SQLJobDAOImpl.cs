/*
 * Writes new job configuration rows to SQL Server: forms, mappers, formularies, CTe and CTeOS
 * formulary settings, printers, output and entry jobs, thread jobs, link component trees and
 * events executors. Each insert ends with SELECT CONVERT(bigint,SCOPE_IDENTITY()) and runs through
 * DataBaseHelper.ExecuteScalar on the inherited dbConnection and dbTransaction; the new identity
 * is narrowed to int and returned or stored on the VO. AddTorrelioJob writes any link component
 * tree first, then the job row, then the job's formularies through AddFormulary, which reads the
 * job id back from the VO. AddTorrelioEntryJob follows the same job-then-formularies order.
 * AddThreadJob and InsertEventsExecutor insert a TBTHREADJOB row and then point jobs at it with
 * UPDATEs, so those jobs must already be saved.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Job;
using System;
using System.Data;
using System.Linq;
using JalvaTec.Services.DAO.Core;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Util;
using System.Text;
using Newtonsoft.Json;
using JalvaTec.Services.Util;

namespace JalvaTec.Services.DAO.SqlServer
{
    /// <summary>
    /// SQL Server implementation of the job inserts declared by AbstractJobDAOImpl. The
    /// dbConnection, dbTransaction and dbProvider members used here are not declared in this class,
    /// so they are inherited, and every statement runs on that shared connection and transaction.
    /// </summary>
    class SQLJobDAOImpl : AbstractJobDAOImpl
	{
        #region Overridden methods of DAOJob

        /// <summary>
        /// Inserts a TBFORM row and returns its identity. Parameters are created directly by the
        /// provider with a literal @ prefix, while most later methods format
        /// dbProvider.DBParameterPrefix() into the text. The returned bigint goes through
        /// Convert.ToInt32, which throws OverflowException for an identity above Int32.MaxValue.
        /// </summary>
        public override int AddForm(FormVO objForm)
        {
            string commandText = string.Empty;
            // The INSERT and the SELECT run as one batch, so ExecuteScalar receives the identity
            // produced by this insert rather than a row count.
            commandText = "INSERT INTO TBFORM (NAME, FORMDATA) " +
                        "VALUES(@NAME, @FORMDATA) SELECT CONVERT(bigint,SCOPE_IDENTITY())";

            // Parameter objects come from the provider held by the DatabaseContext singleton, so
            // their type matches the provider that context holds.
            IProvider provider = DatabaseContext.Instance.Provider;
            IDataParameter parameter1 = provider.CreateParameter(
                "@NAME",
                objForm.name,
                ParameterDirection.Input,
                DbType.String);

            IDataParameter parameter2 = provider.CreateParameter(
                "@FORMDATA",
                objForm.FormData,
                ParameterDirection.Input,
                DbType.String);

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(parameter1);
            parameters.Add(parameter2);

            // The scalar result is the bigint from SCOPE_IDENTITY(), converted here to the int
            // that callers use as the form id.
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction,
                                                    CommandType.Text,
                                                    commandText,
                                                    parameters));
        }

        /// <summary>
        /// Inserts a TBMAPPER row tied to a form through FORMID and returns the new mapper id.
        /// formid is written as given, with no check for zero or for a form that has not been
        /// saved.
        /// </summary>
        public override int AddMapper(MapperVO objMapper)
        {
            int ret = 0;

            string commandText = "INSERT INTO TBMAPPER (NAME, MAPPERDATA, FORMID) VALUES (@NAME, @MAPPERDATA, @FORMID) SELECT CONVERT(bigint,SCOPE_IDENTITY())";

            IProvider provider = DatabaseContext.Instance.Provider;
            IDataParameter parameter1 = provider.CreateParameter(
                "@NAME",
                objMapper.name,
                ParameterDirection.Input,
                DbType.String);

            IDataParameter parameter2 = provider.CreateParameter(
                "@MAPPERDATA",
                objMapper.mapperData,
                ParameterDirection.Input,
                DbType.String);

            IDataParameter parameter3 = provider.CreateParameter(
                "@FORMID",
                objMapper.formid,
                ParameterDirection.Input,
                DbType.Int32);

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(parameter1);
            parameters.Add(parameter2);
            parameters.Add(parameter3);

            // ExecuteScalar returns the identity of this insert, because the SELECT shares the
            // batch with it.
            ret = Convert.ToInt32(DataBaseHelper.ExecuteScalar(
                                dbConnection,
                                dbTransaction,
                                CommandType.Text,
                                commandText,
                                parameters));
            return ret;
        }

        /// <summary>
        /// Inserts one TBFORMULARY row of 41 columns and returns its id. Optional counts are
        /// written only when above zero, optional paths only when non-empty, and referenced objects
        /// only when present; each of these otherwise becomes DBNull. Booleans are stored as 1 or
        /// 0, and the remaining fields are written as given. The formulary's TorrelioJob must
        /// already hold its saved id, and any ParentFormulary its saved Id, since both are only
        /// read here.
        /// </summary>
        public override int AddFormulary(FormularyVO objFormulary)
        {
            String commandText = string.Empty;
            int ret = 0;

            // Each {0} is a parameter slot that receives the provider's prefix at the
            // String.Format below. The column list and the VALUES list are matched by position, so
            // they must keep the same order and length. Every slot also needs a parameters.Add
            // with the same name.
            commandText = @"   INSERT INTO TBFORMULARY 
                        (
                            PATH, 
                            NUMBERITEMS, 
                            INITIALTAG, 
                            FINALTAG, 
                            MAPPERID, 
                            PRINTERID, 
                            PRINTERCONTINGENCYID, 
                            NDDJOBID, 
                            NORDER,
                            PARENTID, 
                            DANFE, 
                            INSERTINCOLD, 
                            RAWDATA, 
                            RAWDATACONTINGENCY, 
                            WATERMARK, 
                            AUTOMATICFIELDS, 
                            TOTALPRINT, 
                            REMOVEBLANKSPACES,
                            COLDCONNECTIONID, 
                            PJLHEADERDATA, 
                            PJLFOOTERDATA, 
                            RUNTIMECHOICED, 
                            NUMBERITEMSDUPLEX, 
                            CONTINGENCYPATH, 
                            NITEMSCONTING, 
                            NITEMSDUPLEXCONTING, 
                            NOTPRINT, 
                            PATHVERSO, 
                            NUMBERITEMSVERSO, 
                            CONTINGENCYPATHVERSO, 
                            NITEMSCONTINGVERSO, 
                            LANDSCAPEPATH, 
                            LANDSCAPENUMBERITEMS, 
                            LANDSCAPETOTALPRINT, 
                            LANDSCAPECONTINGENCYPATH, 
                            LANDSCAPENITEMSCONTING, 
                            FORMULARYTYPE, 
                            WITHOUTDELIVERYORWITHDRAWPATH, 
                            WITHOUTDELIVERYORWITHDRAWITENS, 
                            WITHOUTDELIVERYORWITHDRAWPATHLANDSCAPE, 
                            WITHOUTDELIVERYORWITHDRAWITENSLANDSCAPE
                        )
                        VALUES 
                        (
                            {0}PATH, 
                            {0}NUMBERITEMS, 
                            {0}INITIALTAG, 
                            {0}FINALTAG, 
                            {0}MAPPERID, 
                            {0}PRINTERID, 
                            {0}PRINTERCONTINGENCYID, 
                            {0}NDDJOBID,
                            {0}NORDER, 
                            {0}PARENTID, 
                            {0}DANFE, 
                            {0}INSERTINCOLD, 
                            {0}RAWDATA, 
                            {0}RAWDATACONTINGENCY, 
                            {0}WATERMARK, 
                            {0}AUTOMATICFIELDS, 
                            {0}TOTALPRINT, 
                            {0}REMOVEBLANKSPACES, 
                            {0}COLDCONNECTIONID, 
                            {0}PJLHEADERDATA, 
                            {0}PJLFOOTERDATA,
                            {0}RUNTIMECHOICED,
                            {0}NUMBERITEMSDUPLEX, 
                            {0}CONTINGENCYPATH,
                            {0}NITEMSCONTING,
                            {0}NITEMSDUPLEXCONTING,
                            {0}NOTPRINT, 
                            {0}PATHVERSO, 
                            {0}NUMBERITEMSVERSO,
                            {0}CONTINGENCYPATHVERSO,
                            {0}NITEMSCONTINGVERSO, 
                            {0}LANDSCAPEPATH, 
                            {0}LANDSCAPENUMBERITEMS, 
                            {0}LANDSCAPETOTALPRINT, 
                            {0}LANDSCAPECONTINGENCYPATH, 
                            {0}LANDSCAPENITEMSCONTING,
                            {0}FORMULARYTYPE, 
                            {0}WITHOUTDELIVERYORWITHDRAWPATH, 
                            {0}WITHOUTDELIVERYORWITHDRAWITENS, 
                            {0}WITHOUTDELIVERYORWITHDRAWPATHLANDSCAPE, 
                            {0}WITHOUTDELIVERYORWITHDRAWITENSLANDSCAPE
                        ); SELECT CONVERT(bigint,SCOPE_IDENTITY())";




            // The text has no braces other than the {0} slots. Adding any literal brace would make
            // String.Format throw FormatException.
            commandText = String.Format(commandText, dbProvider.DBParameterPrefix());

            // This DataBaseParameters overload is given the provider, and the Add(name, value)
            // calls below pass names without any prefix.
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            // The automatic fields are encoded once, before any parameter is built. The result
            // goes to AUTOMATICFIELDS as is.
            String autofields_c = EncodeAutomaticFields(objFormulary.AutomaticFields);

            #region ADD PARAMS
            // PATH, the tags, WATERMARK and the PJL data are written without any empty check, so
            // whatever the VO holds reaches the provider.
            parameters.Add("PATH", objFormulary.Path);

            // A count of zero or below counts as unset and is stored as NULL. For example,
            // NumberItems 12 stores 12, while 0 or -1 stores NULL. Every count further down
            // follows the same rule.
            if (objFormulary.NumberItems > 0)
                parameters.Add("NUMBERITEMS", objFormulary.NumberItems);
            else
                parameters.Add("NUMBERITEMS", DBNull.Value);

            parameters.Add("INITIALTAG", objFormulary.InitialTag);
            parameters.Add("FINALTAG", objFormulary.FinalTag);

            // Referenced objects contribute only their key. A missing Mapper, Printer, contingency
            // printer or cold connection becomes NULL rather than an error.
            if (objFormulary.Mapper != null)
                parameters.Add("MAPPERID", objFormulary.Mapper.id);
            else
                parameters.Add("MAPPERID", DBNull.Value);

            if (objFormulary.Printer != null)
                parameters.Add("PRINTERID", objFormulary.Printer.Id);
            else
                parameters.Add("PRINTERID", DBNull.Value);

            if (objFormulary.PrinterContingency != null)
                parameters.Add("PRINTERCONTINGENCYID", objFormulary.PrinterContingency.Id);
            else
                parameters.Add("PRINTERCONTINGENCYID", DBNull.Value);

            // TorrelioJob is dereferenced without a null check, so each formulary passed in must
            // carry its job, already saved.
            parameters.Add("NDDJOBID", objFormulary.TorrelioJob.id);
            parameters.Add("NORDER", objFormulary.Norder);

            // A child formulary stores its parent's Id, so the parent has to be inserted first.
            // Top-level formularies store NULL.
            if (objFormulary.ParentFormulary != null)
                parameters.Add("PARENTID", objFormulary.ParentFormulary.Id);
            else
                parameters.Add("PARENTID", DBNull.Value);

            // Flags are converted to 1 or 0 instead of being passed as bool.
            parameters.Add("DANFE", objFormulary.IsDanfe ? 1 : 0);
            parameters.Add("INSERTINCOLD", objFormulary.InsertInCold ? 1 : 0);

            // A value equal to InitField.iTextOpt marks raw data that was never set, and it is
            // stored as NULL. Any other value, null included, is passed through.
            if (objFormulary.RawData != InitField.iTextOpt)
                parameters.Add("RAWDATA", objFormulary.RawData);
            else
                parameters.Add("RAWDATA", DBNull.Value);

            if (objFormulary.RawDataContingency != InitField.iTextOpt)
                parameters.Add("RAWDATACONTINGENCY", objFormulary.RawDataContingency);
            else
                parameters.Add("RAWDATACONTINGENCY", DBNull.Value);

            // Unlike the paths further down, the watermark and the encoded automatic fields have
            // no null-to-DBNull mapping.
            parameters.Add("WATERMARK", objFormulary.WaterMark);
            parameters.Add("AUTOMATICFIELDS", autofields_c);

            if (objFormulary.TotalPrint > 0)
                parameters.Add("TOTALPRINT", objFormulary.TotalPrint);
            else
                parameters.Add("TOTALPRINT", DBNull.Value);

            parameters.Add("REMOVEBLANKSPACES", objFormulary.RemoveBlankSpaces ? 1 : 0);

            if (objFormulary.ColdConnection != null)
                parameters.Add("COLDCONNECTIONID", objFormulary.ColdConnection.id);
            else
                parameters.Add("COLDCONNECTIONID", DBNull.Value);

            // PJL data is stored as given here, whereas AddTorrelioJob turns blank PJL text into
            // NULL.
            parameters.Add("PJLHEADERDATA", objFormulary.PjlHeaderData);
            parameters.Add("PJLFOOTERDATA", objFormulary.PjlFooterData);

            parameters.Add("RUNTIMECHOICED", objFormulary.RuntimeChoiced ? 1 : 0);

            if (objFormulary.NumberItemsFirstPageDuplex > 0)
                parameters.Add("NUMBERITEMSDUPLEX", objFormulary.NumberItemsFirstPageDuplex);
            else
                parameters.Add("NUMBERITEMSDUPLEX", DBNull.Value);

            // Optional paths use String.IsNullOrEmpty, so null and "" both become NULL, but a path
            // made only of spaces is kept.
            if (!String.IsNullOrEmpty(objFormulary.PathContingency))
                parameters.Add("CONTINGENCYPATH", objFormulary.PathContingency);
            else
                parameters.Add("CONTINGENCYPATH", DBNull.Value);

            if (objFormulary.NumberItemsContingency > 0)
                parameters.Add("NITEMSCONTING", objFormulary.NumberItemsContingency);
            else
                parameters.Add("NITEMSCONTING", DBNull.Value);

            if (objFormulary.NumberItemsFirstPageDuplexContingency > 0)
                parameters.Add("NITEMSDUPLEXCONTING", objFormulary.NumberItemsFirstPageDuplexContingency);
            else
                parameters.Add("NITEMSDUPLEXCONTING", DBNull.Value);

            parameters.Add("NOTPRINT", objFormulary.NotPrint ? 1 : 0);

            // The verso, landscape and without-delivery-or-withdraw variants repeat the path and
            // count rules above. Each path and count pair is tested on its own, so a path can be
            // stored with a NULL count and the reverse.
            if (!String.IsNullOrEmpty(objFormulary.PathVerso))
                parameters.Add("PATHVERSO", objFormulary.PathVerso);
            else
                parameters.Add("PATHVERSO", DBNull.Value);

            if (objFormulary.NumberItemsVerso > 0)
                parameters.Add("NUMBERITEMSVERSO", objFormulary.NumberItemsVerso);
            else
                parameters.Add("NUMBERITEMSVERSO", DBNull.Value);

            if (!String.IsNullOrEmpty(objFormulary.PathContingencyVerso))
                parameters.Add("CONTINGENCYPATHVERSO", objFormulary.PathContingencyVerso);
            else
                parameters.Add("CONTINGENCYPATHVERSO", DBNull.Value);

            if (objFormulary.NumberItemsContingencyVerso > 0)
                parameters.Add("NITEMSCONTINGVERSO", objFormulary.NumberItemsContingencyVerso);
            else
                parameters.Add("NITEMSCONTINGVERSO", DBNull.Value);

            if (!String.IsNullOrEmpty(objFormulary.PathLandscape))
                parameters.Add("LANDSCAPEPATH", objFormulary.PathLandscape);
            else
                parameters.Add("LANDSCAPEPATH", DBNull.Value);

            if (objFormulary.NumberItemsLandscape > 0)
                parameters.Add("LANDSCAPENUMBERITEMS", objFormulary.NumberItemsLandscape);
            else
                parameters.Add("LANDSCAPENUMBERITEMS", DBNull.Value);

            if (objFormulary.TotalPrintLandscape > 0)
                parameters.Add("LANDSCAPETOTALPRINT", objFormulary.TotalPrintLandscape);
            else
                parameters.Add("LANDSCAPETOTALPRINT", DBNull.Value);

            if (!String.IsNullOrEmpty(objFormulary.PathContingencyLandscape))
                parameters.Add("LANDSCAPECONTINGENCYPATH", objFormulary.PathContingencyLandscape);
            else
                parameters.Add("LANDSCAPECONTINGENCYPATH", DBNull.Value);

            if (objFormulary.NumberItemsContingencyLandscape > 0)
                parameters.Add("LANDSCAPENITEMSCONTING", objFormulary.NumberItemsContingencyLandscape);
            else
                parameters.Add("LANDSCAPENITEMSCONTING", DBNull.Value);

            // FORMULARYTYPE has no zero check and is written as the VO holds it.
            parameters.Add("FORMULARYTYPE", objFormulary.FormularyType);

            if (!String.IsNullOrEmpty(objFormulary.PathWithoutDeliveryOrWithdraw))
                parameters.Add("WITHOUTDELIVERYORWITHDRAWPATH", objFormulary.PathWithoutDeliveryOrWithdraw);
            else
                parameters.Add("WITHOUTDELIVERYORWITHDRAWPATH", DBNull.Value);

            if (objFormulary.NumberItemsWithoutDeliveryOrWithdraw > 0)
                parameters.Add("WITHOUTDELIVERYORWITHDRAWITENS", objFormulary.NumberItemsWithoutDeliveryOrWithdraw);
            else
                parameters.Add("WITHOUTDELIVERYORWITHDRAWITENS", DBNull.Value);

            if (!String.IsNullOrEmpty(objFormulary.PathWithoutDeliveryOrWithdrawLandscape))
                parameters.Add("WITHOUTDELIVERYORWITHDRAWPATHLANDSCAPE", objFormulary.PathWithoutDeliveryOrWithdrawLandscape);
            else
                parameters.Add("WITHOUTDELIVERYORWITHDRAWPATHLANDSCAPE", DBNull.Value);

            if (objFormulary.NumberItemsWithoutDeliveryOrWithdrawLandscape > 0)
                parameters.Add("WITHOUTDELIVERYORWITHDRAWITENSLANDSCAPE", objFormulary.NumberItemsWithoutDeliveryOrWithdrawLandscape);
            else
                parameters.Add("WITHOUTDELIVERYORWITHDRAWITENSLANDSCAPE", DBNull.Value);

            #endregion

            // The insert runs inside the current transaction. The returned id is stored on the VO
            // by the callers in this class.
            ret = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction,
                                                    CommandType.Text,
                                                    commandText,
                                                    parameters));

            return ret;
        }

        /// <summary>
        /// Stores a CTe formulary's settings as one encoded value in TBFORMULARYSETTINGS, tagged
        /// with the CTe kind, and returns the new row id. AddCTeOSFormulary writes to the same
        /// table with the same SQL, so the KIND column is what tells the two kinds of row apart.
        /// </summary>
        public override int AddCTeFormulary(FormularyCTe Formulary)
        {
            String commandText = String.Format("INSERT INTO TBFORMULARYSETTINGS (settingsxml, kind) VALUES ({0}SETTINGSXML, {0}KIND) SELECT CONVERT(bigint,SCOPE_IDENTITY());",
                                                dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("SETTINGSXML", EncodeFormularyCTeFields(Formulary));
            // The kind is stored as the integer that GetHashCode gives for the enum value.
            parameters.Add("KIND", FormularyKindEnum.CTe.GetHashCode());

            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction,
                                                    CommandType.Text,
                                                    commandText,
                                                    parameters));
        }

        /// <summary>
        /// Same as AddCTeFormulary for CTeOS. Only the encoder, EncodeFormularyCTeOSFields, and the
        /// stored kind differ, and the new TBFORMULARYSETTINGS id is returned.
        /// </summary>
        public override int AddCTeOSFormulary(FormularyCTeOS Formulary)
        {
            String commandText = String.Format("INSERT INTO TBFORMULARYSETTINGS (settingsxml, kind) VALUES ({0}SETTINGSXML, {0}KIND) SELECT CONVERT(bigint,SCOPE_IDENTITY());",
                                                dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("SETTINGSXML", EncodeFormularyCTeOSFields(Formulary));
            parameters.Add("KIND", FormularyKindEnum.CTeOS.GetHashCode());

            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction,
                                                    CommandType.Text,
                                                    commandText,
                                                    parameters));
        }

        /// <summary>
        /// Inserts a TBPRINTER row, then passes the new id with the printer's keys to
        /// InsertPrinterKeys, and returns the printer id. The keys are handed over only after the
        /// printer id exists.
        /// </summary>
        public override int AddPrinter(PrinterVO objPrinter)
        {
            string commandText = String.Format("INSERT INTO TBPRINTER (NAME, DRIVERID) VALUES ({0}NAME, {0}DRIVERID) SELECT CONVERT(bigint,SCOPE_IDENTITY())", 
                                                dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("NAME", objPrinter.name);
            // DRIVERID is NULL when there is no driver or when its Id is zero or below. For
            // example, Driver.Id 3 stores 3 and Driver.Id 0 stores NULL. The (object) cast gives
            // both branches of the conditional one type.
            parameters.Add("DRIVERID", (objPrinter.Driver != null && objPrinter.Driver.Id > 0) ? (object)objPrinter.Driver.Id : DBNull.Value);

            int id = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, 
                                                    CommandType.Text,
                                                    commandText,
                                                    parameters));
            InsertPrinterKeys(id, objPrinter.PrinterKeys);

            return id;
        }

        /// <summary>
        /// Inserts an output job into TBNDDJOB with its formularies and returns the new job id,
        /// which is also stored on the VO. The concrete VO type decides which settings are copied
        /// into the locals below. A setting that a type does not supply keeps its declared default.
        /// A link component tree, if present, is written before the job row, and the formularies
        /// are written after it.
        /// </summary>
        public override int AddTorrelioJob(eForms.VO.Job.TorrelioJobVO objTorrelioJob)
        {
            // These locals are the values written for job types that lack a setting. ETIMEOUT
            // defaults to 1, FILESIZE to 0, FILEINTEGRATION to an empty string, and the formulary
            // ids to null. Most ids start at InitField.iNumberOpt and are later written only when
            // above zero.
            int filesize = 0;
            string filetag = string.Empty;
            int timeout = 1;
            int? formularysettingsid = null;
            int? formularylandscapesettingsid = null;
            int? formularytype = null;
            int? mdfeformularysettingsid = null;

            bool grouped = false;
            int B2BEmailAccountId = InitField.iNumberOpt;
            int B2BBodySubjectId = InitField.iNumberOpt;
            int dynamicFieldId = InitField.iNumberOpt;
            int clearableFieldsId = InitField.iNumberOpt;
            bool useOnlyFormsOutputConfig = false;

            long IntegrationId = InitField.iNumberOpt;

            bool validateDocumentsBeforeSend = false;
            bool useMedicalSummaryLine = false;
            bool ignoreFirstMedicalLine = false;
            int contingencyType = InitField.iNumberOpt;
            bool NotPrintDetVag = false;
            bool HideRemDocuments = false;
            bool SendPDFWithXML = false;
            bool SendOtherDocumentsWithPDF = false;
            bool GenerateErrorIntegration = false;
            int ReturnReceiptTimeout = 0;
            bool AutomateNullifyNormal = false;
            bool AutomateCanInu = false;
            bool AutomateContingencyDocumentsGenerationSend = false;
            bool AutomateContingencyDocumentsGenerationReturn = false;
            bool ReuseSerieAndNDocNormal = false;
            int SendTimeout = 0;
            long FormatFieldsId = InitField.iNumberOpt;
            bool IgnoreMedicalData = false;
            bool SequentialPrint = false;
            bool ignoreAccessKeyChanges = false;
            String eventsJobKey = null;
            // createAllProductsLine starts as true and only the NFe branch changes it, so every
            // other job type stores CREATEALLPRODUCTSLINE as 1.
            bool createAllProductsLine = true;
            // 0 means no SVC connection. Only NFe and CTe jobs that carry an SVCConnection replace
            // it, and only a value above zero reaches the row.
            long svcConnectionId = 0;
            int eventexecutorid = InitField.iNumberOpt;

            bool UseSyncWS = false;

            String PowerBIConfig = null;

            // kind is written back onto the caller's VO as well as into the row, as its
            // TorrelioJobType. Types not listed here keep whatever kind the caller set.
            if (objTorrelioJob is TorrelioFormJobVO)
            {
                objTorrelioJob.kind = (int)TorrelioJobType.Forms;
            }
            else if (objTorrelioJob is TorrelioDPSJobVO)
            {
                objTorrelioJob.kind = (int)TorrelioJobType.DPS;
            }
            else if (objTorrelioJob is TorrelioFPSJobVO)
            {
                objTorrelioJob.kind = (int)TorrelioJobType.FPS;
            }
            else if (objTorrelioJob is TorrelioFilterJobVO)
            {
                objTorrelioJob.kind = (int)TorrelioJobType.Filter;
                // A filter job supplies only its file integration tag and, when present, its
                // integration id. All electronic-document settings keep their defaults.
                filetag = ((TorrelioFilterJobVO)objTorrelioJob).FileIntegration;

                if (((TorrelioFilterJobVO)objTorrelioJob).Integration != null)
                    IntegrationId = ((TorrelioFilterJobVO)objTorrelioJob).Integration.Id;
            }
            else if (objTorrelioJob is TorrelioNfeJobVO || objTorrelioJob is TorrelioCteJobVO || objTorrelioJob is TorrelioMDFeJobVO)
            {
                // NFe, CTe and MDFe VOs are all cast to TORRELIOEletronicJobVO for their shared
                // settings, so each must be castable to it. The branches that follow add the
                // settings specific to each type.
                filesize = ((TORRELIOEletronicJobVO)objTorrelioJob).FileSize;
                filetag = ((TORRELIOEletronicJobVO)objTorrelioJob).FileIntegration;
                timeout = ((TORRELIOEletronicJobVO)objTorrelioJob).ETimeOut;

                if (((TORRELIOEletronicJobVO)objTorrelioJob).ClearableFieldsCollection != null)
                    clearableFieldsId = ((TORRELIOEletronicJobVO)objTorrelioJob).ClearableFieldsCollection.Id;

                grouped = ((TORRELIOEletronicJobVO)objTorrelioJob).Grouped;

                if (((TORRELIOEletronicJobVO)objTorrelioJob).Integration != null)
                    IntegrationId = ((TORRELIOEletronicJobVO)objTorrelioJob).Integration.Id;

                SendPDFWithXML = ((TORRELIOEletronicJobVO)objTorrelioJob).SendPDFWithXML;
                SendOtherDocumentsWithPDF = ((TORRELIOEletronicJobVO)objTorrelioJob).SendOtherDocumentsWithPDF;
                GenerateErrorIntegration = ((TORRELIOEletronicJobVO)objTorrelioJob).GenerateErrorIntegration;
                // UseOnlyFormsOutput and UseSyncWS are read from the base job VO, but only in this
                // branch. For other types both are stored as false.
                useOnlyFormsOutputConfig = objTorrelioJob.UseOnlyFormsOutput;

                UseSyncWS = objTorrelioJob.UseSyncWS;
                // An MDFe job always stores USESYNCWS as true, whatever the VO says. NFe and CTe
                // jobs keep the VO's value.
                if (objTorrelioJob is TorrelioMDFeJobVO) UseSyncWS = true;

                validateDocumentsBeforeSend = ((TORRELIOEletronicJobVO)objTorrelioJob).ValidateDocumentsBeforeSend;
                ReturnReceiptTimeout = ((TORRELIOEletronicJobVO)objTorrelioJob).ReturnReceiptTimeout;
                AutomateNullifyNormal = ((TORRELIOEletronicJobVO)objTorrelioJob).AutomateNullifyNormal;
                AutomateCanInu = ((TORRELIOEletronicJobVO)objTorrelioJob).AutomateCanInu;
                AutomateContingencyDocumentsGenerationSend = ((TORRELIOEletronicJobVO)objTorrelioJob).AutomateContingencyDocumentsGenerationSend;
                AutomateContingencyDocumentsGenerationReturn = ((TORRELIOEletronicJobVO)objTorrelioJob).AutomateContingencyDocumentsGenerationReturn;
                ReuseSerieAndNDocNormal = ((TORRELIOEletronicJobVO)objTorrelioJob).ReuseSerieAndNDocNormal;
                SendTimeout = ((TORRELIOEletronicJobVO)objTorrelioJob).SendTimeout;

                if (((TORRELIOEletronicJobVO)objTorrelioJob).FormatFieldsCollection != null)
                    FormatFieldsId = ((TORRELIOEletronicJobVO)objTorrelioJob).FormatFieldsCollection.Id;

                SequentialPrint = ((TORRELIOEletronicJobVO)objTorrelioJob).SequentialPrint;
                ignoreAccessKeyChanges = ((TORRELIOEletronicJobVO)objTorrelioJob).IgnoreAccessKeyChanges;

                // DynamicField is read only for electronic jobs. The other job types keep the
                // InitField.iNumberOpt default, which is written only if above zero.
                if (objTorrelioJob.DynamicField != null)
                    dynamicFieldId = objTorrelioJob.DynamicField.ID;

                // Nfe Specific Information
                if (objTorrelioJob is TorrelioNfeJobVO)
                {
                    objTorrelioJob.kind = (int)TorrelioJobType.NFe;
                    // The NFe-only settings are the B2B ids, the medical-line options, the
                    // contingency type, the product-line flag, the events key, the SVC connection,
                    // the events executor and the Power BI config.
                    B2BEmailAccountId = ((TorrelioNfeJobVO)objTorrelioJob).B2BEmailAccountId;
                    B2BBodySubjectId = ((TorrelioNfeJobVO)objTorrelioJob).B2BBodySubjectId;
                    useMedicalSummaryLine = ((TorrelioNfeJobVO)objTorrelioJob).UseMedicalSummaryLine;
                    ignoreFirstMedicalLine = ((TorrelioNfeJobVO)objTorrelioJob).IgnoreFirstMedicalLine;
                    contingencyType = ((TorrelioNfeJobVO)objTorrelioJob).ContingencyType;
                    IgnoreMedicalData = ((TorrelioNfeJobVO)objTorrelioJob).IgnoreMedicalData;
                    createAllProductsLine = ((TorrelioNfeJobVO)objTorrelioJob).CreateAllProductsLine;

                    eventsJobKey = ((TorrelioNfeJobVO)objTorrelioJob).EventsJobKey;

                    if (((TorrelioNfeJobVO)objTorrelioJob).SVCConnection != null)
                        svcConnectionId = ((TorrelioNfeJobVO)objTorrelioJob).SVCConnection.id;

                    if (((TorrelioNfeJobVO)objTorrelioJob).EventsExecutor != null)
                    {
                        eventexecutorid = ((TorrelioNfeJobVO)objTorrelioJob).EventsExecutor.id;
                    }

                    if (((TorrelioNfeJobVO)objTorrelioJob).PowerBIConfig != null)
                    {
                        // The Power BI config is stored as Json.NET text. When the VO has none,
                        // the parameter value stays null.
                        PowerBIConfig = JsonConvert.SerializeObject(((TorrelioNfeJobVO)objTorrelioJob).PowerBIConfig);
                    }


                }
                else if (objTorrelioJob is TorrelioCteJobVO)
                {
                    // The CTe kind is taken from GetHashCode, while the NFe kind uses an int cast.
                    // Both store the enum value as an integer.
                    objTorrelioJob.kind = TorrelioJobType.CTe.GetHashCode();
                    // FormularyCTe and FormularyCTeLandscape are read without null checks, so a
                    // CTe VO must carry both objects, and an Id of zero or below means none.
                    // FORMULARYTYPE is stored only together with a portrait settings id. For
                    // example, FormularyCTe.Id 5 with landscape Id 0 stores FORMULARYSETTINGSID 5,
                    // the VO's FormularyType, and a NULL FORMULARYLANDSCAPESETTINGSID.
                    if (((TorrelioCteJobVO)objTorrelioJob).FormularyCTe.Id > 0)
                    {
                        formularysettingsid = ((TorrelioCteJobVO)objTorrelioJob).FormularyCTe.Id;

                        formularytype = (int)((TorrelioCteJobVO)objTorrelioJob).FormularyType;
                    }
                    else
                    {
                        formularysettingsid = null; 

                        formularytype = null; 
                    }
                    if (((TorrelioCteJobVO)objTorrelioJob).FormularyCTeLandscape.Id > 0)
                    {
                        formularylandscapesettingsid = ((TorrelioCteJobVO)objTorrelioJob).FormularyCTeLandscape.Id;
                    }
                    else
                    {
                        formularylandscapesettingsid = null;
                    }

                    B2BEmailAccountId = ((TorrelioCteJobVO)objTorrelioJob).B2BEmailAccountId;
                    B2BBodySubjectId = ((TorrelioCteJobVO)objTorrelioJob).B2BBodySubjectId;

                    NotPrintDetVag = ((TorrelioCteJobVO)objTorrelioJob).NotPrintDetVag;
                    HideRemDocuments = ((TorrelioCteJobVO)objTorrelioJob).HideRemDocuments;

                    if (((TorrelioCteJobVO)objTorrelioJob).SVCConnection != null)
                        svcConnectionId = ((TorrelioCteJobVO)objTorrelioJob).SVCConnection.id;

                    eventsJobKey = ((TorrelioCteJobVO)objTorrelioJob).EventsJobKey;

                    if (((TorrelioCteJobVO)objTorrelioJob).EventsExecutor != null)
                    {
                        eventexecutorid = ((TorrelioCteJobVO)objTorrelioJob).EventsExecutor.id;
                    }

                    if (((TorrelioCteJobVO)objTorrelioJob).PowerBIConfig != null)
                    {
                        PowerBIConfig = JsonConvert.SerializeObject(((TorrelioCteJobVO)objTorrelioJob).PowerBIConfig);
                    }


                }
                else if (objTorrelioJob is TorrelioMDFeJobVO)
                {
                    // In a central configuration the MDFe settings id can come from either
                    // orientation, with portrait tried first. Otherwise only the portrait
                    // formulary counts. For example, with portrait Id 0 and landscape Id 8,
                    // central gives 8 and non-central gives null.
                    TorrelioMDFeJobVO mdfeJobVO = (TorrelioMDFeJobVO)objTorrelioJob;
                    bool cc = GeneralSettings.Instance.CentralConfig.IsCentralAmbient;

                    if (cc)
                    {
                        // With ?., a missing formulary makes the lifted comparison false, so the
                        // code moves on to the next case instead of throwing.
                        if (mdfeJobVO.PortraitFormularyMDFe?.Id > 0)
                        {
                            mdfeformularysettingsid = mdfeJobVO.PortraitFormularyMDFe.Id;
                        }
                        else if (mdfeJobVO.LandscapeFormularyMDFe?.Id > 0)
                        {
                            mdfeformularysettingsid = mdfeJobVO.LandscapeFormularyMDFe.Id;
                        }
                        else mdfeformularysettingsid = null;
                    }
                    else
                    {
                        // Outside a central configuration PortraitFormularyMDFe is read directly,
                        // so that object must be present.
                        if (((TorrelioMDFeJobVO)objTorrelioJob).PortraitFormularyMDFe.Id > 0)
                        {
                            mdfeformularysettingsid = ((TorrelioMDFeJobVO)objTorrelioJob).PortraitFormularyMDFe.Id;
                        }
                        else mdfeformularysettingsid = null;
                    }



                    // MDFe jobs supply no SVC connection, Power BI config or medical settings, so
                    // those columns keep the defaults declared above.
                    eventsJobKey = ((TorrelioMDFeJobVO)objTorrelioJob).EventsJobKey;

                    B2BEmailAccountId = ((TorrelioMDFeJobVO)objTorrelioJob).B2BEmailAccountId;
                    B2BBodySubjectId = ((TorrelioMDFeJobVO)objTorrelioJob).B2BBodySubjectId;

                    if (((TorrelioMDFeJobVO)objTorrelioJob).EventsExecutor != null)
                    {
                        eventexecutorid = ((TorrelioMDFeJobVO)objTorrelioJob).EventsExecutor.id;
                    }
                }

            }

            // The column list and the VALUES list are matched by position, and each {0} name needs
            // exactly one parameters.Add below. To add a column, add it to both lists and add one
            // parameter with the same name.
            string commandText = @"INSERT INTO TBNDDJOB (JOBNAME, SEQUENTIALCONTROL, LOTSIZE, KIND, FILESIZE, ETIMEOUT, PJLHEADERDATA,
                                PJLFOOTERDATA, INPUTCONNECTIONID, FILEINTEGRATION, NDDLINKCOMPONENTID, AUTOMATICFIELDS, FORMULARYSETTINGSID, CTEFORMULARYXML, MDFEFORMULARYXML, MDFEFORMULARYSETTINGSID, ENCODETYPEID, GROUPED,
                                B2BEMAILACCOUNTID,B2BBODYSUBJECTID, DYNAMICFIELDID,
                                CLEARABLEFIELDSID, USEONLYFORMSOUTPUT, INTEGRATIONID, VALIDATEDOCUMENTSBEFORESEND, USEMEDICALSUMMARYLINE,
                                IGNOREFIRSTMEDICALLINE, CONTINGENCYTYPE, NOTPRINTDETVAG, HIDEREMDOCUMENTS, SENDPDFWITHXML,
                                SENDOTHERDOCSWITHPDF, USEERRORINTEGRATION, RETURNRECEIPTTIMEOUT, CERTNAME, AUTOMATENULLIFY, AUTOMATECANINU, AUTOMATECONTINGDOCGEN,
                                REUSESERIENDOC, SENDTIMEOUT, IGNOREMEDICAL, FORMATFIELDSID,
                                AUTOMATECONTINGDOCGENRET, JOBKEY, FILEFINALTAG, SEQUENTIALPRINT, IGNOREKEYCHANGES, CREATEALLPRODUCTSLINE,
                                CONFIGXML, JOBKEYEVENTS,ADDITIONALDATAAUTOMATICFIELDS, SVCCONNECTIONID, VERSIONDLL, THREADID, EVENTEXECUTORID, EXPORTFILEFORMATID, CTELANDSCAPEFORMULARYXML, FORMULARYTYPE, FORMULARYLANDSCAPESETTINGSID, USESYNCWS, POWERBICONFIG)
                           VALUES({0}JOBNAME, {0}SEQUENTIALCONTROL, {0}LOTSIZE, {0}KIND, {0}FILESIZE, {0}ETIMEOUT, {0}PJLHEADERDATA,
                                {0}PJLFOOTERDATA, {0}INPUTCONNECTIONID, {0}FILEINTEGRATION, {0}NDDLINKCOMPONENTID, {0}AUTOMATICFIELDS, {0}FORMULARYSETTINGSID, {0}CTEFORMULARYXML, {0}MDFEFORMULARYXML, {0}MDFEFORMULARYSETTINGSID, {0}ENCODETYPEID, {0}GROUPED,
                                {0}B2BEMAILACCOUNTID,{0}B2BBODYSUBJECTID, {0}DYNAMICFIELDID,
                                {0}CLEARABLEFIELDSID, {0}USEONLYFORMSOUTPUT, {0}INTEGRATIONID, {0}VALIDATEDOCUMENTSBEFORESEND, {0}USEMEDICALSUMMARYLINE,
                                {0}IGNOREFIRSTMEDICALLINE, {0}CONTINGENCYTYPE, {0}NOTPRINTDETVAG, {0}HIDEREMDOCUMENTS, {0}SENDPDFWITHXML,
                                {0}SENDOTHERDOCSWITHPDF, {0}USEERRORINTEGRATION, {0}RETURNRECEIPTTIMEOUT, {0}CERTNAME, {0}AUTOMATENULLIFY, {0}AUTOMATECANINU, {0}AUTOMATECONTINGDOCGEN,
                                {0}REUSESERIENDOC, {0}SENDTIMEOUT, {0}IGNOREMEDICAL, {0}FORMATFIELDSID,
                                {0}AUTOMATECONTINGDOCGENRET, {0}JOBKEY, {0}FILEFINALTAG, {0}SEQUENTIALPRINT, {0}IGNOREKEYCHANGES,
                                {0}CREATEALLPRODUCTSLINE, {0}CONFIGXML, {0}JOBKEYEVENTS, {0}ADDITIONALDATAAUTOMATICFIELDS, {0}SVCCONNECTIONID, {0}VERSIONDLL, {0}THREADID, {0}EVENTEXECUTORID, {0}EXPORTFILEFORMATID, {0}CTELANDSCAPEFORMULARYXML, {0}FORMULARYTYPE, {0}FORMULARYLANDSCAPESETTINGSID, {0}USESYNCWS, {0}POWERBICONFIG)
                           SELECT CONVERT(bigint,SCOPE_IDENTITY())";

            // The statement contains no braces other than the {0} slots, so all of them take the
            // provider prefix in this one call.
            commandText = String.Format(commandText, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("JOBNAME", objTorrelioJob.jobName);
            parameters.Add("SEQUENTIALCONTROL", objTorrelioJob.sequentialControl);
            parameters.Add("LOTSIZE", objTorrelioJob.lotSize);
            // kind was set above from the VO type for Forms, DPS, FPS, Filter, NFe and CTe jobs,
            // and it is stored as the VO now holds it.
            parameters.Add("KIND", objTorrelioJob.kind);
            parameters.Add("FILESIZE", filesize);
            parameters.Add("ETIMEOUT", timeout);
            // PJL text that is null, empty or only whitespace is stored as NULL.
            parameters.Add("PJLHEADERDATA", !String.IsNullOrWhiteSpace(objTorrelioJob.PjlHeaderData) ? (object)objTorrelioJob.PjlHeaderData : DBNull.Value);
            parameters.Add("PJLFOOTERDATA", !String.IsNullOrWhiteSpace(objTorrelioJob.pjlFooterData) ? (object)objTorrelioJob.pjlFooterData : DBNull.Value);
            // InputConnection is cast to ConnectionVO and read without a null check, so every
            // output job needs an input connection. AddTorrelioEntryJob instead writes NULL when
            // the connection is missing.
            parameters.Add("INPUTCONNECTIONID", ((ConnectionVO)objTorrelioJob.InputConnection).id);
            parameters.Add("FILEINTEGRATION", filetag);

            // The link tree is inserted before the job row, as a root with GROUPID NULL, and its
            // root id goes into NDDLINKCOMPONENTID. InitField.iNumberOpt is passed as parentId
            // only to fill the argument, because a root ignores it.
            if (objTorrelioJob.TORRELIOLinkComponent == null)
            {
                parameters.Add("NDDLINKCOMPONENTID", DBNull.Value);
            }
            else
            {
                int linkComponentId = ADDNDDLinkComponent(objTorrelioJob.TORRELIOLinkComponent, true, InitField.iNumberOpt);
                parameters.Add("NDDLINKCOMPONENTID", linkComponentId);
            }
            // The automatic fields and the additional data are each encoded into a single column
            // value.
            parameters.Add("AUTOMATICFIELDS", EncodeAutomaticFields(objTorrelioJob.AutomaticFields));
            parameters.Add("ADDITIONALDATAAUTOMATICFIELDS", EncodeAddicionalData(objTorrelioJob.DadosAdicionais));
            // Nullable ids become DBNull when they have no value. The (object) cast boxes the int?
            // so both branches of the conditional share a type.
            parameters.Add("FORMULARYSETTINGSID", formularysettingsid.HasValue ? (object)formularysettingsid : DBNull.Value);
            parameters.Add("FORMULARYLANDSCAPESETTINGSID", formularylandscapesettingsid.HasValue ? (object)formularylandscapesettingsid : DBNull.Value);
            parameters.Add("FORMULARYTYPE", formularytype.HasValue ? (object)formularytype : DBNull.Value);
            parameters.Add("MDFEFORMULARYSETTINGSID", mdfeformularysettingsid.HasValue ? (object)mdfeformularysettingsid : DBNull.Value);

            // The CTe XML encodings exist only for CTe jobs and the MDFe XML only for MDFe jobs.
            // Every other type passes null for all three.
            string ctef = null;
            string ctefl = null;
            string mdfef = null;

            if (objTorrelioJob is TorrelioCteJobVO)
            {
                ctef = EncodeCTeFormulary((TorrelioCteJobVO)objTorrelioJob);
                ctefl = EncodeCTeLandscapeFormulary((TorrelioCteJobVO)objTorrelioJob);
            }

            if (objTorrelioJob is TorrelioMDFeJobVO) mdfef = EncodeMDFeFormulary((TorrelioMDFeJobVO)objTorrelioJob);

            parameters.Add("CTEFORMULARYXML", ctef);
            parameters.Add("CTELANDSCAPEFORMULARYXML", ctefl);
            parameters.Add("MDFEFORMULARYXML", mdfef);

            parameters.Add("ENCODETYPEID", objTorrelioJob.EncodeType.GetHashCode());
            parameters.Add("GROUPED", grouped ? 1 : 0);

            // Each of these ids is stored only when above zero, and zero or below becomes NULL.
            // For example, an NFe job with B2BEmailAccountId 4 stores 4, while a value of 0 stores
            // NULL.
            parameters.Add("B2BEMAILACCOUNTID", (B2BEmailAccountId > 0 ? (object)B2BEmailAccountId : DBNull.Value));
            parameters.Add("B2BBODYSUBJECTID", (B2BBodySubjectId > 0 ? (object)B2BBodySubjectId : DBNull.Value));
            parameters.Add("DYNAMICFIELDID", (dynamicFieldId > 0 ? (object)dynamicFieldId : DBNull.Value));
            parameters.Add("CLEARABLEFIELDSID", (clearableFieldsId > 0 ? (object)clearableFieldsId : DBNull.Value));
            parameters.Add("USEONLYFORMSOUTPUT", useOnlyFormsOutputConfig ? 1 : 0);
            parameters.Add("INTEGRATIONID", (IntegrationId > 0 ? (object)IntegrationId : DBNull.Value));
            parameters.Add("VALIDATEDOCUMENTSBEFORESEND", validateDocumentsBeforeSend ? 1 : 0);
            parameters.Add("USEMEDICALSUMMARYLINE", useMedicalSummaryLine ? 1 : 0);
            parameters.Add("IGNOREFIRSTMEDICALLINE", ignoreFirstMedicalLine ? 1 : 0);
            parameters.Add("CONTINGENCYTYPE", (contingencyType > 0 ? (object)contingencyType : DBNull.Value));
            parameters.Add("NOTPRINTDETVAG", NotPrintDetVag ? 1 : 0);
            parameters.Add("HIDEREMDOCUMENTS", HideRemDocuments ? 1 : 0);
            parameters.Add("SENDPDFWITHXML", SendPDFWithXML ? 1 : 0);
            parameters.Add("SENDOTHERDOCSWITHPDF", SendOtherDocumentsWithPDF ? 1 : 0);
            parameters.Add("USEERRORINTEGRATION", GenerateErrorIntegration ? 1 : 0);
            // The timeouts are stored as plain numbers, so types that never set them store 0.
            parameters.Add("RETURNRECEIPTTIMEOUT", ReturnReceiptTimeout);
            parameters.Add("CERTNAME", objTorrelioJob.CertName);
            parameters.Add("AUTOMATENULLIFY", AutomateNullifyNormal ? 1 : 0);
            parameters.Add("AUTOMATECANINU", AutomateCanInu ? 1 : 0);
            parameters.Add("AUTOMATECONTINGDOCGEN", AutomateContingencyDocumentsGenerationSend ? 1 : 0);
            parameters.Add("REUSESERIENDOC", ReuseSerieAndNDocNormal ? 1 : 0);
            parameters.Add("SENDTIMEOUT", SendTimeout);
            parameters.Add("IGNOREMEDICAL", IgnoreMedicalData ? 1 : 0);
            parameters.Add("FORMATFIELDSID", (FormatFieldsId > 0 ? (object)FormatFieldsId : DBNull.Value));
            parameters.Add("AUTOMATECONTINGDOCGENRET", AutomateContingencyDocumentsGenerationReturn ? 1 : 0);

            // A JobKey or FileFinalTag that is blank or only whitespace is stored as NULL.
            parameters.Add("JOBKEY", !String.IsNullOrWhiteSpace(objTorrelioJob.JobKey) ? (object)objTorrelioJob.JobKey : DBNull.Value);
            parameters.Add("FILEFINALTAG", !String.IsNullOrWhiteSpace(objTorrelioJob.FileFinalTag) ? (object)objTorrelioJob.FileFinalTag : DBNull.Value);
            parameters.Add("SEQUENTIALPRINT", SequentialPrint ? 1 : 0);
            parameters.Add("IGNOREKEYCHANGES", ignoreAccessKeyChanges ? 1 : 0);
            parameters.Add("CREATEALLPRODUCTSLINE", createAllProductsLine ? 1 : 0);
            // CONFIGXML is encoded from the whole VO, whatever its concrete type.
            parameters.Add("CONFIGXML", EncodeJobConfigXml(objTorrelioJob));
            parameters.Add("JOBKEYEVENTS", eventsJobKey);
            parameters.Add("SVCCONNECTIONID", svcConnectionId > 0 ? (object)svcConnectionId : DBNull.Value);
            // A blank VersionDll is stored as "1.0".
            parameters.Add("VERSIONDLL", string.IsNullOrWhiteSpace(objTorrelioJob.VersionDll) ? "1.0" : objTorrelioJob.VersionDll);
            // USESYNCWS is passed as a bool, unlike the other flags, which are converted to 1 or
            // 0.
            parameters.Add("USESYNCWS", UseSyncWS);
            parameters.Add("POWERBICONFIG", PowerBIConfig);

            // THREADID is set only when the VO already carries a saved thread with an id above
            // zero. AddThreadJob can also set it later with an UPDATE.
            if (objTorrelioJob.ThreadTORRELIOJob != null && objTorrelioJob.ThreadTORRELIOJob.id > 0)
                parameters.Add("THREADID", (objTorrelioJob.ThreadTORRELIOJob.id));
            else parameters.Add("THREADID", DBNull.Value);

            if (eventexecutorid > 0)
                parameters.Add("EVENTEXECUTORID", eventexecutorid);
            else parameters.Add("EVENTEXECUTORID", DBNull.Value);

            // EXPORTFILEFORMATID is NULL when there is no export file format. Its Id is not tested
            // against zero.
            parameters.Add("EXPORTFILEFORMATID", objTorrelioJob.ExportFileFormat == null ? DBNull.Value : (object)objTorrelioJob.ExportFileFormat.Id);

            // The new id is stored on the VO before the formularies are written. AddFormulary
            // takes NDDJOBID from each formulary's TorrelioJob.id.
            objTorrelioJob.id = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, 
                                            CommandType.Text, commandText, parameters));

            // Only formularies with no ParentFormulary are taken from the job's list. Each one is
            // inserted, then each entry of its own Formularies. A child that also appears directly
            // in objTorrelioJob.Formulary is skipped at that level and written only through its
            // parent. Nesting deeper than two levels is not walked. Each returned id is written
            // back to its VO.
            foreach (FormularyVO objNddjobFormulary in objTorrelioJob.Formulary)
            {
                if (objNddjobFormulary.ParentFormulary == null)
                {
                    objNddjobFormulary.Id = AddFormulary(objNddjobFormulary);

                    foreach (FormularyVO objTorrelioJobInnerFormulary in objNddjobFormulary.Formularies)
                    {
                        objTorrelioJobInnerFormulary.Id = AddFormulary(objTorrelioJobInnerFormulary);
                    }
                }
            }

            // The id returned is the job row's id, already stored on the VO before the formularies
            // were written.
            return objTorrelioJob.id;
        }

        /// <summary>
        /// Inserts an entry job into TBNDDJOB and returns its id, which is also stored on the VO.
        /// Unlike AddTorrelioJob, the kind is read from the VO rather than set from its type. That
        /// kind chooses both the SQL text and the type the VO is cast to. EntryNFe, EntryCTeOS and
        /// EntryMDFe have their own branches, and every other kind is treated as a CTe entry job.
        /// </summary>
        public override int AddTorrelioEntryJob(TorrelioEntryJobVO objEntryTorrelioJob)
        {
            long integrationId = InitField.iNumberOpt;
            int connectionid = InitField.iNumberOpt;

            if (objEntryTorrelioJob.Integration != null)
                integrationId = objEntryTorrelioJob.Integration.Id;

            // The kind must already be set on the VO to match its concrete type. A mismatch makes
            // the casts below throw InvalidCastException.
            bool IsNFeRecepcao = objEntryTorrelioJob.kind == (int)TorrelioJobType.EntryNFe;
            bool IsCTeOSRecepcao = objEntryTorrelioJob.kind == (int)TorrelioJobType.EntryCTeOS;
            bool IsMDFeRecepcao = objEntryTorrelioJob.kind == (int)TorrelioJobType.EntryMDFe;


            String commandText = String.Empty;

            // The three statements differ in their columns. NFe has IGNOREKEYCHANGES and
            // POWERBICONFIG but no FORMULARYSETTINGSID. CTeOS has FORMULARYSETTINGSID but no
            // POWERBICONFIG. The last statement, used for MDFe and CTe, has both. The parameter
            // branches below add exactly those names for each kind, so a column change here needs
            // the matching change there.
            if (IsNFeRecepcao)
            {
                commandText = @"INSERT INTO TBNDDJOB (JOBNAME, INPUTCONNECTIONID, FILEINTEGRATION, INTEGRATIONID, USEERRORINTEGRATION, CERTNAME, JOBKEY, KIND, ENCODETYPEID,
                           B2BEMAILACCOUNTID, B2BBODYSUBJECTID, IGNOREKEYCHANGES, ENTRYXML, DYNAMICFIELDID, CONFIGXML, ENTRYEXECUTORID, EXPORTFILEFORMATID, POWERBICONFIG, JOBKEYRECEPCAO) VALUES({0}JOBNAME, {0}INPUTCONNECTIONID, {0}FILEINTEGRATION, {0}INTEGRATIONID,
                           {0}USEERRORINTEGRATION, {0}CERTNAME, {0}JOBKEY, {0}KIND, {0}ENCODETYPEID, {0}B2BEMAILACCOUNTID, {0}B2BBODYSUBJECTID, {0}IGNOREKEYCHANGES,
                           {0}ENTRYXML, {0}DYNAMICFIELDID, {0}CONFIGXML, {0}ENTRYEXECUTORID, {0}EXPORTFILEFORMATID,  {0}POWERBICONFIG, {0}JOBKEYRECEPCAO); SELECT CONVERT(bigint,SCOPE_IDENTITY())";
            }
            else if (IsCTeOSRecepcao)
            {
                commandText = @"INSERT INTO TBNDDJOB (JOBNAME, INPUTCONNECTIONID, FILEINTEGRATION, INTEGRATIONID, USEERRORINTEGRATION, CERTNAME, JOBKEY, KIND, ENCODETYPEID,
                           B2BEMAILACCOUNTID, B2BBODYSUBJECTID, ENTRYXML,FORMULARYSETTINGSID,DYNAMICFIELDID, CONFIGXML, ENTRYEXECUTORID, EXPORTFILEFORMATID, JOBKEYRECEPCAO) VALUES({0}JOBNAME, {0}INPUTCONNECTIONID, {0}FILEINTEGRATION, {0}INTEGRATIONID,
                           {0}USEERRORINTEGRATION, {0}CERTNAME, {0}JOBKEY, {0}KIND, {0}ENCODETYPEID, {0}B2BEMAILACCOUNTID, {0}B2BBODYSUBJECTID,
                           {0}ENTRYXML, {0}FORMULARYSETTINGSID, {0}DYNAMICFIELDID, {0}CONFIGXML, {0}ENTRYEXECUTORID, {0}EXPORTFILEFORMATID, {0}JOBKEYRECEPCAO); SELECT CONVERT(bigint,SCOPE_IDENTITY())";
            }
            else
            {
                // For mdfe is the same statement
                commandText = @"INSERT INTO TBNDDJOB (JOBNAME, INPUTCONNECTIONID, FILEINTEGRATION, INTEGRATIONID, USEERRORINTEGRATION, CERTNAME, JOBKEY, KIND, ENCODETYPEID,
                           B2BEMAILACCOUNTID, B2BBODYSUBJECTID, ENTRYXML,FORMULARYSETTINGSID,DYNAMICFIELDID, CONFIGXML, ENTRYEXECUTORID, EXPORTFILEFORMATID, POWERBICONFIG, JOBKEYRECEPCAO) VALUES({0}JOBNAME, {0}INPUTCONNECTIONID, {0}FILEINTEGRATION, {0}INTEGRATIONID,
                           {0}USEERRORINTEGRATION, {0}CERTNAME, {0}JOBKEY, {0}KIND, {0}ENCODETYPEID, {0}B2BEMAILACCOUNTID, {0}B2BBODYSUBJECTID,
                           {0}ENTRYXML, {0}FORMULARYSETTINGSID, {0}DYNAMICFIELDID, {0}CONFIGXML, {0}ENTRYEXECUTORID, {0}EXPORTFILEFORMATID, {0}POWERBICONFIG, {0}JOBKEYRECEPCAO); SELECT CONVERT(bigint,SCOPE_IDENTITY())";

            }

            commandText = String.Format(
                commandText,
                dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);


            parameters.Add("JOBNAME", objEntryTorrelioJob.jobName);


            // An input connection is optional for entry jobs. A missing one, or an id of zero or
            // below, is stored as NULL.
            if (objEntryTorrelioJob.InputConnection != null)
                connectionid = objEntryTorrelioJob.InputConnection.id;
            if (connectionid > 0)
                parameters.Add("INPUTCONNECTIONID", connectionid);
            else
                parameters.Add("INPUTCONNECTIONID", DBNull.Value);

            parameters.Add("FILEINTEGRATION", objEntryTorrelioJob.FileIntegration);

            if (objEntryTorrelioJob.DynamicField != null && objEntryTorrelioJob.DynamicField.ID > 0)
                parameters.Add("DYNAMICFIELDID", (objEntryTorrelioJob.DynamicField.ID));
            else
                parameters.Add("DYNAMICFIELDID", DBNull.Value);

            if (integrationId > 0)
                parameters.Add("INTEGRATIONID", integrationId);
            else
                parameters.Add("INTEGRATIONID", DBNull.Value);

            // The fields common to every entry kind are added before the kind-specific branch.
            parameters.Add("USEERRORINTEGRATION", objEntryTorrelioJob.UseErrorIntegration ? 1 : 0);
            parameters.Add("CERTNAME", objEntryTorrelioJob.CertName);
            // JobKey is written as given here, whereas AddTorrelioJob stores a blank key as NULL.
            parameters.Add("JOBKEY", objEntryTorrelioJob.JobKey);
            parameters.Add("KIND", objEntryTorrelioJob.kind);
            parameters.Add("ENCODETYPEID", objEntryTorrelioJob.EncodeType.GetHashCode());


            if (objEntryTorrelioJob.B2BEmailAccountId > 0)
                parameters.Add("B2BEMAILACCOUNTID", objEntryTorrelioJob.B2BEmailAccountId);
            else
                parameters.Add("B2BEMAILACCOUNTID", DBNull.Value);

            if (objEntryTorrelioJob.B2BBodySubjectId > 0)
                parameters.Add("B2BBODYSUBJECTID", objEntryTorrelioJob.B2BBodySubjectId);
            else
                parameters.Add("B2BBODYSUBJECTID", DBNull.Value);


            // The kind-specific parameters are chosen in the same order as the SQL text above, so
            // each branch fills the columns its statement names.
            if (IsNFeRecepcao)
            {

                TorrelioEntryNFeJobVO nfeEntryJob = (TorrelioEntryNFeJobVO)objEntryTorrelioJob;

                parameters.Add("IGNOREKEYCHANGES", nfeEntryJob.IgnoreAccessKeyChanges ? 1 : 0);
                // The NFe entry settings are encoded into ENTRYXML, together with the access-key
                // flag that only the NFe statement has.
                parameters.Add("ENTRYXML", EncodeEntryNFeDocumentsConfigFields(nfeEntryJob));

                if (nfeEntryJob.PowerBIConfig != null)
                {
                    String PowerBiConfig = JsonConvert.SerializeObject(nfeEntryJob.PowerBIConfig);
                    parameters.Add("POWERBICONFIG", PowerBiConfig);
                }
                else parameters.Add("POWERBICONFIG", DBNull.Value);


            }
            else if (IsCTeOSRecepcao)
            {

                TorrelioEntryCTeOSJobVO cteEntryJob = (TorrelioEntryCTeOSJobVO)objEntryTorrelioJob;
                parameters.Add("ENTRYXML", EncodeEntryCTeOSDocumentsConfigFields(cteEntryJob));

                if (cteEntryJob.FormularyCTeOS != null && cteEntryJob.FormularyCTeOS.Id > 0)
                    parameters.Add("FORMULARYSETTINGSID", cteEntryJob.FormularyCTeOS.Id);
                else
                    parameters.Add("FORMULARYSETTINGSID", DBNull.Value);
            }
            else if (IsMDFeRecepcao)
            {
                TorrelioEntryMDFeJobVO mdfeEntryJob = (TorrelioEntryMDFeJobVO)objEntryTorrelioJob;
                // The MDFe entry settings are serialized with CoreUtil.Serialize. POWERBICONFIG
                // and FORMULARYSETTINGSID are always NULL for this kind, even though its statement
                // has both columns.
                parameters.Add("ENTRYXML", CoreUtil.Serialize(mdfeEntryJob.XMLConfig, null));
                parameters.Add("POWERBICONFIG", DBNull.Value);
                parameters.Add("FORMULARYSETTINGSID", DBNull.Value);
            }
            else
            {
                // Any kind not matched above reaches this cast, so the VO must be a
                // TorrelioEntryCTeJobVO.
                TorrelioEntryCTeJobVO cteEntryJob = (TorrelioEntryCTeJobVO)objEntryTorrelioJob;
                parameters.Add("ENTRYXML", EncodeEntryCTeDocumentsConfigFields(cteEntryJob));

                if (cteEntryJob.FormularyCTe != null && cteEntryJob.FormularyCTe.Id > 0)
                    parameters.Add("FORMULARYSETTINGSID", cteEntryJob.FormularyCTe.Id);
                else
                    parameters.Add("FORMULARYSETTINGSID", DBNull.Value);

                if (cteEntryJob.PowerBIConfig != null)
                {
                    String PowerBiConfig = JsonConvert.SerializeObject(cteEntryJob.PowerBIConfig);
                    parameters.Add("POWERBICONFIG", PowerBiConfig);
                }
                else parameters.Add("POWERBICONFIG", DBNull.Value);
            }

            // CONFIGXML is encoded from the whole entry VO with the same helper AddTorrelioJob
            // uses.
            parameters.Add("CONFIGXML", EncodeJobConfigXml(objEntryTorrelioJob));

            if (objEntryTorrelioJob.EntryExecutor != null && objEntryTorrelioJob.EntryExecutor.id > 0)
                parameters.Add("ENTRYEXECUTORID", (objEntryTorrelioJob.EntryExecutor.id));
            else
                parameters.Add("ENTRYEXECUTORID", DBNull.Value);

            // JOBKEYRECEPCAO is written as given, with no blank check.
            parameters.Add("JOBKEYRECEPCAO", objEntryTorrelioJob.JobKeyEntry);

            parameters.Add("EXPORTFILEFORMATID", objEntryTorrelioJob.ExportFileFormat == null ? DBNull.Value : (object)objEntryTorrelioJob.ExportFileFormat.Id);

            // The id is stored on the VO before the formulary loop, because AddFormulary reads it
            // through each formulary's TorrelioJob to fill NDDJOBID.
            objEntryTorrelioJob.id = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, 
                                                CommandType.Text, 
                                                commandText, 
                                                parameters));

            // Same two-level formulary write as AddTorrelioJob: parents first, so their Id exists
            // when the children read ParentFormulary.Id.
            foreach (FormularyVO objNddjobFormulary in objEntryTorrelioJob.Formulary)
            {
                if (objNddjobFormulary.ParentFormulary == null)
                {
                    objNddjobFormulary.Id = AddFormulary(objNddjobFormulary);

                    foreach (FormularyVO objTorrelioJobInnerFormulary in objNddjobFormulary.Formularies)
                    {
                        objTorrelioJobInnerFormulary.Id = AddFormulary(objTorrelioJobInnerFormulary);
                    }
                }
            }

            return objEntryTorrelioJob.id;
        }

        /// <summary>
        /// Inserts a TBTHREADJOB row with EVENT 0, then points each listed job at it by updating
        /// TBNDDJOB.THREADID, and returns the thread id. The jobs must already be saved so their
        /// ids match rows. An empty job list leaves only the insert. InsertEventsExecutor writes to
        /// the same table with EVENT 1, so EVENT separates the two kinds of row.
        /// </summary>
        public override int AddThreadJob(ThreadTORRELIOJobVO objThreadTORRELIOJob)
        {
            int ret = 0;
            // The placeholders use a literal @ prefix and contain no {0}, so the String.Format
            // call returns the text unchanged.
            String commandText = "INSERT INTO TBTHREADJOB (NAME, PRIORITY, MOUNTLOTSBYFILE, COLDINSTANCEID, EVENT, VERSIONDLL) VALUES (@NAME, @PRIORITY, @MOUNTLOTSBYFILE, @COLDINSTANCEID, @EVENT, @VERSIONDLL) SELECT CONVERT(bigint,SCOPE_IDENTITY())";
            commandText = String.Format(
                commandText,
                dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("NAME", objThreadTORRELIOJob.name);
            parameters.Add("PRIORITY", objThreadTORRELIOJob.jobPriority);
            parameters.Add("MOUNTLOTSBYFILE", objThreadTORRELIOJob.MountLotsByFile ? 1 : 0);

            if (objThreadTORRELIOJob.ColdInstance != null)
            {
                // COLDINSTANCEID is passed as the Id's string form here, whereas
                // InsertEventsExecutor passes the Id itself.
                parameters.Add("COLDINSTANCEID", objThreadTORRELIOJob.ColdInstance.Id.ToString());
            }
            else
            {
                parameters.Add("COLDINSTANCEID", DBNull.Value);
            }
            parameters.Add("EVENT", 0);
            parameters.Add("VERSIONDLL", objThreadTORRELIOJob.VersionDll);

            ret = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, commandText, parameters));

            // The thread id and each job id are integers put into the UPDATE text. One statement
            // runs per job on the same connection and transaction, and the new id is not stored on
            // objThreadTORRELIOJob.
            foreach (TorrelioJobVO objTorrelioJob in objThreadTORRELIOJob.TorrelioJobs)
            {
                commandText = "UPDATE TBNDDJOB SET THREADID = " + ret.ToString() + " WHERE ID = " + objTorrelioJob.id.ToString();
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, commandText);                
            }

            return ret;
        }

        /// <summary>
        /// Recursively writes a link component tree to TBNDDLINKCOMPONENT and returns the id of the
        /// row for link. A group gets KIND 0, and each of its children is written with GROUPID set
        /// to the group's new id. Any other component gets KIND 1 and ends the recursion. A root
        /// gets GROUPID NULL and ignores parentId. For example, a root group holding two outputs
        /// gives three rows: the group with GROUPID NULL, then two KIND 1 rows whose GROUPID is the
        /// group's id.
        /// </summary>
        public override int ADDNDDLinkComponent(TORRELIOLinkComponentVO link, bool isRoot, int parentId)
        {
            int isjoin;

            if (link is TORRELIOLinkGroupVO)
            {
                isjoin = 0;
            }
            else
            {
                isjoin = 1;
            }

            // Values go straight into the SQL text rather than into parameters, separated by
            // uUtil.FieldSep. Each value is an integer or the literal null.
            StringBuilder insertSQL = new StringBuilder();
            insertSQL.Append("INSERT INTO TBNDDLINKCOMPONENT (KIND, GROUPID, OUTPUTID) VALUES( ");
            insertSQL.Append(isjoin).Append(uUtil.FieldSep);


            if (isRoot)
            {
                insertSQL.Append("null").Append(uUtil.FieldSep);
            }
            else
            {
                insertSQL.Append(parentId).Append(uUtil.FieldSep);
            }

            // Every component, groups included, needs an OutputConnection, because its id is read
            // without a null check.
            insertSQL.Append(link.OutputConnection.id);
            insertSQL.Append(") SELECT CONVERT(bigint,SCOPE_IDENTITY())");

            String command = insertSQL.ToString();
            int id = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, command));

            // Children are inserted after their group so that its id exists for their GROUPID. The
            // walk is depth-first, so a nested group is fully written before its next sibling.
            if (isjoin == 0)
            {
                TORRELIOLinkGroupVO group = link as TORRELIOLinkGroupVO;
                foreach (TORRELIOLinkComponentVO innerLinkGroup in group.TORRELIOLinkComponent)
                {
                    ADDNDDLinkComponent(innerLinkGroup, false, id);
                }
            }

            return id;

        }

        /// <summary>
        /// Inserts an events-executor row into TBTHREADJOB with EVENT fixed at 1 in the SQL and
        /// stores the new id on executor. Then TBNDDJOB.EVENTEXECUTORID is set for each listed job.
        /// Unlike AddThreadJob it returns nothing and writes no MOUNTLOTSBYFILE. Its jobs must
        /// likewise be saved beforehand.
        /// </summary>
        public override void InsertEventsExecutor(EventsExecutorVO executor)
        {
            String commandText = @"INSERT INTO TBTHREADJOB (NAME, PRIORITY, COLDINSTANCEID, EVENT, VERSIONDLL)
                  VALUES ({0}NAME, {0}PRIORITY, {0}COLDINSTANCEID, 1, {0}VERSIONDLL)
                  SELECT CONVERT(bigint,SCOPE_IDENTITY())";

            commandText = String.Format(
                commandText,
                dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("NAME", executor.name);
            parameters.Add("PRIORITY", executor.jobPriority);

            if (executor.ColdInstance != null)
                parameters.Add("COLDINSTANCEID", executor.ColdInstance.Id);
            else
                parameters.Add("COLDINSTANCEID", DBNull.Value);

            parameters.Add("VERSIONDLL", executor.VersionDll);

            // executor.id is set before the loop because each UPDATE below is built from it.
            executor.id = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, 
                                                    CommandType.Text,
                                                    commandText,
                                                    parameters));

            // One UPDATE runs per job, with both ids put into the text as integers. An empty
            // TorrelioJobs list leaves only the insert.
            foreach (TorrelioJobVO objTorrelioJob in executor.TorrelioJobs)
            {
                commandText = "UPDATE TBNDDJOB SET EVENTEXECUTORID = " + executor.id.ToString() + " WHERE ID = " + objTorrelioJob.id.ToString();
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, commandText);                
            }

        }

        #endregion
    }
}
