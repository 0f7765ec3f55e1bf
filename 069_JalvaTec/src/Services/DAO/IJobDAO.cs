using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.eForms.VO.ThreadJob;

namespace JalvaTec.Services.DAO
{
    /// <summary>
    /// Interface for Job Factories, offering methods for persistence layer.
    /// </summary>
    public interface IJobDAO : IDatabaseDAO
    {
        #region Formulary
            /// <summary>
            /// Method for adding a new Formulary to the database.
            /// </summary>
            /// <param name="objFormulary">Formulary that will be saved</param>
            /// <returns>FormularyID</returns>
            Int32 AddFormulary(FormularyVO objFormulary);

            /// <summary>
            /// Returns all Formulary for one TorrelioJob
            /// </summary>
            /// <param name="jobId">Job id</param>
            /// <param name="Formulary">Formulary object</param>
            DataSet GetFormulary(int jobId, FormularyVO Formulary);

            /// <summary>Retrieve all Formulary and its attributes from the database.</summary>
            /// <param name="id">Id of an FormularyID, ignored if null</param>
            /// <param name="TorrelioJobId">TorrelioJobId of Formulary, ignored if null</param>
            /// <param name="parentId">Parent ID Formulary, ignored if null</param>
            /// <param name="ParentOnly">Retrieve parent formularies only if true, ignored if null.</param>
            DataSet GetFormulary(Int32 id, Int32 TorrelioJobId, Int32 parentId, Boolean ParentOnly);

            /// <summary>
            /// Method for modifying Formulary in the database.
            /// </summary>
            /// <param name="objFormulary">Formulary that will be saved</param>
            void SetFormulary(FormularyVO objFormulary);
    
            /// <summary>
            /// Method for removing a Formulary from the database.
            /// </summary>
            /// <param name="id">FormularyID</param>
            void RemoveFormulary(Int32 id);

            /// <summary>
            /// Typed counterpart of the DataSet-returning GetFormulary overloads.
            /// </summary>
            FormularyVO FindFormularyById(Int32 id);

            /// <summary>
            /// Only the formulary id is passed, so the parent value written is chosen by the
            /// implementation, not by the caller.
            /// </summary>
            void UpdateParentId(Int32 id);

            #region FormularyCTe
            int AddCTeFormulary(FormularyCTe Formulary);

            List<FormularyCTe> GetCTeFormularys();

            void SetCTeFormulary(FormularyCTe Formulary);

            void RemoveCTeFormulary(Int32 id);

            FormularyCTe FindCTeFormularyByCode(int id);
            #endregion

            #region FormularyCTeOS
            int AddCTeOSFormulary(FormularyCTeOS Formulary);

            List<FormularyCTeOS> GetCTeOSFormularys();

            void SetCTeOSFormulary(FormularyCTeOS Formulary);

            void RemoveCTeOSFormulary(Int32 id);

            FormularyCTeOS FindCTeOSFormularyByCode(int id);
            #endregion

            #region FormularyMDFe
            int AddMDFeFormulary(FormularyMDFe Formulary);

            List<FormularyMDFe> GetMDFeFormularys();

            void SetMDFeFormulary(FormularyMDFe Formulary);

            void RemoveMDFeFormulary(Int32 id);

            FormularyMDFe FindMDFeFormularyByCode(int id);
            #endregion
        #endregion

        #region Mapper
        /// <summary>
        /// Method for adding a new Mapper to the database.
        /// </summary>
        /// <param name="objMapper">Mapper that will be saved</param>
        /// <returns>MapperID</returns>
        Int32 AddMapper(MapperVO objMapper);

	    /// <summary>
	    /// Method for getting a Mapper to the database.
	    /// </summary>
	    /// <param name="id">MapperID</param>
        DataSet GetMapper(Int32 id);

        /// <summary>
        /// Method for modifying Mapper in the database.
        /// </summary>
        /// <param name="objMapper">Mapper that will be saved</param>
        void SetMapper(MapperVO objMapper);

        /// <summary>
        /// Method for removing a Mapper from the database.
        /// </summary>
        /// <param name="id">MapperID</param>
        void RemoveMapper(Int32 id);
        #endregion 

        #region Form
        /// <summary>
        /// Method for adding a new Form to the database.
        /// </summary>
        /// <param name="objForm">Form that will be saved</param>
        /// <returns>Form identifier</returns>
        Int32 AddForm(FormVO objForm);

