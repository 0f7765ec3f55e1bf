using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using System.Collections.Generic;
using System.Data;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.Services.Business.TorrelioJob;

namespace JalvaTec.Services.Business.TorrelioJob 
{
	/// <summary>
	/// Options for handling AD-e contingency.
	/// </summary>
	public enum ADeContingencyOptionEnum : int
	{
		/// <summary>
		/// The option is identified by its integer. A field of this type left at its default holds
		/// 0, which is WaitADe.
		/// </summary>
		WaitADe = 0,
		RejectDocuments = 1,
		IgnoreADe = 2
	}

	/// <summary>
	/// Options for handling Auditor contingency.
	/// </summary>
	public enum AuditorContingencyOptionEnum : int
	{
		/// <summary>
		/// The numbering mirrors ADeContingencyOptionEnum: 0 waits, 1 rejects and 2 ignores. The
		/// two enums are still separate types and need an explicit cast between them. The default
		/// of 0 is WaitAuditor.
		/// </summary>
		WaitAuditor = 0,
		AuditorRejectDocument = 1,
		IgnoreAuditor = 2
	}

  	/// <summary>
  	/// TorrelioJob service interface
  	/// </summary>
     public interface ITorrelioJobService : IBusinessService 
	{
		List<TorrelioJobVO> GetTorrelioJob(ThreadTORRELIOJobVO ThreadTORRELIOJob);

		/// <summary>
		/// The DataSet finders declare no tables or columns in their signatures. The column names
		/// callers read are part of the contract of each finder, even though this interface does
		/// not show them.
		/// </summary>
		DataSet FindAllNfeJobs();

		/// <summary>
		/// Ids come back as long, while FindTorrelioJobByCode and RemoveJob take int. Passing one
		/// on needs an explicit cast, which wraps silently above 2,147,483,647 in an unchecked
		/// context.
		/// </summary>
		List<long> GetAllInativeJobs();

		DataSet FindAllCteJobs();

		DataSet FindAllNewCteJobs();

		DataSet FindAllMDFeJobs();

		/// <summary>
		/// Check the keys for uniqueness.
		/// </summary>
		/// <param name="job">Job.</param>
		/// <param name="isEvent">is event</param>
		void CheckJobKey(TorrelioJobVO job, bool isEvent = false);

		/// <summary>
		/// Check the integrity of the job, or a referencial breaking will happen
		/// if tried to be inserted
		/// </summary>
		/// <param name="job">Job to be checked</param>
		void CheckTORRELIOJob(TorrelioJobVO job);

		/// <summary>
		/// Insert a new job into the database
		/// </summary>
		/// <param name="job">job to be inserted</param>
		/// <param name="useRemotePrint">identify if remote print is in use</param>
		void InsertTorrelioJob(TorrelioJobVO job, bool useRemotePrint);

		/// <summary>
		/// Find the job by id
		/// </summary>
		/// <param name="id">JobId</param>
		TorrelioJobVO FindTorrelioJobByCode(int id);

		/// <summary>
		/// Delete the job by id
		/// </summary>
		/// <param name="id">Job Id</param>
        /// <param name="instanceId">Instance Id</param>
        /// <param name="jobType">Type of Job</param>
		void RemoveJob(int id, long? instanceId, TorrelioJobType jobType);
 
		/// <summary>
		/// Delete the job by id
		/// </summary>
		/// <param name="id">Job Id</param>
		void RemoveJob(int id);

		/// <summary>
		/// Update a job
		/// </summary>
		/// <param name="job">job to be to updated</param>
		/// <param name="useRemotePrint">identify if remote print is in use</param>
		void UpdateTORRELIOJob(TorrelioJobVO job,bool useRemotePrint);
		/// <summary>
		/// The job id is long here, as in UpdateJobEventsExecutorId, but int in
		/// FindTorrelioJobByCode, so the same job travels under two id types.
		/// </summary>
		void UpdateJobThreadID(long jobId, long threadId);

		void UpdateJobEventsExecutorId(long jobId, long eventsExecutorId);

		DataSet FindAllFormsJobs();

		List<SimpleJobVO> FindAllSimpleJobsForUserMonitorPermissions();

		DataSet FindAllDPSJobs();

		DataSet FindAllFPSJobs();

		DataSet FindAllFilterJobs();

		List<SimpleJobVO> FindAllSimpleJobs();

		List<SimpleJobVO> FindJobsToMigrate();

		List<SimpleJobVO> FindNFeJobsToMigrate();

		DataSet FindAllEntryJobs();

		DataSet FindAllEntryNFeJobs();

		DataSet FindAllEntryCTeJobs();

		DataSet FindAllEntryCTeOSJobs();

		DataSet FindAllEntryMdfeJobs();

		/// <summary>
		/// Job ids are returned as int here, in contrast to the long ids of GetAllInativeJobs.
		/// </summary>
		List<int> FindTorrelioJobByInputConnectionId(int inputConnectionId);