	    /// <summary>
	    /// Method for getting a Form in the database.
	    /// </summary>
	    /// <param name="id">FormID</param>
        DataSet GetForm(Int32 id);

        /// <summary>
        /// Method for getting a Form in the database.
        /// </summary>
        /// <param name="id">FormID</param>
        DataSet GetFormsForDatagrid(Int32 id);

        /// <summary>
        /// Method for modifying Form in the database.
        /// </summary>
        /// <param name="objForm">Form that will be saved</param>
        void SetForm(FormVO objForm);

        /// <summary>
        /// Method for removing a Form from the database.
        /// </summary>
        /// <param name="id">Form identifier</param>
        void RemoveForm(Int32 id);
        #endregion 

        #region Printer
        /// <summary>
        /// Method for adding a new Printer to the database.
        /// </summary>
        /// <param name="objPrinter">Printer that will be saved</param>
        /// <returns>PrinterID</returns>
        Int32 AddPrinter(PrinterVO objPrinter);

	    /// <summary>
	    /// Method for getting a Printer to the database.
	    /// </summary>
	    /// <param name="id">PrinterID</param>
	    /// <param name="name">Printer name</param>
        DataSet GetPrinter(Int32 id, String name);
        DataSet GetPrinterByPrinterKey(String name);
        /// <summary>
        /// Batch form of GetPrinterByPrinterKey; all matches come back in one DataSet.
        /// </summary>
        DataSet GetPrintersByPrinterKeys(List<String> keys);
        /// <summary>
        /// A printer maps to a list of user ids, while GetPrinterKeyByUserId returns a single Int32
        /// per user. As exposed here, one printer can serve many users and each user has one
        /// printer.
        /// </summary>
        List<int> GetUserIdsRelatedsOnPrinterKey(Int32 printerId);

        /// <summary>
        /// Method for modifying Printer in the database.
        /// </summary>
        /// <param name="objPrinter">Printer that will be saved</param>
        void SetPrinter(PrinterVO objPrinter);

        /// <summary>
        /// Method for removing a Printer from the database.
        /// </summary>
        /// <param name="id">PrinterID</param>
        void RemovePrinter(Int32 id);

        /// <summary>
        /// Int32 is not nullable, so a user with no printer cannot be reported as null. The
        /// implementation decides which value or exception means none.
        /// </summary>
        Int32 GetPrinterKeyByUserId(Int32 userId);

        /// <summary>
        /// The insert, update and delete methods for this pair take printerId before userId. Both
        /// are Int32, so swapped arguments still compile.
        /// </summary>
        void InsertPrinterKeyByUserId(Int32 printerId, Int32 userId);

        void UpdatePrinterKeyByUserId(Int32 printerId, Int32 userId);

        void DeletePrinterKeyByUserId(Int32 printerId, Int32 userId);

        #endregion 

        #region TorrelioJob
        /// <summary>
        /// Method for adding a new TorrelioJob to the database.
        /// </summary>
        /// <param name="objTorrelioJob">TorrelioJob that will be saved</param>
        /// <returns>TorrelioJobID</returns>
        Int32 AddTorrelioJob(TorrelioJobVO objTorrelioJob);

	    /// <summary>
	    /// Method for getting a TorrelioJob to the database.
	    /// </summary>
        /// <param name="id">id</param>
        /// <param name="threadid">threadid</param>
        DataSet GetTorrelioJob(Int32 id, Int32 threadid, bool events);

        /// <summary>
        /// Method for getting a full list of actives TorrelioJobs from database.
        /// </summary>
        /// <returns>TorrelioJobVO List</returns>
        List<TorrelioJobVO> GetAllActiveTorrelioJobsByKind(int[] jobKind);

        /// <summary>
        /// Method for getting a full list of actives TorrelioJobs of Entry Kind from database.
        /// filtered by DFeSetting: integration with eSocial.
        /// </summary>
        /// <returns>TorrelioJobVO List</returns>
        List<TorrelioJobVO> GetAllTorrelioEntryJobsForDFeSettings();

        /// <summary>
        /// Method for getting a full list of TorrelioJobs from database.
        /// </summary>
        /// <returns>TorrelioJobVO List</returns>
        List<TorrelioJobVO> GetTorrelioJobList(int executorId, bool events);

        /// <summary>
        /// Method for modifying TorrelioJob in the database.
        /// </summary>
        /// <param name="objTorrelioJob">TorrelioJob that will be saved</param>
        void SetTorrelioJob(TorrelioJobVO objTorrelioJob);
        

        /// <summary>
        /// Method for removing a TorrelioJob from the database.
        /// </summary>
        /// <param name="id">TorrelioJobID</param>
        void RemoveTorrelioJob(Int32 id);

        /// <summary>
        /// Method for find all Jobs NF-e type.
        /// </summary>
        DataSet FindAllNfeJobs();

        /// <summary>
        /// Método para buscar todos os JOBS do tipo CT-e
        /// </summary>
        /// <param name="dllVersion">nro da Versão do CT-e</param>
        DataSet FindAllCteJobs(string dllVersion);

        /// <summary>
        /// Método para buscar todos os JOBS do tipo MDF-e
        /// </summary>
        DataSet FindAllMDFeJobs();

        /// <summary>
        /// Method for find all Jobs Forms type.
        /// </summary>
        DataSet FindAllFormsJobs();

        /// <summary>
        /// Método para buscar todos os JOBS do tipo DPS
        /// </summary>
        DataSet FindAllDPSJobs();

        /// <summary>
        /// Método para buscar todos os JOBS do tipo FPS
        /// </summary>
        DataSet FindAllFPSJobs();

        /// <summary>
        /// Método para buscar todos os JOBS do tipo Filtro de XML
        /// </summary>
        DataSet FindAllFilterJobs();

        /// <summary>
        /// Método para buscar todos os JOBS do tipo Entrada (metadados)
        /// </summary>
        DataSet FindAllEntryJobs();

        /// <summary>
        /// Método para buscar todos os JOBS do tipo Entrada NFe
        /// </summary>
        DataSet FindAllEntryNFeJobs();

        /// <summary>
        /// Método para buscar todos os JOBS do tipo Entrada CTe
        /// </summary>
        DataSet FindAllEntryCTeJobs();

        /// <summary>
        /// Método para buscar todos os JOBS do tipo Entrada CTeOS
        /// </summary>
        DataSet FindAllEntryCTeOSJobs();

        /// <summary>
        /// Método para buscar todos os JOBS do tipo Entrada MDFe
        /// </summary>
        DataSet FindAllEntryMdfeJobs();

        /// <summary>
        /// Método para buscar todos os JOBS
        /// </summary>
        List<SimpleJobVO> FindAllSimpleJobs();

        /// <summary>
        /// Method for get a Job by ID.
        /// </summary>
        /// <param name="id">Job ID.</param>
        /// <returns>TorrelioJob object.</returns>
        TorrelioJobVO FindTorrelioJobById(Int32 id);

        /// <summary>
        /// Method for get a Job by ID.
        /// </summary>
        /// <param name="id">Job ID.</param>
        /// <returns>TorrelioJob object.</returns>
        TorrelioJobVO FindTorrelioJobById(Int64 id);

	    /// <summary>
	    /// Method for get a Job by Cnpj and Kind
	    /// </summary>
	    /// <param name="cnpj">Job Cnpj</param>
	    /// <param name="kind">Job Kind</param>
	    /// <returns>TorrelioJob object</returns>
        TorrelioJobVO FindTorrelioJobByCnpjAndKind(String cnpj, TorrelioJobType kind);

        /// <summary>
        /// Method for get the Job ids by input connection.
        /// </summary>
        /// <param name="inputConnectionId">inputConnectionId.</param>
        /// <returns>Job ids.</returns>
        List<Int32> FindTorrelioJobByInputConnectionId(Int32 inputConnectionId);

        /// <summary>
        /// Method for get a Job by JobKey.
        /// </summary>
        /// <param name="jobKey">jobKey.</param>
        /// <returns>TorrelioJob object.</returns>
        List<TorrelioJobVO> FindTorrelioJobByJobKey(String jobKey);

        List<TorrelioJobVO> FindAllNFeCTeJobsForPrintBlockAlerts();

        /// <summary>
        /// Turns a raw XML string into AutomaticField objects. No job or id is involved.
        /// </summary>
        List<AutomaticField> DecodeAutomaticFields(string xml);

        /// <summary>
        /// Returns void, so a job that cannot be deleted can only be signalled through an
        /// exception, not through a return value.
        /// </summary>
        void CheckJobForDelete(int id);

        Boolean ExistsNFeOrCTeJobWithAutomaticContingencyDocGen();