		/// <summary>
		/// Verify if the job is being used by the ComplEmentar Orders service
		/// </summary>
		/// <param name="id">Job id</param>
		void CheckJobForDelete(int id);

		/// <summary>
		/// Find all jobs in DB.
		/// </summary>
		/// <returns></returns>
		DataSet FindAllTorrelioJobs();

		/// <summary>
		/// Find all nfe and cte jobs to get the active print block configurations and alerts properties
		/// </summary>
		/// <returns></returns>
		List<TorrelioJobVO> FindAllNFeCTeJobsForPrintBlockAlerts();

		/// <summary>
		/// Gets all active torrelioJobs by kind
		/// </summary>
		/// <returns></returns>
		List<TorrelioJobVO> GetAllActiveTorrelioJobsByKind(int[] jobKind);

		/// <summary>
		/// Gets all the jobs to do a validation on dfe settings
		/// </summary>
		/// <returns></returns>
		List<TorrelioJobVO> GetAllTorrelioEntryJobsForDFeSettings();

		/// <summary>
		/// Returns if there's a job with "AutomaticContingencyDocGen" active
		/// </summary>
		/// <returns></returns>
		bool ExistsNFeOrCTeJobWithAutomaticContingencyDocGen();

		/// <summary>
		/// Return all Certificates.
		/// </summary>
		/// <returns>List of certificates</returns>
		List<string> FindAllCertificates();

		/// <summary>
		/// Return all the jobIds and corresponding certificates in the database.
		/// </summary>
		/// <returns>Dataset containing the jobId and corresponding certificate for each job</returns>
		DataSet FindJobIdsAndCertificates();


		/// <summary>
		/// The Check methods return void, so a failed check can only be reported by throwing. A
		/// normal return is the only pass signal.
		/// </summary>
		void CheckTorrelioEntryJob(TorrelioEntryJobVO job);

		void CheckTorrelioEntryNFeJob(TorrelioEntryNFeJobVO job);

		void CheckTorrelioEntryCTeJob(TorrelioEntryCTeJobVO job);

		void CheckTorrelioEntryCTeOSJob(TorrelioEntryCTeOSJobVO job);

		void CheckTorrelioEntryMDFeJob(TorrelioEntryMDFeJobVO job);

		/// <summary>
		/// Entry jobs are looked up by int id, while FindTorrelioEntryJobWithEntryXML takes long
		/// ids.
		/// </summary>
		TorrelioEntryJobVO FindTorrelioEntryJobByCode(int id);

		TorrelioEntryMDFeJobVO FindTorrelioEntryMDFeJobByCode(int id);

		TorrelioEntryCTeOSJobVO FindTorrelioEntryCTeOSJobByCode(int id);

		/// <summary>
		/// Unlike InsertTorrelioJob, the entry insert and update methods take no useRemotePrint
		/// flag.
		/// </summary>
		void InsertTorrelioEntryJob(TorrelioEntryJobVO job);

		void InsertTorrelioEntryMDFeJob(TorrelioEntryMDFeJobVO job);

		void UpdateTorrelioEntryJob(TorrelioEntryJobVO job);

		void UpdateTorrelioEntryMDFeJob(TorrelioEntryMDFeJobVO job);

		/// <summary>
		/// The ids arrive as long[], whereas FindSimpleJobByJobIdList takes List&lt;int&gt;.
		/// </summary>
		List<TorrelioEntryJobVO> FindTorrelioEntryJobWithEntryXML(long[] ids);

		List<TorrelioEntryJobVO> FindTorrelioEntryJobEmailControl(long[] ids);

		SimpleJobVO FindSimpleJobById(int id);

		List<SimpleJobVO> FindSimpleJobByUserPermission(long userId);

		List<SimpleJobVO> FindSimpleJobByJobIdList(List<int> jobIdList);

        void UpdateFormulariesDocs(TorrelioJobVO job);

        List<TorrelioJobVO> FindTorrelioJobByCTeFormularyId(long formularyCteId);

		List<TorrelioJobVO> FindTorrelioJobByMdfeFormularyId(long formularyCteId);

		/// <summary>
		/// The NFe and CTe entry XML configurations are fetched by separate methods that take the
		/// same List&lt;long&gt; of job ids.
		/// </summary>
		List<XMLEntryConfigVO> FindTorrelioEntryXmlConfigNFeByJobId(List<long> listIds);

		List<XMLEntryConfigVO> FindTorrelioEntryXmlConfigCTeByJobId(List<long> listIds);

        /// <summary>
        /// Does the job have an associated SVC output connection.
        /// </summary>
        /// <returns></returns>
        bool HasSVCConnectionSetOnJobNFe();

        /// <summary>
        /// Does the CTe job have an associated SVC output connection.
        /// </summary>
        /// <returns></returns>
        bool HasSVCConnectionSetOnJobCTe();

        /// <summary>
        /// Gets the associated NFe and CTe jobs by their respective document IDs
        /// </summary>
        /// <param name="documentId">The related document ID</param>
        /// <returns></returns>
        TorrelioJobVO GetJobByDocumentId(long  documentId);