        /// <summary>
        /// Returns full job objects, whereas FindTorrelioJobByInputConnectionId returns only job
        /// ids for an input connection id.
        /// </summary>
        List<TorrelioJobVO> FindAllNFeCTeAndMDFeJobByInputConnectionId(Int32 inputConnectionId);

        List<String> FindAllCertificates();

        String EncodeJobConfigXml(TorrelioJobVO objTorrelioJob);

        /// <summary>
        /// Returns nothing and takes the job object, so decoded values can only reach the caller
        /// through that object. This is the counterpart of EncodeJobConfigXml.
        /// </summary>
        void DecodeJobConfigXml(String configXml, TorrelioJobVO objTorrelioJob);

        /// <summary>
        /// Método para buscar Ids das configurações (ID - CERTIFICATE)
        /// </summary>
        DataSet FindJobIdsAndCertificates();

        /// <summary>
        /// Takes a long array, while the XML config lookups take List&lt;long&gt;.
        /// </summary>
        List<TorrelioEntryJobVO> FindTorrelioEntryJobWithEntryXML(long[] ids);

        List<TorrelioEntryJobVO> FindTorrelioEntryJobEmailControl(long[] ids);

        /// <summary>
        /// jobId comes first and both parameters are long, so swapped arguments compile. The same
        /// holds for UpdateJobEventsExecutorId.
        /// </summary>
        void UpdateJobThreadID(long jobId, long threadId);

        void UpdateJobEventsExecutorId(long jobId, long eventsExecutorId);

        SimpleJobVO FindSimpleJobById(int id);

        TorrelioJobVO FillTORRELIOJob(DataRow row, ThreadTORRELIOJobVO executor, bool getExecutor);

        List<SimpleJobVO> FindSimpleJobByUserPermission(long userId);

        List<SimpleJobVO> FindSimpleJobByJobIdList(List<Int32> jobIdList);

        /// <summary>
        /// Int64 here and long in FindTorrelioJobByMdfeFormularyId are the same type.
        /// </summary>
        List<TorrelioJobVO> FindTorrelioJobByCteFormularyId(Int64 formularyCteId);

        List<TorrelioJobVO> FindTorrelioJobByMdfeFormularyId(long formularyMdfeId);

        Boolean HasSVCConnectionSetOnJobNFe();

        Boolean HasSVCConnectionSetOnJobCTe();

        List<SimpleJobVO> GetAllJobsOfAllEventsExecutor();

        TorrelioJobVO GetJobByDocumentId(Int64 documentId);

        /// <summary>
        /// The two overloads differ only in loadExecutor. The one-argument form leaves that choice
        /// to the implementation.
        /// </summary>
        TorrelioJobVO GetJobByDocumentId(Int64 documentId, Boolean loadExecutor);

        List<SimpleJobVO> FindJobsToMigrate();

        List<SimpleJobVO> FindNFeJobsToMigrate();

        List<BlockPrintJobVO> FindAllNFeBlockPrintJobs();

        List<BlockPrintJobVO> FindAllBlockPrintJobs();

        void UpdateBlockPrintJob(BlockPrintJobVO job);

        void SetActivePrintBlock(List<Int32> jobIdList, Boolean active);

        /// <summary>
        /// Has the same signature as SetActivePrintBlock, so calling the wrong one of the two
        /// compiles without warning.
        /// </summary>
        void SetPrintStatus(List<Int32> jobIdList, Boolean active);

        void UpdateBlockPrintJobAlertStatus(Int32 id, BlockPrintAlertStatusEnum printBlockAlertSent);

        /// <summary>
        /// Unlike the other ExistJobBy checks, this one takes a job id as well as the value being
        /// tested.
        /// </summary>
        Boolean ExistJobByName(long jobId, string jobName);

        Boolean ExistJobByKey(string jobKey);

        Boolean ExistJobByEventKey(string eventJobKey);

        Boolean ExistJobByInputFilePath(string inputFilePath);

        /// <summary>
        /// The parameter name matches ExistJobByInputFilePath, so only the method name tells the
        /// two checks apart.
        /// </summary>
        Boolean ExistJobByEventInputFilePath(string inputFilePath);

        Boolean ExistJobByEntryEmail(string email);

        /// <summary>
        /// Returns ids only, as long values.
        /// </summary>
        List<long> GetAllInativeJobs();

        int AddTorrelioEntryJob(TorrelioEntryJobVO objEntryJobJob);

        int AddTorrelioEntryMDFeJob(TorrelioEntryMDFeJobVO job);

        DataSet GetTorrelioEntryJob(Int32 id, int executorId);

        List<TorrelioJobVO> GetTorrelioEntryJobByEntryExecutorId(int executorId);

        void SetTorrelioEntryJob(TorrelioEntryJobVO objEntryJobJob);

        void SetTorrelioEntryMDFeJob(TorrelioEntryMDFeJobVO job);

        List<TorrelioEntryJobVO> FindAllTorrelioEntryJobs();

        TorrelioEntryJobVO FindTorrelioEntryJobById(Int32 id);

        TorrelioEntryMDFeJobVO FindTorrelioEntryMDFeJobByCode(int id);

        TorrelioEntryCTeOSJobVO FindTorrelioEntryCTeOSJobByCode(int id);

        TorrelioEntryJobVO FindTorrelioEntryJobByJobKey(String jobKey);

        /// <summary>
        /// The executor id is an int, but the job ids come back as long.
        /// </summary>
        List<long> GetTorrelioEntryJobIdByEntryExecutorId(int executorId);

        List<XMLEntryConfigVO> FindTorrelioEntryXmlConfigNFeByJobId(List<long> listIds);
        
        List<XMLEntryConfigVO> FindTorrelioEntryXmlConfigCTeByJobId(List<long> listIds);


        #region ThreadTORRELIOJob
        /// <summary>
        /// Method for adding a new ThreadTORRELIOJob to the database.
        /// </summary>
        /// <param name="objThreadTORRELIOJob">ThreadTORRELIOJob that will be saved</param>
        /// <returns>ThreadTorrelioJobID</returns>
        Int32 AddThreadJob(ThreadTORRELIOJobVO objThreadTORRELIOJob);

        /// <summary>
        /// Method for getting a ThreadTORRELIOJob to the database.
        /// </summary>
        /// <param name="id">ThreadTORRELIOJobID</param>
        /// <param name="dllVersion">dllVersion</param>
        DataSet GetThreadJob(Int32 id, String dllVersion);

        /// <summary>
        /// Method for getting a full list of ThreadTorrelio Jobs from database.
        /// </summary>
        /// <returns>ThreadTorrelioJobVO List</returns>
        List<ThreadTORRELIOJobVO> FindAllThreadTORRELIOJob(String dllVersion);

        /// <summary>
        /// Method for getting the ThreadTORRELIOJobVO list of an instance from database.
        /// </summary>
        /// <param name="instanceId">Instance Id.</param>
        /// <returns>ThreadTORRELIOJobVO List.</returns>
        List<ThreadTORRELIOJobVO> FindThreadTORRELIOJobsByInstanceId(Int64 instanceId);

        /// <summary>
        /// Method for getting the ThreadTORRELIOJobVO list of a cold instance from database.
        /// </summary>
        /// <param name="instanceId">Instance Id.</param>
        /// <returns>ThreadTORRELIOJobVO List.</returns>
        List<ThreadTORRELIOJobVO> FindThreadTORRELIOJobsByColdInstanceId(Int64 instanceId);

        /// <summary>
        /// Method for checking whether an instance has ThreadTORRELIOJobVO in database.
        /// </summary>
        /// <param name="instanceId">Instance Id.</param>
        Boolean HasThreadTORRELIOJobsByInstanceId(Int64 instanceId);

        /// <summary>
        /// Method for checking whether a cold instance has ThreadTORRELIOJobVO in database.
        /// </summary>
        /// <param name="instanceId">Instance Id.</param>
        Boolean HasThreadTORRELIOJobsByColdInstanceId(Int64 instanceId);

        /// <summary>
        /// Method for getting a ThreadTorrelioJob by ID.
        /// </summary>
        /// <param name="id">ThreadTorrelioJob ID.</param>
        /// <returns>ThreadTorrelioJobVO object.</returns>
        ThreadTORRELIOJobVO FindThreadTORRELIOJobById(Int32 id);

        /// <summary>
        /// Method for modifying ThreadTORRELIOJob in the database.
        /// </summary>
        /// <param name="objThreadTORRELIOJob">ThreadTorrelioJob that will be saved</param>
        void SetThreadJob(ThreadTORRELIOJobVO objThreadTORRELIOJob);

        /// <summary>
        /// Method for removing a ThreadTorrelioJob from the database.
        /// </summary>
        /// <param name="id">ThreadTorrelioJobID</param>
        void RemoveThreadJob(Int32 id);
        #endregion