        /// <summary>
        /// Gets the associated NFe and CTe jobs by their respective document IDs
        /// </summary>
        /// <param name="documentId">The related document ID</param>
        /// <param name="loadExecutor">The executor of events executing this functionality</param>
        /// <returns></returns>
        TorrelioJobVO GetJobByDocumentId(long documentId, bool loadExecutor);

        /// <summary>
        /// Atualiza a conexão de saída do job NFe e CTe
        /// </summary>
        /// <param name="jobId">Job Id</param>
        /// <param name="outputConnectionId">Output connection Id</param>
        void UpdateOutputConnection(int jobId, int outputConnectionId);

        /// <summary>
        /// Find all nfe and cte BlockPrintJobs to check the needed to perform the alerts
        /// </summary>
        /// <returns></returns>
        List<BlockPrintJobVO> FindAllNFeBlockPrintJobs();

        /// <summary>
        /// Find all BlockPrintJobs
        /// </summary>
        /// <returns></returns>
        List<BlockPrintJobVO> FindAllBlockPrintJobs();

        /// <summary>
        /// Update the BlockPrintJobVO
        /// </summary>
        /// <returns></returns>
        void UpdateBlockPrintJob(BlockPrintJobVO job);

        /// <summary>
        /// Updates the active status on the jobs 
        /// </summary>
        /// <param name="listJobs">list of job IDs</param>
        /// <param name="active">active status</param>
        void SetActivePrintBlock(List<int> listJobs, bool active);

        /// <summary>
        /// Updates the printStatus on the jobs 
        /// </summary>
        /// <param name="listJobs">list of job IDs</param>
        /// <param name="active">printStatus</param>
        void SetPrintStatus(List<int> listJobs, bool active);

        /// <summary>
        /// Updates AlertSent.
        /// </summary>
        /// <param name="id">PrintBlockAlert</param>
        /// <param name="printBlockAlertSent">PrintBlockAlertSent</param>
        void UpdateBlockPrintJobAlertStatus(int id, BlockPrintAlertStatusEnum printBlockAlertSent);


        /// <summary>
        /// Verifica se existe algum job com o nome informado
        /// </summary>
        /// <param name="jobId"></param>
        /// <param name="jobName"></param>
        /// <returns></returns>
        bool ExistJobByName(long jobId, string jobName);

        /// <summary>
        /// Verifica se existe algum job com o InputOutFolderDir informado
        /// </summary>
        /// <param name="inputFilePath"></param>
        /// <returns></returns>
        bool ExistJobByInputFilePath(string inputFilePath);

        /// <summary>
        /// Verifica se existe algum job com a jobKey informado
        /// </summary>
        /// <param name="jobKey"></param>
        /// <returns></returns>
        bool ExistJobByKey(string jobKey);

        /// <summary>
        /// Verifica se existe algum event job com a eventJobKey informado
        /// </summary>
        /// <param name="eventJobKey"></param>
        /// <returns></returns>
        bool ExistJobByEventKey(string eventJobKey);

        /// <summary>
        /// Verifica se existe algum job com o e-mail informado
        /// </summary>
        /// <param name="email">e-mail</param>
        /// <returns>se o job foi encontrado</returns>
        bool ExistJobByEntryEmail(string email);

        /// <summary>
        /// Atualiza o certificado dos jobs
        /// </summary>
        /// <param name="oldCertId">Id do certificado antigo</param>
        /// <param name="newCertId">Id do certificado novo</param>
        void UpdateJobCertificateId(string oldCertId, string newCertId);

        /// <summary>
        /// Retorna a lista de Ids dos jobs Entry associados ao certificado
        /// </summary>
        /// <param name="cnpj">CNPJ do Certificado</param>
        /// <param name="certName">Nome do Certificado</param>
        /// <returns>Lista de Ids dos jobs</returns>
        List<long> GetJobIdsByCertIdentifier(string cnpj, string certName);

        /// <summary>
        /// Retorna a lista de Ids dos DfeConfigVO associados ao certificado
        /// </summary>
        /// <param name="cnpj">CNPJ do Certificado</param>
        /// <param name="certName">Nome do Certificado</param>
        /// <returns>Lista de Ids das conexões DFE</returns>
        List<long> GetDFeConfingIdsByCertIdentifier(string cnpj, string certName);

        /// <summary>
        /// Pega a porta de instancia da TorrelioEventComponent.
        /// </summary>
        /// <param name="jobId">Id do job Entry.</param>
        /// <returns>Porta de instancia da configuração da conexão de saída FDF ou a própria porta Fdf se essa não tiver configurações próprias.</returns>
        int GetJobEventInstancePort(long jobId);

        /// <summary>
        /// Find by TorrelioJobVO id
        /// </summary>
        /// <param name="id">TorrelioJobVO id</param>
        /// <returns>TorrelioJobVO configured for the id</returns>
        TorrelioJobVO FindTorrelioJobById(long id);
    }
}