        #region EntryExecutor
        /// <summary>
        /// Method for adding a new EntryExecutor to the database.
        /// </summary>
        /// <param name="objEntryExecutor">EntryExecutor that will be saved</param>
        /// <returns>EntryExecutorID</returns>
        Int32 AddEntryExecutor(EntryExecutorVO objEntryExecutor);

        /// <summary>
        /// Method for modifying EntryExecutor in the database.
        /// </summary>
        /// <param name="objEntryExecutor">EntryExecutor that will be saved</param>
        void SetEntryExecutor(EntryExecutorVO objEntryExecutor);

        /// <summary>
        /// Method for removing a EntryExecutor from the database.
        /// </summary>
        /// <param name="id">EntryExecutorID</param>
        void RemoveEntryExecutor(Int32 id);

        /// <summary>
        /// Method for get an EntryExecutor by ID.
        /// </summary>
        /// <param name="id">EntryExecutor ID.</param>
        /// <returns>EntryExecutor object.</returns>
        EntryExecutorVO FindEntryExecutorById(Int32 id);

        /// <summary>
        /// Method for getting all EntryExecutors from database.
        /// </summary>
        /// <returns>EntryExecutorVO List.</returns>
        List<EntryExecutorVO> FindAllEntryExecutors();

        /// <summary>
        /// Despite the general name, this returns EntryExecutorVO only. Events executors for an
        /// instance come from FindEventsExecutorsByInstanceId.
        /// </summary>
        List<EntryExecutorVO> FindExecutorsByInstanceId(long instanceId);
        
        DataSet GetEntryExecutors(Int32 id);
        
        List<EntryExecutorVO> FindEntryExecutorsByColdInstanceId(long instanceId);
        #endregion

        #region Printer Driver
        /// <summary>
        /// Driver ids are Int64, unlike the Int32 printer ids.
        /// </summary>
        void InsertDriver(DriverVO driver);

        void UpdateDriver(DriverVO driver);

        void DeleteDriver(Int64 id);

        /// <summary>
        /// Returns void, so a driver that cannot be deleted can only be signalled through an
        /// exception.
        /// </summary>
        void CheckPrinterForDeleteDriver(Int64 id);

        DriverVO FindDriverById(Int64 id);

        List<DriverVO> FindAllDrivers();
        #endregion Printer Driver

        #region Events Executor
        /// <summary>
        /// Filtered by a DLL version string, as FindAllThreadTORRELIOJob is.
        /// </summary>
        List<EventsExecutorVO> FindAllEventsExecutorsList(String dllVersion);

        List<EventsExecutorVO> FindEventsExecutorsByInstanceId(long instanceId);

        List<EventsExecutorVO> FindEventsExecutorsByColdInstanceId(long instanceId);

        DataSet GetEventsExecutor(Int32 id, String dllVersion);

        EventsExecutorVO FindEventsExecutorById(Int32 id);

        /// <summary>
        /// Returns nothing, unlike AddEntryExecutor, so no new id comes back through the return
        /// value.
        /// </summary>
        void InsertEventsExecutor(EventsExecutorVO executor);

        void UpdateEventsExecutor(EventsExecutorVO executor);

        void RemoveEventsExecutor(Int32 executorId);

        /// <summary>
        /// Takes a job id, not an executor id, although it sits among the executor methods.
        /// </summary>
        void UpdateOutputConnection(Int32 jobId, Int32 outputConnectionId);
        #endregion

        List<SimpleJobVO> FindAllSimpleJobsForUserMonitorPermissions();

        /// <summary>
        /// The old identifier comes first and the new one second. Both are strings, so reversing
        /// them compiles.
        /// </summary>
        void UpdateJobCertificateId(String oldCertId, String newCertId);

        /// <summary>
        /// The cnpj comes first, then the certificate name. Both are strings, so the order must be
        /// kept by hand here and in GetDFeConfingIdsByCertIdentifier.
        /// </summary>
        List<Int64> GetJobIdsByCertIdentifier(String cnpj, String certName);

        List<Int64> GetDFeConfingIdsByCertIdentifier(String cnpj, String certName);

        /// <summary>
        /// Returns a plain int, so there is no null to mean that a job has no port.
        /// </summary>
        int GetJobEventInstancePort(Int64 jobId);
    }
#endregion
}
