/*
 * Validates, stores, reads and removes TORRELIO job definitions for the outgoing SEFAZ kinds (NFe,
 * CTe, MDFe), Forms and Filter jobs, and the entry (reception) jobs, acting as a service layer
 * over the job DAO obtained from the shared DatabaseContext provider. Read methods create a
 * short-lived connection, build an IJobDAO and return its result; write methods open the
 * connection, begin a transaction, call the DAO and commit, and some then refresh the outgoing or
 * entry caches or copy formulary files into Forms output directories. The Check methods return
 * nothing and throw a BusinessException with a Portuguese message at the first broken rule; the
 * entry checks can also clear an unrecognised integration on the job. The only instance state is
 * the formularies list, which UpdateFormulariesDocs clears, fills through BuildFormularyPathList
 * and hands to ExecUpdateFormularies.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.Integration;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.Services.DAO;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.Services.Cache.EntryDocuments;

namespace JalvaTec.Services.Business.TorrelioJob {
	/// <summary>
	/// Holds no state apart from the formularies list; every database method creates its own
	/// connection through DatabaseContext.Instance.Provider, so separate calls never share a
	/// connection or a transaction.
	/// </summary>
	public class TorrelioJobServiceImpl : ITorrelioJobService, IBusinessService {


		/// <summary>
		/// Loads the jobs tied to one executor: the DAO query receives InitField.iNumberOpt, the
		/// executor id and whether the executor is an EventsExecutorVO, and each row is turned into
		/// a TorrelioJobVO by FillTORRELIOJob with that same executor. An empty table yields an
		/// empty list, not null.
		/// </summary>
		public List<TorrelioJobVO> GetTorrelioJob(ThreadTORRELIOJobVO executor) {
			var result = new List<TorrelioJobVO>();

			// Every method in this class fetches the provider the same way and builds its DAO
			// through GetDAO with DAOConst.JobDAO.
			var provider = DatabaseContext.Instance.Provider;


			// This read never calls OpenConnection or BeginTransaction itself, unlike the write
			// methods further down.
			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				var ds =
					dao.GetTorrelioJob(
						InitField.iNumberOpt, executor.id, executor is EventsExecutorVO);

				// Only Tables[0] of the returned DataSet is read; any further tables are ignored.
				foreach (DataRow dr in ds.Tables[0].Rows) {
					// The same executor object and the flag true are passed to FillTORRELIOJob for
					// every row, so all returned VOs reference one executor instance.
					var vo = dao.FillTORRELIOJob(dr, executor, true);
					result.Add(vo);
				}
			}

			return result;
		}
		/// <remarks>
		///		Get all Nfe Jobs
		/// </remarks>
		public DataSet FindAllNfeJobs() {
			// A DataSet is a disconnected copy, so the returned object stays readable after the
			// using block disposes the connection.
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllNfeJobs();
			}
		}
		/// <remarks>
		///		Get all Cte Jobs
		/// </remarks>
		public DataSet FindAllCteJobs() {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				// Both CTe listings share one DAO query; the string 1.0 here and 2.0 in
				// FindAllNewCteJobs is what separates them.
				return dao.FindAllCteJobs("1.0");
			}
		}
		/// <remarks>
		///		Get all NewCte Jobs
		/// </remarks>
		public DataSet FindAllNewCteJobs() {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllCteJobs("2.0");
			}
		}
		/// <remarks>
		///		Get all MDFe Jobs
		/// </remarks>
		public DataSet FindAllMDFeJobs() {
			var provider = DatabaseContext.Instance.Provider;


			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllMDFeJobs();
			}
		}

		/// <summary>
		/// Rejects a job whose key is already taken by another job, but only when the job's input
		/// connection is a database connection; any other input returns at once. With isEvent the
		/// key tested for emptiness is the event key from GetJobEventKey, otherwise JobKey, while
		/// the DAO lookup itself is made with job.JobKey in both cases. A shared key is tolerated
		/// only when both jobs are NFe jobs, and the matching list then goes to
		/// ValidateDuplicateNFeOutputConnection.
		/// </summary>
		public void CheckJobKey(TorrelioJobVO job, bool isEvent = false) {
			if (job.InputConnection is DataBaseInputConnectionVO) {
				var provider = DatabaseContext.Instance.Provider;

				// The connection and DAO are needed only for the key lookup below.
				using (var conn = provider.CreateConnection()) {
					var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
					string jobKey = string.Empty;
					// isEvent chooses which key must be non-empty before the lookup runs;
					// GetJobEventKey returns an empty string for kinds other than NFe, CTe and
					// MDFe, which skips the lookup.
					if (isEvent)
						jobKey = this.GetJobEventKey(job);
					else
						jobKey = job.JobKey;

					// An empty key skips the lookup entirely, so empty keys never collide in this
					// method.
					if (!string.IsNullOrEmpty(jobKey)) {
						List<TorrelioJobVO> jobsDB = dao.FindTorrelioJobByJobKey(job.JobKey);
						if (jobsDB.Count > 0) {
							foreach (TorrelioJobVO jobDB in jobsDB) {
								// The lookup can return this same job when it is already stored;
								// comparing ids keeps it from counting as a collision.
								if (job.id != jobDB.id) {
									// Example: an NFe job and a CTe job with the same key throw
									// here; two NFe jobs pass and move on to the output connection
									// comparison.
									if (!(job is TorrelioNfeJobVO && jobDB is TorrelioNfeJobVO)) {
										if (isEvent)
											throw new BusinessException("A chave de eventos do job informada já está em uso no job " +
																												jobDB.jobName);
										else
											throw new BusinessException("O job " + jobDB.jobName + " já está cadastrado com esta chave de job");
									}
								}
							}

							// Receives the whole result list, including this job's own row if
							// present; ValidateDuplicateNFeOutputConnection skips entries with the
							// job's own id.
							this.ValidateDuplicateNFeOutputConnection(job, jobsDB);
						}
					}
				}
			}
			else if (job.InputConnection is DataBaseInputConnectionVO && job.ThreadTORRELIOJob != null) {
				throw new BusinessException("A chave do job deve ser preenchida");
			}
		}
		/// <summary>
		/// Accepts a comma-separated list of one- to three-digit numbers with no spaces. Examples:
		/// 1,20,999 passes; 1, 2 fails on the space; 1000 fails on the digit count; a trailing
		/// comma as in 1,2, fails; null, empty or whitespace input returns false.
		/// </summary>
		public bool IsValidEpecContingencySeries(string value) {
			if (string.IsNullOrWhiteSpace(value))
				return false;

			// The pattern already limits each part to 1 to 3 digits; the loop below then parses
			// each part and keeps the 0 to 999 range as an explicit rule.
			var regex = new Regex(@"^(?:\d{1,3})(?:,\d{1,3})*$");
			if (!regex.IsMatch(value))
				return false;

			// Splitting on commas yields exactly the parts the pattern matched, so every part is
			// non-empty here.
			foreach (var part in value.Split(',')) {
				if (!int.TryParse(part, out int num))
					return false;
				if (num < 0 || num > 999)
					return false;
			}

			return true;
		}
		/// <remarks>
		///		Check TorrelioJob
		/// </remarks>
		public void CheckTORRELIOJob(TorrelioJobVO job) {
			// Validates an outgoing job in a fixed order; the first failure throws, so a job with
			// several problems reports only the earliest. Name rules run for every kind, then a
			// large block only for NFe, CTe and MDFe jobs, then input, output, formulary, e-mail,
			// key, hierarchy and kind-specific rules, ending with the TORRELIO Space credentials
			// check. The job object itself is not changed.
			if (string.IsNullOrEmpty(job.jobName))
				throw new BusinessException("Nome do job deve estar preenchido");

			// CheckJobName queries the database, so this validation needs a reachable provider
			// even though it writes nothing.
			this.CheckJobName(job);

			// kind is assigned only near the end, from the root link component's output
			// connection, after the null check on that component has passed.
			OutputConnectionType kind;

			// Everything up to the closing of this block applies only to the three SEFAZ document
			// kinds; Form and Filter jobs skip it.
			if (job is TorrelioNfeJobVO || job is TorrelioCteJobVO ||
					job is TorrelioMDFeJobVO) {
				// lotSize must lie in 1..50; example: 0 and 51 both throw, 1 and 50 pass.
				if (job.lotSize <= 0)
					throw new BusinessException("O tamanho do lote deve ser maior que zero");

				if (job.lotSize > 50)
					throw new BusinessException("O tamanho do lote não pode ultrapassar 50");

				if (job is TorrelioMDFeJobVO) {
					// MDFe allows 101..4096 KB: FileSize 100 throws, 101 passes, 4096 passes, 4097
					// throws.
					if (((TorrelioMDFeJobVO)job).FileSize <= 100 || ((TorrelioMDFeJobVO)job).FileSize > 4096)
						throw new BusinessException(
							"O tamanho do arquivo para envio para a SEFAZ deve ser maior que 100 e menor que 4096 Kbytes");
					// Only the lower bound is tested here, and for every MDFe job; the full
					// 10..999 range is tested later only when UseSyncWS is set.
					if (((TorrelioMDFeJobVO)job).SyncParalelism < 10)
						throw new BusinessException(
							"O grau de paralelismo do WS Síncrono deve estar entre 10 e 999");
				}
				else {
					// The cast assumes that NFe and CTe jobs are TORRELIOEletronicJobVO. The casts on
					// the following lines make the same assumption for all three kinds.
					if (((TORRELIOEletronicJobVO)job).FileSize <= 100 || ((TORRELIOEletronicJobVO)job).FileSize > 500) {
						throw new BusinessException(
							"O tamanho do arquivo para envio para a SEFAZ deve ser maior que 100 e menor que 501 Kbytes");
					}
				}

				// Only a non-empty FileIntegration triggers the rule that the DLL and the selected
				// integration be of the same type.
				if (!string.IsNullOrEmpty(((TORRELIOEletronicJobVO)job).FileIntegration)) {
					string nameDLLIntegration = ((TORRELIOEletronicJobVO)job).FileIntegration;
					// The DLL type is taken from substrings of the whole FileIntegration string,
					// compared case-sensitively; a string matching none of them keeps
					// IntegrationType.All and skips the rule. Example: a path ending in
					// DatabaseIntegration.dll maps to Database, so job.Integration must exist and
					// have Type Database, otherwise one of the two exceptions below is thrown.
					IntegrationType integrationType = Integration.IntegrationType.All;
					// The Default names are tested first, so a string containing both
					// DefaultIntegration and DatabaseIntegration counts as Default.
					if (nameDLLIntegration.Contains("DefaultIntegration") ||
							nameDLLIntegration.Contains("RennefenIntegration"))
						integrationType = Integration.IntegrationType.Default;
					else if (nameDLLIntegration.Contains("DatabaseIntegration"))
						integrationType = Integration.IntegrationType.Database;

					if (integrationType != IntegrationType.All) {
						if (((TORRELIOEletronicJobVO)job).Integration != null) {
							if (integrationType != ((TORRELIOEletronicJobVO)job).Integration.Type)
								throw new BusinessException(
									"A DLL de integração e a integração selecionadas devem ser do mesmo tipo");
						}
						else {
							throw new BusinessException("A integração deve ser informada");
						}
					}
				}

				// With both an integration and an input connection, the input directory must
				// differ from the integration's FilePath, compared case-insensitively; example:
				// C:\Docs\In and c:\docs\in are treated as equal and rejected.
				if (((TORRELIOEletronicJobVO)job).Integration != null &&
						((TORRELIOEletronicJobVO)job).InputConnection != null) {
					string inputFilePath = ((TORRELIOEletronicJobVO)job).InputConnection.inputFilePath;

					string integrationPath = string.Empty;
					// Any integration that is not a DefaultIntegrationVO is read through the
					// DatabaseIntegrationVO branch.
					if (((TORRELIOEletronicJobVO)job).Integration is DefaultIntegrationVO)
						integrationPath = (((TORRELIOEletronicJobVO)job).Integration as DefaultIntegrationVO).FilePath;
					else
						integrationPath = (((TORRELIOEletronicJobVO)job).Integration as DatabaseIntegrationVO).FilePath;

					if (inputFilePath.ToLower().Equals(integrationPath.ToLower())) {
						throw new
							BusinessException(
								"O diretório de entrada dos documentos não pode ser o mesmo diretório da integração selecionada");
					}
				}

				// A certificate name is required for every SEFAZ job kind.
				if (string.IsNullOrEmpty(job.CertName))
					throw new BusinessException("O certificado deve estar preenchido");

				// The formulary rules that follow apply only when the job has Forms and Cold
				// output connections.
				if (job.haveOutputConnectionFormsAndCold) {
					if (job is TorrelioNfeJobVO || job is TorrelioFormJobVO) {
						// Inside this block the test means an NFe job needs at least one formulary
						// before the DANFE search below runs.
						if (job.Formulary.Count == 0) {
							throw new
								BusinessException("É obrigatório adicionar um formulário a uma conexão de saída para o TORRELIOJob");
						}
					}

					if (job is TorrelioNfeJobVO) {
						// At least one formulary must be flagged IsDanfe; the loop stops at the
						// first one found.
						bool found = false;
						foreach (FormularyVO form in job.Formulary) {
							// Each formulary is cast to FormularyDefault, so every entry in
							// job.Formulary is expected to be of that type.
							if (((FormularyDefault)form).IsDanfe) // Indica se este formulário é um Danfe
							{
								found = true;
								break;
							}
						}

						if (!found) {
							throw new
								BusinessException("É obrigatório adicionar um formulário DANFE a uma conexão de saída para o TORRELIOJob");
						}
					}


					// CTe formulary requirements depend on the central ambient setting and on
					// FormularyType.
					if (job as TorrelioCteJobVO != null) {
						TorrelioCteJobVO cteJob = (TorrelioCteJobVO)job;

						if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
							// In the central ambient, FormularyType 1 or 2 needs the portrait pair
							// (normal and contingency); any other value needs portrait and
							// landscape, each with its contingency version. An Id below zero marks
							// a missing formulary, so an Id of 0 passes.
							if (cteJob.FormularyType == 1 || cteJob.FormularyType == 2) {
								if (cteJob.FormularyCTe.Id < 0)
									throw new BusinessException("É obrigatório adicionar um formulário CTe ao Job");
								if (cteJob.ContingencyFormularyCTe.Id < 0)
									throw new BusinessException("É obrigatório adicionar um formulário CTe de contingência ao Job");
							}
							else {
								if (cteJob.FormularyCTe.Id < 0)
									throw new BusinessException("É obrigatório adicionar um formulário CTe retrato ao Job");
								if (cteJob.ContingencyFormularyCTe.Id < 0)
									throw new BusinessException("É obrigatório adicionar um formulário CTe retrato de contingência ao Job");
								if (cteJob.FormularyCTeLandscape.Id < 0)
									throw new BusinessException("É obrigatório adicionar um formulário CTe paisagem ao Job");
								if (cteJob.ContingencyFormularyCTeLandscape.Id < 0)
									throw new BusinessException("É obrigatório adicionar um formulário CTe paisagem de contingência ao Job");
							}
						}
						else {
							// Outside the central ambient only the main CTe formulary is required.
							if (cteJob.FormularyCTe.Id < 0) {
								throw new
									BusinessException("É obrigatório adicionar um formulário CTe a uma conexão de saída para o TORRELIOJob");
							}
						}

						// The number of printed copies must be at least 1.
						if (cteJob.TotalPrint <= 0) {
							throw new
								BusinessException("O campo número de impressões deve receber um valor maior que zero");
						}

						// A non-blank InitialTag must have the shape [@...@], for example
						// [@INICIO@], and then a FinalTag of the same shape becomes mandatory.
						if (cteJob.InitialTag.Trim().Length > 0) {
							if (!cteJob.InitialTag.StartsWith("[@")) {
								throw new
									BusinessException(
										"O campo tag inicial digitado é inválido, verifique se o comando começa com a marcação \"[@\" e termina com \"@]\"! ");
							}

							if (!cteJob.InitialTag.EndsWith("@]")) {
								throw new
									BusinessException(
										"O campo tag inicial digitado é inválido, verifique se o comando começa com a marcação \"[@\" e termina com \"@]\"! ");
							}

							// An empty FinalTag is rejected here, before StartsWith is called on
							// it.
							if (string.IsNullOrEmpty(cteJob.FinalTag)) {
								throw new
									BusinessException(
										"Se o campo \"Tag inicial\" estiver cadastrado é necessário o preenchimento do campo \"Tag final\"");
							}

							if (!cteJob.FinalTag.StartsWith("[@")) {
								throw new
									BusinessException(
										"O campo tag final digitado é inválida, verifique se o comando começa com a marcação \"[@\" e termina com \"@]\"! ");
							}

							if (!cteJob.FinalTag.EndsWith("@]")) {
								throw new
									BusinessException(
										"O campo tag final digitado é inválida, verifique se o comando começa com a marcação \"[@\" e termina com \"@]\"! ");
							}
						}

						// FinalTag is validated on its own too, so a FinalTag given without an
						// InitialTag must still start with [@ and end with @].
						if (cteJob.FinalTag.Trim().Length > 0) {
							if (!cteJob.FinalTag.StartsWith("[@")) {
								throw new
									BusinessException(
										"O campo tag final digitado é inválida, verifique se o comando começa com a marcação \"[@\" e termina com \"@]\"! ");
							}

							if (!cteJob.FinalTag.EndsWith("@]")) {
								throw new
									BusinessException(
										"O campo tag final digitado é inválida, verifique se o comando começa com a marcação \"[@\" e termina com \"@]\"! ");
							}
						}

						// Both the normal and the contingency printer are required for CTe jobs.
						if (cteJob.Printer == null)
							throw new BusinessException("É obrigatório adicionar uma impressora");

						if (cteJob.PrinterContingency == null)
							throw new BusinessException("É obrigatório adicionar uma impressora de contingência");

						// Automatic fields are checked here only on the main FormularyCTe, through
						// its Config.
						this.CheckAutomaticFields(cteJob.FormularyCTe.Config.AutomaticFields);

						// Automatic Cold user creation for any of the four parties needs the
						// matching restrictive search field in the Cold output connections; with
						// none of the four flags set, or without Forms and Cold outputs, nothing
						// is checked.
						if (cteJob.haveOutputConnectionFormsAndCold && (
							cteJob.CreateUserForDest ||
							cteJob.CreateUserForExped ||
							cteJob.CreateUserForReceb ||
							cteJob.CreateUserForRem)) {
							// A null link component skips these checks; such a job is rejected
							// further down by the output connection null check.
							if (cteJob.TORRELIOLinkComponent != null) {
								// For a group, only its direct children are inspected and only
								// those whose connection type is Cold; children of a nested group
								// are not visited here.
								if (cteJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO) {
									foreach (TORRELIOLinkComponentVO linkComponentVO in ((TORRELIOLinkGroupVO)cteJob.TORRELIOLinkComponent).TORRELIOLinkComponent) {
										if (linkComponentVO.OutputConnection.ConnectionType == OutputConnectionType.Cold) {
											// metadataFile is parsed as XML for each Cold child;
											// text that is not well-formed XML makes
											// XDocument.Parse throw an XmlException rather than a
											// BusinessException.
											var doc = System.Xml.Linq.XDocument.Parse((linkComponentVO.OutputConnection as ColdConnectionVO).metadataFile);
											if (cteJob.CreateUserForRem) {
												// A matching field is a search element whose name
												// attribute equals REM_CNPJ and whose allowable
												// attribute equals the string True exactly, so other
												// casings do not match.
												if (!doc.FindElements("search").Any(x => x.Attribute("name").ValueOrDefault() == "REM_CNPJ" && x.Attribute("allowable").ValueOrDefault() == "True"))
													throw new BusinessException("Uma ou mais conexão(ões) Cold não possui(em) o campo restritivo 'REM_CNPJ' para a opção de criação de usuário automático");
											}
											if (cteJob.CreateUserForExped) {
												if (!doc.FindElements("search").Any(x => x.Attribute("name").ValueOrDefault() == "EXPED_CNPJ" && x.Attribute("allowable").ValueOrDefault() == "True"))
													throw new BusinessException("Uma ou mais conexão(ões) Cold não possui(em) o campo restritivo 'EXPED_CNPJ' para a opção de criação de usuário automático");
											}
											if (cteJob.CreateUserForReceb) {
												if (!doc.FindElements("search").Any(x => x.Attribute("name").ValueOrDefault() == "RECEB_CNPJ" && x.Attribute("allowable").ValueOrDefault() == "True"))
													throw new BusinessException("Uma ou mais conexão(ões) Cold não possui(em) o campo restritivo 'RECEB_CNPJ' para a opção de criação de usuário automático");
											}
											if (cteJob.CreateUserForDest) {
												if (!doc.FindElements("search").Any(x => x.Attribute("name").ValueOrDefault() == "DEST_CNPJ" && x.Attribute("allowable").ValueOrDefault() == "True"))
													throw new BusinessException("Uma ou mais conexão(ões) Cold não possui(em) o campo restritivo 'DEST_CNPJ' para a opção de criação de usuário automático");
											}
										}
									}
								}
								else {
									// Without a group, the root link component's own connection
									// receives the same four checks.
									if (cteJob.TORRELIOLinkComponent.OutputConnection.ConnectionType == OutputConnectionType.Cold) {
										var doc = System.Xml.Linq.XDocument.Parse((cteJob.TORRELIOLinkComponent.OutputConnection as ColdConnectionVO).metadataFile);
										if (cteJob.CreateUserForRem) {
											if (!doc.FindElements("search").Any(x => x.Attribute("name").ValueOrDefault() == "REM_CNPJ" && x.Attribute("allowable").ValueOrDefault() == "True"))
												throw new BusinessException("Uma ou mais conexão(ões) Cold não possui(em) o campo restritivo 'REM_CNPJ' para a opção de criação de usuário automático");
										}
										if (cteJob.CreateUserForExped) {
											if (!doc.FindElements("search").Any(x => x.Attribute("name").ValueOrDefault() == "EXPED_CNPJ" && x.Attribute("allowable").ValueOrDefault() == "True"))
												throw new BusinessException("Uma ou mais conexão(ões) Cold não possui(em) o campo restritivo 'EXPED_CNPJ' para a opção de criação de usuário automático");
										}
										if (cteJob.CreateUserForReceb) {
											if (!doc.FindElements("search").Any(x => x.Attribute("name").ValueOrDefault() == "RECEB_CNPJ" && x.Attribute("allowable").ValueOrDefault() == "True"))
												throw new BusinessException("Uma ou mais conexão(ões) Cold não possui(em) o campo restritivo 'RECEB_CNPJ' para a opção de criação de usuário automático");
										}
										if (cteJob.CreateUserForDest) {
											if (!doc.FindElements("search").Any(x => x.Attribute("name").ValueOrDefault() == "DEST_CNPJ" && x.Attribute("allowable").ValueOrDefault() == "True"))
												throw new BusinessException("Uma ou mais conexão(ões) Cold não possui(em) o campo restritivo 'DEST_CNPJ' para a opção de criação de usuário automático");
										}
									}
								}
							}
						}
					}

					// MDFe formulary rules: the central ambient requires both portrait and
					// landscape MDFe formularies, elsewhere only portrait; as for CTe, an Id below
					// zero means missing.
					if (job is TorrelioMDFeJobVO) {
						TorrelioMDFeJobVO mdfeJob = (TorrelioMDFeJobVO)job;

						if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
							if (mdfeJob.PortraitFormularyMDFe.Id < 0 || mdfeJob.LandscapeFormularyMDFe.Id < 0) {
								throw new
									BusinessException("É obrigatório adicionar um formulário MDFe a uma conexão de saída para o TORRELIOJob");
							}
						}
						else {
							if (mdfeJob.PortraitFormularyMDFe.Id < 0) {
								throw new
									BusinessException("É obrigatório adicionar um formulário MDFe a uma conexão de saída para o TORRELIOJob");
							}
						}

						// Same copy-count and tag rules as the CTe block above, applied to the
						// MDFe fields.
						if (mdfeJob.TotalPrint <= 0) {
							throw new
								BusinessException("O campo número de impressões deve receber um valor maior que zero");
						}

						if (mdfeJob.InitialTag.Trim().Length > 0) {
							if (!mdfeJob.InitialTag.StartsWith("[@")) {
								throw new
									BusinessException(
										"O campo tag inicial digitado é inválido, verifique se o comando começa com a marcação \"[@\" e termina com \"@]\"! ");
							}

							if (!mdfeJob.InitialTag.EndsWith("@]")) {
								throw new
									BusinessException(
										"O campo tag inicial digitado é inválido, verifique se o comando começa com a marcação \"[@\" e termina com \"@]\"! ");
							}

							if (string.IsNullOrEmpty(mdfeJob.FinalTag)) {
								throw new
									BusinessException(
										"Se o campo \"Tag inicial\" estiver cadastrado é necessário o preenchimento do campo \"Tag final\"");
							}

							if (!mdfeJob.FinalTag.StartsWith("[@")) {
								throw new
									BusinessException(
										"O campo tag final digitado é inválida, verifique se o comando começa com a marcação \"[@\" e termina com \"@]\"! ");
							}

							if (!mdfeJob.FinalTag.EndsWith("@]")) {
								throw new
									BusinessException(
										"O campo tag final digitado é inválida, verifique se o comando começa com a marcação \"[@\" e termina com \"@]\"! ");
							}
						}

						if (mdfeJob.FinalTag.Trim().Length > 0) {
							if (!mdfeJob.FinalTag.StartsWith("[@")) {
								throw new
									BusinessException(
										"O campo tag final digitado é inválida, verifique se o comando começa com a marcação \"[@\" e termina com \"@]\"! ");
							}

							if (!mdfeJob.FinalTag.EndsWith("@]")) {
								throw new
									BusinessException(
										"O campo tag final digitado é inválida, verifique se o comando começa com a marcação \"[@\" e termina com \"@]\"! ");
							}
						}

						if (mdfeJob.Printer == null)
							throw new BusinessException("É obrigatório adicionar uma impressora");

						if (mdfeJob.PrinterContingency == null)
							throw new BusinessException("É obrigatório adicionar uma impressora de contingência");

						// Automatic fields are checked on the portrait MDFe formulary's Config
						// only.
						this.CheckAutomaticFields(mdfeJob.PortraitFormularyMDFe.Config.AutomaticFields);

						// Automatic Cold user creation for the vehicle owner needs a restrictive
						// search field with allowable True in the Cold connections.
						if (mdfeJob.haveOutputConnectionFormsAndCold && mdfeJob.CreateUserForVeicProp) {
							if (mdfeJob.TORRELIOLinkComponent != null) {
								if (mdfeJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO) {
									foreach (TORRELIOLinkComponentVO linkComponentVO in ((TORRELIOLinkGroupVO)mdfeJob.TORRELIOLinkComponent).TORRELIOLinkComponent) {
										if (linkComponentVO.OutputConnection.ConnectionType == OutputConnectionType.Cold) {
											var doc = System.Xml.Linq.XDocument.Parse((linkComponentVO.OutputConnection as ColdConnectionVO).metadataFile);
											// Group children are tested for the field
											// INFMODAL_RODO_VEICTRACAO_PROP_CNPJ; the
											// single-connection branch below tests for PROP_CNPJ.
											if (!doc.FindElements("search").Any(x => x.Attribute("name").ValueOrDefault() == "INFMODAL_RODO_VEICTRACAO_PROP_CNPJ" && x.Attribute("allowable").ValueOrDefault() == "True"))
												throw new BusinessException("Uma ou mais conexão(ões) Cold não possui(em) o campo restritivo 'INFMODAL_RODO_VEICTRACAO_PROP_CNPJ' para a opção de criação de usuário automático");
										}
									}
								}
								else {
									if (mdfeJob.TORRELIOLinkComponent.OutputConnection.ConnectionType == OutputConnectionType.Cold) {
										var doc = System.Xml.Linq.XDocument.Parse((mdfeJob.TORRELIOLinkComponent.OutputConnection as ColdConnectionVO).metadataFile);
										if (!doc.FindElements("search").Any(x => x.Attribute("name").ValueOrDefault() == "PROP_CNPJ" && x.Attribute("allowable").ValueOrDefault() == "True"))
											throw new BusinessException("Uma ou mais conexão(ões) Cold não possui(em) o campo restritivo 'PROP_CNPJ' para a opção de criação de usuário automático");
									}
								}
							}
						}
					}
				}

				// With the NFe auditor enabled, the receipt address, user and password are
				// required.
				if ((job as TorrelioNfeJobVO) != null) {
					var nfeJob = (job as TorrelioNfeJobVO);
					if (nfeJob.UseAuditorNFe) {
						if (string.IsNullOrEmpty(nfeJob.WSAuditorReceipt))
							throw new BusinessException("É obrigatório informar o endereço de Recepção NF-e para o Auditor");
						// The address must also contain something besides whitespace; an address
						// of only spaces passes the previous test and is rejected here.
						if (string.IsNullOrWhiteSpace(nfeJob.WSAuditorReceipt.Trim()))
							throw new BusinessException("É obrigatório informar a URL do web service da recepção do Auditor.");
						if (string.IsNullOrEmpty(nfeJob.AuditorUser))
							throw new BusinessException("É obrigatório informar o usuário para o Auditor");
						if (string.IsNullOrEmpty(nfeJob.AuditorPassword))
							throw new BusinessException("É obrigatório informar a senha para o Auditor");
					}
				}

				// With sequential printing on an NFe job, every DANFE formulary and every DANFE
				// sub-formulary one level down must print the same number of copies as the first
				// DANFE formulary found. Example: copy counts 2, 2 and 3 throw; 2, 2 and 2 pass.
				if (job as TorrelioNfeJobVO != null && ((TORRELIOEletronicJobVO)job).SequentialPrint) {
					// -1 marks that no DANFE formulary was found; in that case nothing is
					// compared.
					int totalPrint = -1;
					foreach (FormularyVO formulary in job.Formulary) {
						if (((FormularyDefault)formulary).IsDanfe) {
							totalPrint = ((FormularyDefault)formulary).TotalPrint;
							break;
						}
					}
					if (totalPrint > -1) {
						// This foreach casts each element to FormularyDefault implicitly, like the
						// explicit casts elsewhere.
						foreach (FormularyDefault formulary in job.Formulary) {
							if (formulary.IsDanfe) {
								if (formulary.TotalPrint != totalPrint)
									throw new BusinessException("Há formulários DANFE cadastrados com números de cópias diferentes neste job");
								// Only sub-formularies flagged IsDanfe are compared; the others
								// may print any number of copies.
								foreach (FormularyDefault sec in formulary.Formularies)
									if (sec.IsDanfe && (sec.TotalPrint != totalPrint))
										throw new BusinessException("Há formulários DANFE cadastrados com números de cópias diferentes neste job");
							}
						}
					}
				}

				// Kind-specific timing rules follow. A CTe job using SVC without its own
				// SVCConnection needs both global CTe SVC connection ids (RS and SP) set to 0 or
				// more.
				if (job is TorrelioCteJobVO) {
					TorrelioCteJobVO cteJob = (TorrelioCteJobVO)job;
					if (cteJob.UseSVC) {
						if (cteJob.SVCConnection == null && (GeneralSettings.Instance.ContingencyConfig.SVCRSConnectionID < 0 || GeneralSettings.Instance.ContingencyConfig.SVCSPConnectionID < 0))
							throw new BusinessException("É obrigatório adicionar uma conexão de saída para a Conexão SVC");
					}
					// A negative ConnectionOfflineTime turns this rule off; otherwise it must be
					// 3..60 minutes. Examples: -1 passes, 2 throws, 30 passes, 61 throws.
					if (cteJob.ConnectionOfflineTime >= 0 && (cteJob.ConnectionOfflineTime < 3 || cteJob.ConnectionOfflineTime > 60))
						throw new BusinessException("O tempo para conexão offline ou instável deve ser de 3 à 60 minutos");
					// ReconsultInterval must be 1..999 seconds and ResendInterval 20..999 seconds;
					// example: a resend interval of 19 is rejected.
					if (cteJob.ReconsultInterval < 1 || cteJob.ReconsultInterval > 999)
						throw new BusinessException("O intervalo entre reconsultas ao WS de retorno deve ser de 1 a 999 segundos");
					if (cteJob.ResendInterval < 20 || cteJob.ResendInterval > 999)
						throw new BusinessException("O intervalo entre reenvios ao WS de retorno deve ser de 20 a 999 segundos");
				}
				else if (job is TorrelioNfeJobVO) {
					TorrelioNfeJobVO nfeJob = (TorrelioNfeJobVO)job;
					// For NFe the global fallback uses the SVCRS and SVCAN NFe connection ids
					// instead of the CTe ones.
					if (nfeJob.UseSVC) {
						if (nfeJob.SVCConnection == null && (GeneralSettings.Instance.ContingencyConfig.SVCRSNFeConnectionID < 0 || GeneralSettings.Instance.ContingencyConfig.SVCANNFeConnectionID < 0))
							throw new BusinessException("É obrigatório adicionar uma conexão de saída para a Conexão SVC");
					}
					if (nfeJob.ReconsultInterval < 1 || nfeJob.ReconsultInterval > 999)
						throw new BusinessException("O intervalo entre reconsultas ao WS de retorno deve ser de 1 a 999 segundos");
					if (nfeJob.ResendInterval < 20 || nfeJob.ResendInterval > 999)
						throw new BusinessException("O intervalo entre reenvios ao WS de envio deve ser de 20 a 999 segundos");
					if (nfeJob.ConnectionOfflineTime >= 0 && (nfeJob.ConnectionOfflineTime < 3 || nfeJob.ConnectionOfflineTime > 60))
						throw new BusinessException("O tempo para conexão offline ou instável deve ser de 3 à 60 minutos");
					// NFe jobs always need SyncParalelism in 10..999.
					if (nfeJob.SyncParalelism < 10 || nfeJob.SyncParalelism > 999)
						throw new BusinessException("O grau de paralelismo do WS Síncrono deve estar entre 10 e 999");
				}
				else if (job is TorrelioMDFeJobVO) {
					TorrelioMDFeJobVO mdfeJob = (TorrelioMDFeJobVO)job;

					if (mdfeJob.ConnectionOfflineTime >= 0 && (mdfeJob.ConnectionOfflineTime < 3 || mdfeJob.ConnectionOfflineTime > 60))
						throw new BusinessException("O tempo para conexão offline ou instável deve ser de 3 à 60 minutos");

					// MDFe tests the upper bound of SyncParalelism only when the synchronous web
					// service is used.
					if (mdfeJob.UseSyncWS) {
						if (mdfeJob.SyncParalelism < 10 || mdfeJob.SyncParalelism > 999)
							throw new BusinessException(
								"O grau de paralelismo do WS Síncrono deve estar entre 10 e 999");
					}
				}

				// A database input connection shared with other jobs needs job keys on all of
				// them; see CheckDataBaseInputConnections.
				if (job.InputConnection is DataBaseInputConnectionVO)
					this.CheckDataBaseInputConnections(job);
			}

			// Filter jobs with Forms and Cold outputs need at least one formulary; this rule sits
			// outside the SEFAZ block.
			if (job is TorrelioFilterJobVO) {
				if (job.haveOutputConnectionFormsAndCold) {
					if (job.Formulary.Count == 0) {
						throw new BusinessException("É obrigatório adicionar um formulário a uma conexão de saída para o TORRELIOJob");
					}
				}
			}

			// The SEFAZ block above reads InputConnection only through type tests and a guarded
			// path comparison, so a null input connection reaches this check.
			if (job.InputConnection == null) {
				throw new BusinessException("É obrigatório selecionar uma conexão de entrada para o TORRELIOJob");
			}

			// Every job needs a root link component; only the message differs between SEFAZ kinds
			// and the rest.
			if (job is TorrelioNfeJobVO || job is TorrelioCteJobVO || job is TorrelioMDFeJobVO) {
				if (job.TORRELIOLinkComponent == null) {
					throw new BusinessException("Deve haver pelo menos uma conexão de saída com a SEFAZ");
				}
			}
			else {
				if (job.TORRELIOLinkComponent == null) {
					throw new BusinessException("É obrigatório adicionar ao menos uma conexão de saída para o TORRELIOJob");
				}
			}

			if (job is TorrelioFormJobVO) {
				if (job.haveOutputConnectionFormsAndCold) {
					if (job.Formulary.Count == 0) {
						throw new BusinessException("É obrigatório adicionar um formulário a uma conexão de saída para o TORRELIOJob");
					}
				}
			}

			// Every top-level formulary and each sub-formulary one level below it needs a printer
			// and valid automatic fields; deeper sub-formularies are not visited by this loop.
			foreach (FormularyVO form in job.Formulary) {
				if (((FormularyDefault)form).Printer == null) {
					throw new BusinessException("Há ao menos um formulário sem uma impressora selecionada");
				}

				CheckAutomaticFields(((FormularyDefault)form).AutomaticFields);

				if (((FormularyDefault)form).Formularies.Count > 0) {
					foreach (FormularyDefault sec in ((FormularyDefault)form).Formularies) {
						if (sec.Printer == null) {
							throw new BusinessException("Há ao menos um formulário sem uma impressora selecionada");
						}

						CheckAutomaticFields(sec.AutomaticFields);
					}
				}
			}

			// Job-level automatic fields, additional data and the output connection tree are
			// checked after the formularies.
			this.CheckAutomaticFields(job.AutomaticFields);
			this.CheckDadosAdic(job.DadosAdicionais);
			this.CheckConnectionHierarchy(job);

			#region CheckCertificatesAlertsEmails

			if (!string.IsNullOrEmpty(job.CertificatesAlertsEmails)) {
				bool error = false;
				string[] emails = job.CertificatesAlertsEmails.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

				foreach (string email in emails) {
					if (email.Trim() == string.Empty) {
						continue;
					}

					if (!uUtil.CheckEMail(email.Trim())) {
						error = true;
						break;
					}
				}

				if (error)
					throw new BusinessException("Há endereço(s) de e-mail inválido(s) no campo destinatários de alertas de certificados");
			}
			#endregion

			#region CheckB2BCopyEmails
      // B2B copy addresses follow the same splitting and validation as the certificate alert list,
      // with their own message.
      if (!string.IsNullOrEmpty(job.B2BCopyEmails)) {
        bool error = false;
        string[] emails = job.B2BCopyEmails.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

        foreach (string email in emails) {
          if (email.Trim() == string.Empty) {
            continue;
          }

          if (!uUtil.CheckEMail(email.Trim())) {
            error = true;
            break;
          }
        }

        if (error)
          throw new BusinessException("Há endereço(s) de e-mail inválido(s) no campo destinatários de cópia do e-mail de B2B");
      }
			#endregion

			// For SEFAZ kinds a database input needs both the job key and the event key.
			if (job is TorrelioNfeJobVO || job is TorrelioCteJobVO || job is TorrelioMDFeJobVO) {
				bool isDatabaseInputConnection = job.InputConnection is DataBaseInputConnectionVO;
				if (string.IsNullOrEmpty(job.JobKey) && isDatabaseInputConnection)
					throw new BusinessException("A chave do job deve ser preenchida");

				// The event key is read once and reused by the equality test at the end of this
				// block.
				var key = this.GetJobEventKey(job);

				if (string.IsNullOrEmpty(key) && isDatabaseInputConnection)
					throw new BusinessException("A chave de eventos do job deve ser preenchida");

				// A file input connection may be shared only between NFe jobs. Shared NFe jobs are
				// then compared for distinct receipt headers and equal encodings.
				if (job.InputConnection is FileInputConnectionVO) {
					// Each id is loaded with its own FindTorrelioJobByCode call, one database
					// round trip per job on the connection.
					List<int> jobsInputDB = this.FindTorrelioJobByInputConnectionId(((ConnectionVO)job.InputConnection).id);
					List<TorrelioJobVO> jobsDB = new List<TorrelioJobVO>();

					// The job's own id is skipped when the connection is already stored for it.
					foreach (int item in jobsInputDB) {
						if (item == job.id)
							continue;
						else {
							var job1 = this.FindTorrelioJobByCode(item);
							jobsDB.Add(job1);

							// Example: an NFe job meeting an existing CTe job on the same file
							// input throws, and so does a CTe job meeting an NFe job.
							if (!(job1 is TorrelioNfeJobVO) || !(job is TorrelioNfeJobVO))
								throw new BusinessException("A conexão de entrada informada já está em uso no job " + job1.jobName);
						}
					}

					// jobsDB holds only NFe jobs here, since any other combination threw inside
					// the loop.
					this.ValidateDuplicateNFeOutputConnection(job, jobsDB);
				}

				// The job key and event key may not be equal unless both are empty. Example: ABC
				// and ABC throw; two empty strings pass; null and empty also pass, since neither
				// side is non-empty.
				if ((!string.IsNullOrEmpty(job.JobKey) || !string.IsNullOrEmpty(key)) && job.JobKey == key)
					throw new BusinessException("A chave padrão do job e a chave de eventos não podem ter o mesmo valor");
			}

			// kind reflects only the root link component's connection; a group's children are not
			// considered.
			kind = job.TORRELIOLinkComponent.OutputConnection.ConnectionType;


			// Only Form and Filter jobs may have a Cold or Form connection at the root; for every
			// other kind such a root throws.
			if (!(job is TorrelioFormJobVO) && !(job is TorrelioFilterJobVO))
				if ((kind == OutputConnectionType.Cold) || (kind == OutputConnectionType.Form))
					throw new BusinessException("Deve haver pelo menos uma conexão de saída com a SEFAZ");

			// A final tag must not be blank, must not start or end with whitespace, and must not
			// contain a single quote. Example: a leading space fails the second rule, and FIM'X
			// fails the third.
			if (!string.IsNullOrEmpty(job.FileFinalTag)) {
				if (job.FileFinalTag.Trim().Length == 0) {
					throw new BusinessException("A tag de finalização não pode ser composta apenas por espaços em branco");
				}

				// Comparing the length before and after Trim detects whitespace at either end.
				if (job.FileFinalTag.Length != job.FileFinalTag.Trim().Length) {
					throw new BusinessException("A tag de finalização não deve conter espaços em branco no inicio nem no final");
				}

				if (job.FileFinalTag.IndexOf("'") > -1) {
					throw new BusinessException("A tag de finalização não pode conter o caractere ' (aspa simples)");
				}
			}

			// CTe jobs using AD-e need an access token; CTe and NFe jobs with a non-blank EPEC
			// series list must pass IsValidEpecContingencySeries.
			if (job is TorrelioCteJobVO) {
				if (((TorrelioCteJobVO)job).UseADe) {
					if (string.IsNullOrEmpty(((TorrelioCteJobVO)job).ADeToken))
						throw new BusinessException("O Token de acesso do AD-e deve ser preenchido");
				}

        if (!string.IsNullOrWhiteSpace(((TorrelioCteJobVO)job).EpecContingencySeries))
        {
          if (!IsValidEpecContingencySeries(((TorrelioCteJobVO)job).EpecContingencySeries))
            throw new BusinessException("Automatização Geral “Contingência EPEC – Séries uma ou mais séries informadas estão em formato inválido.");
        }
      }
			else if (job is TorrelioNfeJobVO) {
				// Automatic Cold user creation on an NFe job needs a Cold connection at the root
				// or directly inside a root group; see HasColdConnection.
				if (((TorrelioNfeJobVO)job).CreateNewColdUserAutomatic && !HasColdConnection(job))
					throw new BusinessException("É necessária uma conexão Cold pois \"Criar um usuário para o Cold Web para cada CNPJ do destinatário\" está marcada");

        if (!string.IsNullOrWhiteSpace(((TorrelioNfeJobVO)job).EpecContingencySeries))
        {
          if (!IsValidEpecContingencySeries(((TorrelioNfeJobVO)job).EpecContingencySeries))
            throw new BusinessException("Automatização Geral “Contingência EPEC – Séries uma ou mais séries informadas estão em formato inválido.");
        }
      }
      // TORRELIO Space credentials are validated for every job kind; kinds not handled in that
      // method simply pass.
      ValidateFiscalFinancialReconciliation(job);
    }

    /// <summary>
    /// True when the root link component or one of its direct children uses a ColdConnectionVO;
    /// only one level is searched, so a Cold connection inside a nested group is not found.
    /// </summary>
    private bool HasColdConnection(TorrelioJobVO job) {
			if (job.TORRELIOLinkComponent == null) return false;
			if (job.TORRELIOLinkComponent.OutputConnection is ColdConnectionVO) return true;
			else if (job.TORRELIOLinkComponent is TORRELIOLinkGroupVO) {
				// Each direct child's own connection is tested; its children are not.
				foreach (TORRELIOLinkComponentVO item in (job.TORRELIOLinkComponent as TORRELIOLinkGroupVO).TORRELIOLinkComponent) {
					if (item.OutputConnection is ColdConnectionVO) return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Valida as conexões de saída do tipo Nfe, verificando se o cabechalho utilizado é o mesmo.
		/// </summary>
		/// <param name="job">job a ser validado.</param>
		/// <param name="jobsDB">jobs que possuem o mesmo imput do job que esta sendo validado.</param>
		private void ValidateDuplicateNFeOutputConnection(TorrelioJobVO job, List<TorrelioJobVO> jobsDB) {

			// Nothing is compared when the job itself has no NFe output connection.
			NfeConnectionVO nfeConnectionVO = null;

			nfeConnectionVO = GetNFeConnection(job);

			if (nfeConnectionVO == null)
				return;

			foreach (TorrelioJobVO item in jobsDB) {
				if (job.id != item.id) {

					NfeConnectionVO itemNfeConnectionVO = GetNFeConnection(item);

					// The method returns at the first listed job without an NFe output connection,
					// and entries after it are not compared.
					if (itemNfeConnectionVO == null)
						return;

					// Two jobs on the same input or key must use NFe output connections whose
					// CabReceipt values differ. Example: equal CabReceipt on both throws.
					if (itemNfeConnectionVO.CabReceipt == nfeConnectionVO.CabReceipt)
						throw new BusinessException("Apenas é permitido utilizar a mesma conexão de entrada ou chave do job por cada versão do cabeçalho da conexão de saída.");

					// The jobs must also read files with the same encoding; different headers with
					// different encodings still throw here.
					if (job.GetEncodingFileReadType != item.GetEncodingFileReadType)
						throw new BusinessException("Os Jobs com a mesma conexão de entrada devem possuir o mesmo Encoding");
				}
			}
		}

		/// <summary>
		/// Obtém a conexão de saída Nfe do job.
		/// </summary>
		/// <param name="job">Job para obter a conexão de saída.</param>
		/// <returns>Instancia de NfeConnectionVO, se job não possuir a conexão null.</returns>
		private static NfeConnectionVO GetNFeConnection(TorrelioJobVO job) {
			// Looks at the root connection first, then at the direct children of a root group,
			// returning the first NfeConnectionVO; nested groups are not searched. Null when there
			// is no link component or no NFe connection.
			if (job.TORRELIOLinkComponent == null) return null;
			if (job.TORRELIOLinkComponent.OutputConnection is NfeConnectionVO) {
				return (NfeConnectionVO)job.TORRELIOLinkComponent.OutputConnection;
			}
			else if (job.TORRELIOLinkComponent is TORRELIOLinkGroupVO) {
				foreach (TORRELIOLinkComponentVO item in (job.TORRELIOLinkComponent as TORRELIOLinkGroupVO).TORRELIOLinkComponent) {
					if (item.OutputConnection is NfeConnectionVO) {
						return (NfeConnectionVO)item.OutputConnection;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Only NFe, CTe and MDFe jobs have an event key; every other kind gets an empty string,
		/// which the callers treat as missing.
		/// </summary>
		private string GetJobEventKey(TorrelioJobVO job) {
			if (job is TorrelioNfeJobVO) return ((TorrelioNfeJobVO)job).EventsJobKey;
			else if (job is TorrelioCteJobVO) return ((TorrelioCteJobVO)job).EventsJobKey;
			else if (job is TorrelioMDFeJobVO) return ((TorrelioMDFeJobVO)job).EventsJobKey;
			return string.Empty;
		}

		private void CheckJobName(TorrelioJobVO job) {
			// The DAO receives the job's id together with its name.
			if (ExistJobByName(job.id, job.jobName)) {
				throw new BusinessException("Já existe um job com este nome.");
			}
		}

		/// <summary>
		/// Applies when the job's database input connection id is not in the table returned by
		/// FindAllNotUsedsDataBaseInputConnection. Then, if any other NFe, CTe or MDFe job uses the
		/// same connection, both that job and this job must have a JobKey. Example: two jobs
		/// sharing connection 7 where either key is empty throw; a connection used by no other job
		/// passes.
		/// </summary>
		private void CheckDataBaseInputConnections(TorrelioJobVO job) {
			bool connOK = true;
			InputConnectionServiceImpl inputConnectionService = new InputConnectionServiceImpl();
			// Only the first table of the returned DataSet is searched.
			DataTable dt = inputConnectionService.FindAllNotUsedsDataBaseInputConnection(0).Tables[0];
			// The id is formatted into a DataTable.Select filter on the ID column.
			DataRow[] dr = dt.Select(string.Format("ID = {0}", ((ConnectionVO)job.InputConnection).id));
			if (dr.Length == 0) {
				List<TorrelioJobVO> jobsDB = this.FindAllNFeCTeAndMDFeJobByInputConnectionId(((ConnectionVO)job.InputConnection).id);
				foreach (TorrelioJobVO delJob in jobsDB) {
					if (delJob.id != job.id) {
						// The loop stops at the first other job where either key is empty.
						if (string.IsNullOrEmpty(job.JobKey) || string.IsNullOrEmpty(delJob.JobKey)) {
							connOK = false;
							break;
						}
					}
				}

				if (!connOK)
					throw new BusinessException("Esta conexão já está sendo utilizada por outro(s) Job(s). É necessário informar o JobKey em todos o jobs que utilizem esta conexão.");
			}
		}

		/// <summary>
		/// Names and values are validated with the HelperXml rules, and the first bad field throws;
		/// an empty list passes.
		/// </summary>
		private void CheckAutomaticFields(List<AutomaticField> fields) {
			foreach (AutomaticField field in fields) {
				if (!HelperXml.ValidAutomaticFieldOrDadosAdicName(field.Name))
					throw new BusinessException("Nome de um campo automático não pode conter caracteres especiais");

				if (!HelperXml.ValidAutomaticFieldOrDadosAdicValue(field.Value))
					throw new BusinessException("Valor de um campo automático não pode conter caracteres especiais");
			}
		}

		/// <summary>
		/// Additional data entries use the same HelperXml name and value rules as automatic fields,
		/// with their own messages.
		/// </summary>
		private void CheckDadosAdic(List<DadosAdicionaisVO> dadosAdicionais) {
			foreach (var dadoAdic in dadosAdicionais) {
				if (!HelperXml.ValidAutomaticFieldOrDadosAdicName(dadoAdic.Name))
					throw new BusinessException("Nome de um dado adicional não pode conter caracteres especiais");

				if (!HelperXml.ValidAutomaticFieldOrDadosAdicValue(dadoAdic.Value))
					throw new BusinessException("Valor de um dado adicional não pode conter caracteres especiais");
			}
		}
		/// <summary>
		/// Only a group at the root is checked; a single connection at the root needs no hierarchy
		/// rules. An empty root group throws before recursion starts.
		/// </summary>
		private void CheckConnectionHierarchy(TorrelioJobVO job) {
			if (job.TORRELIOLinkComponent is TORRELIOLinkGroupVO) {
				if (((TORRELIOLinkGroupVO)job.TORRELIOLinkComponent).TORRELIOLinkComponent.Count == 0) {
					throw new BusinessException("Uma conexão do tipo grupo deve conter ao menos uma conexão filha");
				}

				// The group overload applies the parent-child rules and recurses into every nested
				// group.
				this.CheckConnectionHierarchy(job.TORRELIOLinkComponent as TORRELIOLinkGroupVO);
			}
		}

		/// <summary>
		/// Rules by the group's own connection type: Cold cannot be a group; a Forms group may hold
		/// only Cold or Forms connections and no nested group; an FPS group may not hold NFe,
		/// Forms, DPS, FPS or CTe; NFe and CTe groups may not hold NFe, DPS, FPS or CTe
		/// connections.
		/// </summary>
		private void CheckConnectionHierarchy(TORRELIOLinkGroupVO group) {
			if (group.OutputConnection is ColdConnectionVO) {
				throw new BusinessException("Uma conexão Cold não pode ser um grupo");
			}

			// Children are checked one by one, so the first offending child decides the message.
			foreach (TORRELIOLinkComponentVO child in group.TORRELIOLinkComponent) {
				if (group.OutputConnection is FormConnectionVO) {
					if ((
						child.OutputConnection is NfeConnectionVO ||
						child.OutputConnection is DPSConnectionVO ||
						child.OutputConnection is FPSConnectionVO ||
						child.OutputConnection is CteConnectionVO) || child.OutputConnection is MdfeConnectionVO) {
						throw new BusinessException("Um grupo de conexões Forms pode possuir somente conexões Cold ou Forms");
					}

					if (child is TORRELIOLinkGroupVO) {
						throw new BusinessException("Um grupo de conexões Forms não pode possuir outro grupo");
					}
				}

				if (group.OutputConnection is FPSConnectionVO) {
					if ((
						child.OutputConnection is NfeConnectionVO ||
						child.OutputConnection is FormConnectionVO ||
						child.OutputConnection is DPSConnectionVO ||
						child.OutputConnection is FPSConnectionVO) || child.OutputConnection is CteConnectionVO) {
						throw new BusinessException("Um grupo de conexões Forms pode possuir somente conexões Cold");
					}
				}

				if (group.OutputConnection is NfeConnectionVO) {
					if ((
						child.OutputConnection is NfeConnectionVO ||
						child.OutputConnection is DPSConnectionVO ||
						child.OutputConnection is FPSConnectionVO) || child.OutputConnection is CteConnectionVO) {
						throw new BusinessException("Um grupo de conexões NFe pode possuir somente conexões Forms e Cold.");
					}
				}

				if (group.OutputConnection is CteConnectionVO) {
					if ((
						child.OutputConnection is NfeConnectionVO ||
						child.OutputConnection is DPSConnectionVO ||
						child.OutputConnection is FPSConnectionVO) || child.OutputConnection is CteConnectionVO) {
						throw new BusinessException("Um grupo de conexões CTe pode possuir somente conexões Forms e Cold.");
					}
				}

				// Every nested group must itself be non-empty and is checked with the same rules.
				if (child is TORRELIOLinkGroupVO) {
					if (((TORRELIOLinkGroupVO)child).TORRELIOLinkComponent.Count == 0) {
						throw new BusinessException("Uma conexão do tipo grupo deve conter ao menos uma conexão filha");
					}

					this.CheckConnectionHierarchy(child as TORRELIOLinkGroupVO);
				}
			}
		}

		/// <remarks>
		///		Insert a new EletronicJob
		/// </remarks>
		public void InsertTorrelioJob(TorrelioJobVO job, bool useRemotePrint) {
			// Adds the job in its own transaction; only after the commit, and only with
			// useRemotePrint, are formulary files copied to Forms directories. An error while
			// creating the target directory or copying a file is logged instead of thrown, and the
			// insert stays committed.
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				// The connection is opened before BeginTransaction because an ADO.NET transaction
				// needs an open connection.
				provider.OpenConnection(conn);
				var trans = provider.BeginTransaction(conn);

				// The DAO is built with the transaction so AddTorrelioJob runs inside it.
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, trans);

				dao.AddTorrelioJob(job);

				// If AddTorrelioJob throws, CommitTransaction is never reached.
				provider.CommitTransaction(trans);
			}

			// Formulary copies run outside the transaction, after the connection is disposed.
			if (useRemotePrint)
				this.UpdateFormulariesDocs(job);
		}

		/// <remarks>
		///		Update a EletronicJob
		/// </remarks>
		public void UpdateTORRELIOJob(TorrelioJobVO job, bool useRemotePrint) {
			// Saves the job, optionally copies formulary files, and then refreshes the outgoing
			// cache when the job has an executor with positive id and connector instance id and
			// its kind is in OutCacheManager.OutCacheJobTypes.
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				provider.OpenConnection(conn);
				var trans = provider.BeginTransaction(conn);

				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, trans);
				dao.SetTorrelioJob(job);

				provider.CommitTransaction(trans);
			}

			// Copies follow the committed save, so a failed copy leaves the saved job in place.
			if (useRemotePrint)
				this.UpdateFormulariesDocs(job);

			// A null ThreadTORRELIOJob makes the lifted comparison false, so the cache is not touched.
			if (job.ThreadTORRELIOJob?.id > 0 && job.ThreadTORRELIOJob.ConnectorInstanceId > 0 && 
				((TorrelioJobType)job.kind).IsIn(OutCacheManager.OutCacheJobTypes)) {
				TorrelioJobVO upJob;
				// A second connection and transaction reload the job after the first commit, so
				// the cache receives the stored version rather than the object passed in.
				using (var conn = provider.CreateConnection()) {
					provider.OpenConnection(conn);
					var trans = provider.BeginTransaction(conn);

					var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, trans);
					//recarrega informações do job do banco para alimentar o cache
					upJob = dao.FindTorrelioJobById(job.id);

					provider.CommitTransaction(trans);
				}
				// The reloaded job is handed to OutCacheUpdater only after its transaction
				// commits.
				OutCacheUpdater.UpdateJob(upJob);
			}

		}

		/// <summary>
		/// Walks the link tree depth-first, visiting a group's children before the group's own
		/// connection. For every Forms connection with a LocalDirectory, each formulary path is
		/// matched by base name against every file in its directory, and all matches are copied
		/// into LocalDirectory\Formularios. Example: the path C:\f\danfe.frm copies danfe.frm and
		/// any file named danfe with another extension from C:\f.
		/// </summary>
		private void ExecUpdateFormularies(TORRELIOLinkComponentVO link, List<string> formularies) {
			// Recursion follows groups at any depth.
			if (link is TORRELIOLinkGroupVO) {
				TORRELIOLinkGroupVO group = link as TORRELIOLinkGroupVO;

				foreach (var component in group.TORRELIOLinkComponent) {
					ExecUpdateFormularies(component, formularies);
				}
			}

			// This test runs for groups too, so a group whose own connection is Forms receives the
			// files after its children.
			if (link.OutputConnection is FormConnectionVO) {
				FormConnectionVO formConnection = ((FormConnectionVO)link.OutputConnection);

				// A blank LocalDirectory skips this connection.
				if (string.IsNullOrWhiteSpace(formConnection.LocalDirectory))
					return;

				string destDir = formConnection.LocalDirectory + @"\Formularios\";

				foreach (var path in formularies) {
					// Base names are compared with ==, so the match is case-sensitive.
					var name = System.IO.Path.GetFileNameWithoutExtension(path);

					foreach (var file in System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(path))) {
						if (System.IO.Path.GetFileNameWithoutExtension(file) == name) {
							try {
								if (!System.IO.Directory.Exists(destDir))
									System.IO.Directory.CreateDirectory(destDir);

								// The file keeps its name and overwrites an existing file of the
								// same name.
								System.IO.File.Copy(file, System.IO.Path.Combine(destDir, System.IO.Path.GetFileName(file)), true);
							}
							catch (Exception err) {
								// The first error is logged to the Windows event log under
								// JalvaTec Forms Settings and ends this call, so further files for
								// this connection are not copied; sibling connections visited by
								// the caller are still processed.
								uUtil.WriteMessageOnEventViewer("Erro ao copiar os formulários do job para o diretório forms:" + err.Message, EventLogEntryType.Error, "JalvaTec Forms Settings");
								return;
							}
						}
					}
				}

			}
		}

		/// <summary>
		/// Scratch list of formulary file paths shared by BuildFormularyPathList and
		/// UpdateFormulariesDocs; cleared at the start of each UpdateFormulariesDocs call and then
		/// passed to ExecUpdateFormularies.
		/// </summary>
		List<string> formularies = new List<string>();

		/// <summary>
		/// Adds the formulary's path and then recurses through its sub-formularies at any depth; a
		/// null formulary adds nothing.
		/// </summary>
		private void BuildFormularyPathList(FormularyDefault form) {
			if (form == null) return;

			// Paths are appended in pre-order: a parent comes before its sub-formularies.
			formularies.Add(form.Path);

			foreach (FormularyDefault frm in form.Formularies)
				BuildFormularyPathList(frm);
		}

		/// <summary>
		/// Collects every formulary file path a job uses and copies those files into the Forms
		/// output directories found under the job's link component. Regular formularies come first;
		/// CTe and MDFe jobs add their dedicated formularies, whose file lists come from
		/// XMLDataUtil.
		/// </summary>
		public void UpdateFormulariesDocs(TorrelioJobVO job) {
			// Clearing first keeps paths from an earlier call out of this one.
			formularies.Clear();

			foreach (FormularyVO form in job.Formulary)
				BuildFormularyPathList((FormularyDefault)form);

			// CTe formulary files follow the same central-ambient and FormularyType split as the
			// CTe validation in CheckTORRELIOJob.
			if (job as TorrelioCteJobVO != null) {
				TorrelioCteJobVO jobVO = job as TorrelioCteJobVO;
				if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
					if (jobVO.FormularyType == 1 || jobVO.FormularyType == 2) {
						formularies.AddRange(XMLDataUtil.GetCteFormularyFiles(
							jobVO.FormularyCTe));
						formularies
							.AddRange(XMLDataUtil.GetCteFormularyFiles(
								jobVO.ContingencyFormularyCTe));
					}
					else {
						formularies.AddRange(XMLDataUtil.GetCteFormularyFiles(
							jobVO.FormularyCTe));
						formularies
							.AddRange(XMLDataUtil.GetCteFormularyFiles(
								jobVO.ContingencyFormularyCTe));
						formularies.AddRange(XMLDataUtil.GetCteFormularyFiles(
							jobVO.FormularyCTeLandscape));
						formularies.AddRange(XMLDataUtil.GetCteFormularyFiles(
							jobVO.ContingencyFormularyCTeLandscape));
					}
				}
				else {
					formularies.AddRange(XMLDataUtil.GetCteFormularyFiles(
						jobVO.FormularyCTe));
					formularies
						.AddRange(XMLDataUtil.GetCteFormularyFiles(
							jobVO.ContingencyFormularyCTe));
				}
			}
			else if (job is TorrelioMDFeJobVO) {
				TorrelioMDFeJobVO mdfeJob = (TorrelioMDFeJobVO)job;
				// Each MDFe formulary is added only when it is set.
				if (mdfeJob.PortraitFormularyMDFe != null)
					formularies.AddRange(XMLDataUtil.GetMdfeFormularyFiles(
						mdfeJob.PortraitFormularyMDFe));

				if (mdfeJob.PortraitContingencyFormularyMDFe != null)
					formularies.AddRange(XMLDataUtil.GetMdfeFormularyFiles(
						mdfeJob.PortraitContingencyFormularyMDFe));

				if (mdfeJob.LandscapeFormularyMDFe != null)
					formularies.AddRange(XMLDataUtil.GetMdfeFormularyFiles(
						mdfeJob.LandscapeFormularyMDFe));

				if (mdfeJob.LandscapeContingencyFormularyMDFe != null)
					formularies.AddRange(XMLDataUtil.GetMdfeFormularyFiles(
						mdfeJob.LandscapeContingencyFormularyMDFe));

				if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
					formularies.AddRange(XMLDataUtil.GetMdfeFormularyFiles(
						((TorrelioMDFeJobVO)job).LandscapeFormularyMDFe));
					formularies.AddRange(XMLDataUtil.GetMdfeFormularyFiles(
						((TorrelioMDFeJobVO)job).LandscapeContingencyFormularyMDFe));
				}
			}

			// The whole list goes to the link tree; an empty list copies nothing.
			ExecUpdateFormularies(job.TORRELIOLinkComponent, formularies);
		}

		/// <remarks>
		///		Update ThreadTORRELIOJob Id
		/// </remarks>
		public void UpdateJobThreadID(long jobId, long threadId) {
			// Stores the thread id for a job in its own committed transaction.
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				provider.OpenConnection(conn);
				var trans = provider.BeginTransaction(conn);

				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, trans);

				dao.UpdateJobThreadID(jobId, threadId);

				provider.CommitTransaction(trans);
			}
		}

		/// <remarks>
		///		Update EventsExecutor Id
		/// </remarks>
		public void UpdateJobEventsExecutorId(long jobId, long eventsExecutorId) {
			// Same pattern as UpdateJobThreadID, for the events executor id.
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				provider.OpenConnection(conn);
				var trans = provider.BeginTransaction(conn);

				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, trans);

				dao.UpdateJobEventsExecutorId(jobId, eventsExecutorId);

				provider.CommitTransaction(trans);
			}
		}

		/// <remarks>
		///		Update a EletronicJob
		/// </remarks>
		public void UpdateTorrelioEntryJob(TorrelioEntryJobVO job) {
			// Saves an entry job. For an NFe entry job with automatic negative manifestation and
			// UpdateDocumentsForNegativeManifestation both set, the log document blocks for that
			// manifestation are removed in the same transaction, so both changes commit together
			// or not at all.
			var provider = DatabaseContext.Instance.Provider;
			using (var conn = provider.CreateConnection()) {
				provider.OpenConnection(conn);
				var trans = provider.BeginTransaction(conn);

				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, trans);

				dao.SetTorrelioEntryJob(job);
				// The first type test guards the casts that follow in the same condition.
				if (job is TorrelioEntryNFeJobVO && ((TorrelioEntryNFeJobVO)job).XMLConfig.UseAutomaticNegativeManifestation && ((TorrelioEntryNFeJobVO)job).UpdateDocumentsForNegativeManifestation) {
					var logDocumentDao = (ILogDocumentDAO)provider.GetDAO(DAOConst.LogDocumentDAO, conn, trans);
					logDocumentDao.RemoveBlockForAutomaticNegativeManifestation(((TorrelioEntryNFeJobVO)job));
				}

				// The commit covers both the job update and, when it ran, the block removal.
				provider.CommitTransaction(trans);

			}
			// The entry cache is refreshed only when the executor is a ThreadTORRELIOJobVO with a
			// positive id and its EntryInstance is an EntryInstanceVO with a positive Id. Null at
			// any step skips the refresh.
			if ((((job as TorrelioEntryJobVO).EntryExecutor as ThreadTORRELIOJobVO)?.id > 0) &&
					((((job as TorrelioEntryJobVO).EntryExecutor as JalvaTec.eForms.VO.EntryExecutor.EntryExecutorVO)?.EntryInstance as JalvaTec.eForms.VO.EntryInstance.EntryInstanceVO)?.Id > 0)) {
				// The executor's id and EntryInstanceId select which cached entry instance
				// receives the job.
				EntryCacheUpdater.UpdateJob(job, (job as TorrelioEntryJobVO).EntryExecutor.id,
					(job as TorrelioEntryJobVO).EntryExecutor.EntryInstanceId);
			}
		}

		/// <remarks>
		///		Update a EletronicJob
		/// </remarks>
		public void UpdateTorrelioEntryMDFeJob(TorrelioEntryMDFeJobVO job) {
			// Same pattern as UpdateTorrelioEntryJob without the negative manifestation step.
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				provider.OpenConnection(conn);
				var trans = provider.BeginTransaction(conn);

				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, trans);

				dao.SetTorrelioEntryMDFeJob(job);

				provider.CommitTransaction(trans);
			}
			// The same executor and entry instance conditions as in UpdateTorrelioEntryJob decide
			// whether the entry cache is refreshed.
			if ((((job as TorrelioEntryMDFeJobVO).EntryExecutor as ThreadTORRELIOJobVO)?.id > 0) &&
					((((job as TorrelioEntryMDFeJobVO).EntryExecutor as JalvaTec.eForms.VO.EntryExecutor.EntryExecutorVO)?.EntryInstance as JalvaTec.eForms.VO.EntryInstance.EntryInstanceVO)?.Id > 0)) {
				EntryCacheUpdater.UpdateJob(job, (job as TorrelioEntryJobVO).EntryExecutor.id,
					(job as TorrelioEntryJobVO).EntryExecutor.EntryInstanceId);
			}
		}

		/// <summary>
		///		On integration with ERP, Forms considers that we
		///	send the receipt file to ERP.
		/// </summary>
		public bool isSimplifiedHeardJob(int jobId) {
			// Loads the job and returns its SimplifiedHeader flag; any job that is not a
			// TORRELIOEletronicJobVO, including a null result, returns false.
			TorrelioJobVO job = this.FindTorrelioJobByCode(jobId);
			if (job is TORRELIOEletronicJobVO) {
				TORRELIOEletronicJobVO delJob = (TORRELIOEletronicJobVO)job;
				return delJob.SimplifiedHeader;
			}
			return false;
		}

		/// <remarks>
		///		Find TorrelioJob by Code.
		/// </remarks>
		public TorrelioJobVO FindTorrelioJobByCode(int id) {
			// Reads without opening the connection explicitly or starting a transaction.
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);

				return dao.FindTorrelioJobById(id);
			}
		}

		/// <summary>
		/// Unlike FindTorrelioJobByCode, this opens the connection and wraps the read in a transaction.
		/// </summary>
		public TorrelioJobVO FindTorrelioJobById(long id) {
			// The result is kept in a local so it can be returned after the commit and disposal.
			var provider = DatabaseContext.Instance.Provider;
			TorrelioJobVO result;

			using (var conn = provider.CreateConnection()) {
				provider.OpenConnection(conn);
				var trans = provider.BeginTransaction(conn);

				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, trans);

				result = dao.FindTorrelioJobById(id);

				provider.CommitTransaction(trans);
			}

			return result;
		}

		/// <remarks>
		///		Remove TorrelioJob.
		/// </remarks>
		public void RemoveJob(int id, long? instanceId, TorrelioJobType jobType) {
			// Deletes the job first, then, when a positive instance id is given, removes it from
			// the entry cache if the type is an entry cache type, otherwise from the outgoing
			// cache if listed there. Example: an instanceId that is null or 0 only deletes from
			// the database.
			RemoveJob(id);
			if (instanceId.HasValue && instanceId > 0) {
				if (jobType.IsIn(EntryCacheManager.EntryCacheJobTypes))
					EntryCacheUpdater.RemoveJob(id, (int)instanceId);
				else if (jobType.IsIn(OutCacheManager.OutCacheJobTypes))
					OutCacheUpdater.RemoveJob(id, (int)instanceId);
			}
		}

		/// <remarks>
		///		Remove TorrelioJob.
		/// </remarks>
		public void RemoveJob(int id) {
			// Deletion runs in its own transaction and touches no cache.
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				provider.OpenConnection(conn);
				var trans = provider.BeginTransaction(conn);

				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, trans);

				dao.RemoveTorrelioJob(id);

				provider.CommitTransaction(trans);
			}
		}

		/// <remarks>
		///		Get all Forms Jobs
		/// </remarks>
		public DataSet FindAllFormsJobs() {

			// This method and each listing method after it through FindAllEntryMdfeJobs create a
			// connection and return the DAO result unchanged.
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllFormsJobs();
			}
		}

		/// <remarks>
		///		Get all DPS Jobs
		/// </remarks>
		public DataSet FindAllDPSJobs() {

			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllDPSJobs();
			}
		}

		/// <remarks>
		///		Get all FPS Jobs
		/// </remarks>
		public DataSet FindAllFPSJobs() {

			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllFPSJobs();
			}
		}

		/// <remarks>
		///		Get all Filter Jobs
		/// </remarks>
		public DataSet FindAllFilterJobs() {

			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllFilterJobs();
			}
		}

		/// <remarks>
		///		Get all Simple Jobs
		/// </remarks>
		public List<SimpleJobVO> FindAllSimpleJobs() {

			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllSimpleJobs();
			}
		}

		/// <remarks>
		///		Get all Simple Jobs For User Monitor Permissions
		/// </remarks>
		public List<SimpleJobVO> FindAllSimpleJobsForUserMonitorPermissions() {

			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllSimpleJobsForUserMonitorPermissions();
			}
		}

		/// <remarks>
		///		Find jobs to migrate
		/// </remarks>
		public List<SimpleJobVO> FindJobsToMigrate() {

			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindJobsToMigrate();
			}
		}

		/// <remarks>
		///		Find NFe jobs to migrate
		/// </remarks>
		public List<SimpleJobVO> FindNFeJobsToMigrate() {

			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindNFeJobsToMigrate();
			}
		}

		/// <remarks>
		///		Get all Entry Jobs
		/// </remarks>
		public DataSet FindAllEntryJobs() {

			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllEntryJobs();
			}
		}

		/// <remarks>
		///		Get all Entry NFe Jobs
		/// </remarks>
		public DataSet FindAllEntryNFeJobs() {

			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllEntryNFeJobs();
			}
		}

		/// <remarks>
		///		Get all Entry CTe Jobs
		/// </remarks>
		public DataSet FindAllEntryCTeJobs() {

			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllEntryCTeJobs();
			}
		}

		/// <remarks>
		///		Get all Entry CTeOS Jobs
		/// </remarks>
		public DataSet FindAllEntryCTeOSJobs() {

			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllEntryCTeOSJobs();
			}
		}

		/// <remarks>
		///		Get all Entry Mdfe Jobs
		/// </remarks>
		public DataSet FindAllEntryMdfeJobs() {

			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllEntryMdfeJobs();
			}
		}

		/// <remarks>
		///		Find TorrelioJob by InputConnectionId
		/// </remarks>
		public List<int> FindTorrelioJobByInputConnectionId(int inputConnectionId) {
			// Returns only job ids; callers such as CheckTORRELIOJob load each job separately.
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindTorrelioJobByInputConnectionId(inputConnectionId);
			}
		}

		/// <remarks>
		///		Find Simple Job by Code.
		/// </remarks>
		public SimpleJobVO FindSimpleJobById(int id) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);

				return dao.FindSimpleJobById(id);
			}
		}

		/// <remarks>
		///		Find Simple Job by User Permission
		/// </remarks>
		public List<SimpleJobVO> FindSimpleJobByUserPermission(long userId) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);

				return dao.FindSimpleJobByUserPermission(userId);
			}
		}

		/// <remarks>
		///		Find Simple Jobs by job id list
		/// </remarks>
		public List<SimpleJobVO> FindSimpleJobByJobIdList(List<int> jobIdList) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindSimpleJobByJobIdList(jobIdList);
			}
		}

		/// <summary>
		/// Busca os Jobs de Chave de Eventos que utilizam a mesma conexão de entrada.
		/// </summary>
		/// <param name="inputConnectionId">Id da Conexão de entrada para filtrar os jobs.</param>
		/// <returns>Retorna uma lista de jobs de chave de eventos encontrados no banco de dados.</returns>
		public List<TorrelioJobVO> FindAllNFeCTeAndMDFeJobByInputConnectionId(int inputConnectionId) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllNFeCTeAndMDFeJobByInputConnectionId(inputConnectionId);
			}
		}

		/// <summary>
		/// The method returns nothing, so any rejection has to come from the DAO as an exception.
		/// </summary>
		public void CheckJobForDelete(int id) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				dao.CheckJobForDelete(id);
			}
		}

		/// <remarks>
		///		Get all TorrelioJob.
		/// </remarks>
		public DataSet FindAllTorrelioJobs() {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);

				// Reuses the executor query of GetTorrelioJob, with InitField.iNumberOpt in place
				// of an executor id and false for the events flag, and returns the raw DataSet
				// instead of VOs.
				return dao.GetTorrelioJob(
					InitField.iNumberOpt, InitField.iNumberOpt, false);
			}
		}
		#region METODOS PARA O IMPRESSORA EM BLOCO

		/// <summary>
		/// DAO pass-through for the block print alerts listing.
		/// </summary>
		public List<TorrelioJobVO> FindAllNFeCTeJobsForPrintBlockAlerts() {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllNFeCTeJobsForPrintBlockAlerts();
			}
		}

		#endregion

		public List<TorrelioJobVO> GetAllActiveTorrelioJobsByKind(int[] jobKind) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.GetAllActiveTorrelioJobsByKind(jobKind);
			}
		}

		/// <summary>
		/// Obtém a lista de jobs nfe/cte entrada para leitura de WS.
		/// </summary>
		/// <returns>Lista de instancias dos jobs de entrada com leitura de ws habilitado.</returns>
		public List<TorrelioJobVO> GetAllTorrelioEntryJobsForDFeSettings() {
			// A direct pass-through; the filtering described above happens in the DAO.
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.GetAllTorrelioEntryJobsForDFeSettings();
			}
		}

		public bool ExistsNFeOrCTeJobWithAutomaticContingencyDocGen() {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.ExistsNFeOrCTeJobWithAutomaticContingencyDocGen();
			}
		}

		public List<string> FindAllCertificates() {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllCertificates();
			}
		}

		public DataSet FindJobIdsAndCertificates() {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindJobIdsAndCertificates();
			}
		}

		public TorrelioJobVO GetJobByDocumentId(long documentId) {
			// Defaults loadExecutor to false.
			return GetJobByDocumentId(documentId, false);
		}

		public TorrelioJobVO GetJobByDocumentId(long documentId, bool loadExecutor) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.GetJobByDocumentId(documentId, loadExecutor);
			}
		}

		public TorrelioEntryJobVO FindTorrelioEntryJobByCode(int id) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);

				return dao.FindTorrelioEntryJobById(id);
			}
		}

		public TorrelioEntryMDFeJobVO FindTorrelioEntryMDFeJobByCode(int id) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);

				return dao.FindTorrelioEntryMDFeJobByCode(id);
			}
		}

		public TorrelioEntryCTeOSJobVO FindTorrelioEntryCTeOSJobByCode(int id) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);

				return dao.FindTorrelioEntryCTeOSJobByCode(id);
			}
		}

		/// <summary>
		/// Adds the entry job in its own transaction; no cache or formulary step follows, unlike
		/// InsertTorrelioJob.
		/// </summary>
		public void InsertTorrelioEntryJob(TorrelioEntryJobVO job) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				provider.OpenConnection(conn);
				var trans = provider.BeginTransaction(conn);

				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, trans);
				dao.AddTorrelioEntryJob(job);

				provider.CommitTransaction(trans);
			}
		}

		/// <summary>
		/// Same transactional insert as InsertTorrelioEntryJob for MDFe entry jobs.
		/// </summary>
		public void InsertTorrelioEntryMDFeJob(TorrelioEntryMDFeJobVO job) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				provider.OpenConnection(conn);
				var trans = provider.BeginTransaction(conn);

				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn, trans);
				dao.AddTorrelioEntryMDFeJob(job);

				provider.CommitTransaction(trans);
			}
		}

		/// <summary>
		/// Base validation for entry jobs: name, name uniqueness, DLL and integration consistency,
		/// and certificate. A DLL matching no known name clears job.Integration, the one change
		/// this check can make to the job.
		/// </summary>
		public void CheckTorrelioEntryJob(TorrelioEntryJobVO job) {
			if (string.IsNullOrEmpty(job.jobName))
				throw new BusinessException("Nome do job deve estar preenchido");

			this.CheckJobName(job);

			if (!string.IsNullOrEmpty(job.FileIntegration)) {
				// Only the lower-cased file name is examined, so directory names are ignored and
				// case does not matter. Example: C:\x\MyDatabaseIntegration.DLL becomes
				// mydatabaseintegration.dll and maps to Database.
				string DLLIntegrationFileName = new FileInfo(job.FileIntegration).Name.ToLower();
				Integration.IntegrationType integrationType = Integration.IntegrationType.All;
				// incepaintegration counts as a default integration here, while the outgoing check
				// uses RennefenIntegration.
				if (DLLIntegrationFileName.Contains("defaultintegration") ||
						DLLIntegrationFileName.Contains("incepaintegration"))
					integrationType = Integration.IntegrationType.Default;
				else if (DLLIntegrationFileName.Contains("databaseintegration"))
					integrationType = Integration.IntegrationType.Database;

				if (integrationType != Integration.IntegrationType.All) {
					if (job.Integration != null) {
						if (integrationType != job.Integration.Type)
							throw new
								BusinessException("A DLL de integração e a integração selecionadas devem ser do mesmo tipo");
					}
					else {
						throw new BusinessException("A integração deve ser informada");
					}
				}
				else {
					// With an unrecognised DLL the selected integration is cleared instead of
					// compared.
					job.Integration = null;
				}
			}

			if (string.IsNullOrEmpty(job.CertName))
				throw new BusinessException("O certificado deve estar preenchido");
		}

		/// <summary>
		/// Validates an NFe entry job. The first broken rule throws, and an unknown integration DLL
		/// clears job.Integration as in CheckTorrelioEntryJob.
		/// </summary>
		public void CheckTorrelioEntryNFeJob(TorrelioEntryNFeJobVO job) {
			// Rules run in this order: name, DLL and integration, certificate, ERP confirmation,
			// input connections, formularies, negative manifestation, printing, e-mails, keys,
			// DF-e consultation, auditor, ambient, reception key and TORRELIO Space credentials.
			if (string.IsNullOrEmpty(job.jobName))
				throw new BusinessException("Nome do job deve estar preenchido");

			this.CheckJobName(job);

			// Same DLL and integration rules as CheckTorrelioEntryJob, including clearing the
			// integration.
			if (!string.IsNullOrEmpty(job.FileIntegration)) {
				string DLLIntegrationFileName = new FileInfo(job.FileIntegration).Name.ToLower();
				Integration.IntegrationType integrationType = Integration.IntegrationType.All;
				if (DLLIntegrationFileName.Contains("defaultintegration") ||
						DLLIntegrationFileName.Contains("incepaintegration"))
					integrationType = Integration.IntegrationType.Default;
				else if (DLLIntegrationFileName.Contains("databaseintegration"))
					integrationType = Integration.IntegrationType.Database;

				if (integrationType != Integration.IntegrationType.All) {
					if (job.Integration != null) {
						if (integrationType != job.Integration.Type)
							throw new
								BusinessException("A DLL de integração e a integração selecionadas devem ser do mesmo tipo");
					}
					else {
						throw new BusinessException("A integração deve ser informada");
					}
				}
				else {
					job.Integration = null;
				}
			}

			if (string.IsNullOrEmpty(job.CertName))
				throw new BusinessException("O certificado deve estar preenchido");

			// An ERP confirmation sent to Cold needs the ERP return directory.
			if (job.XMLConfig.SendConfirmationToColdByERP) {
				if (string.IsNullOrEmpty(job.XMLConfig.ConfirmationERPDirectory)) {
					throw new BusinessException("O caminho para o retorno do ERP deve ser informado");
				}
			}

			// Without an input connection the job must read from an e-mail account or a shared
			// e-mail account; both ids 0 throws.
			if (job.InputConnection == null) {
				if (job.XMLConfig.EmailAccount == 0 && job.XMLConfig.SharedEmailAccountId == 0)
					throw new BusinessException("É obrigatório selecionar uma conexão de entrada para o TORRELIOEntryJob");
			}
			else {
				// For non-database inputs, the input connection and the ERP files connection must
				// be different connections, compared by id.
				if (job.InputConnectionToERPFiles != null && !(job.InputConnection is DataBaseInputConnectionVO))
					if (((ConnectionVO)job.InputConnection).id == ((ConnectionVO)job.InputConnectionToERPFiles).id)
						throw new BusinessException("A conexão de entrada e a conexão de saída de eventos não podem ser iguais");
			}

			// In the central ambient the portrait DANFE first and second copies and their item
			// counts are always required, and a CC-e formulary is required at the end.
			if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
				if (string.IsNullOrEmpty(job.XMLConfig.Formulary1))
					throw new BusinessException("É obrigatório selecionar o formulário Danfe retrato 1ª via");
				if (job.XMLConfig.QtyItemsFormulary1 == 0)
					throw new BusinessException("É obrigatório informar a quantidade de itens da 1ª via do Danfe retrato");

				if (string.IsNullOrEmpty(job.XMLConfig.Formulary2))
					throw new BusinessException("É obrigatório selecionar o formulário Danfe retrato 2ª via");
				if (job.XMLConfig.QtyItemsFormulary2 == 0)
					throw new BusinessException("É obrigatório informar a quantidade de itens da 2ª via do Danfe retrato");

				// FormularyType 0 also requires the landscape pair. The optional portrait layouts
				// without delivery or withdrawal mapping need an item count when set for types 0
				// and 1, and the landscape ones for type 0 and any value other than 1.
				if (job.XMLConfig.FormularyType == 0) {
					if (string.IsNullOrEmpty(job.XMLConfig.FormularyLandscape1))
						throw new BusinessException("É obrigatório selecionar o formulário Danfe paisagem 1ª via");
					if (job.XMLConfig.QtyItemsFormularyLandscape1 == 0)
						throw new BusinessException("É obrigatório informar a quantidade de itens da 1ª via do Danfe paisagem");

					if (string.IsNullOrEmpty(job.XMLConfig.FormularyLandscape2))
						throw new BusinessException("É obrigatório selecionar o formulário Danfe paisagem 2ª via");
					if (job.XMLConfig.QtyItemsFormularyLandscape2 == 0)
						throw new BusinessException("É obrigatório informar a quantidade de itens da 2ª via do Danfe paisagem");

					if (!string.IsNullOrEmpty(job.XMLConfig.PortraitWithoutDeliveryOrWithdraw1) &&
							job.XMLConfig.QtyItemsPortraitWithoutDeliveryOrWithdraw1 == 0)
						throw new BusinessException("É obrigatório informar a quantidade de itens da 1ª via do Danfe retrato sem mapeamento de campos de entrada/retirada");

					if (!string.IsNullOrEmpty(job.XMLConfig.PortraitWithoutDeliveryOrWithdraw2) &&
							job.XMLConfig.QtyItemsPortraitWithoutDeliveryOrWithdraw2 == 0)
						throw new BusinessException("É obrigatório informar a quantidade de itens da 2ª via do Danfe retrato sem mapeamento de campos de entrada/retirada");

					if (!string.IsNullOrEmpty(job.XMLConfig.LandscapeWithoutDeliveryOrWithdraw1) &&
							job.XMLConfig.QtyItemsLandscapeWithoutDeliveryOrWithdraw1 == 0)
						throw new BusinessException("É obrigatório informar a quantidade de itens da 1ª via do Danfe paisagem sem mapeamento de campos de entrada/retirada");

					if (!string.IsNullOrEmpty(job.XMLConfig.LandscapeWithoutDeliveryOrWithdraw2) &&
							job.XMLConfig.QtyItemsLandscapeWithoutDeliveryOrWithdraw2 == 0)
						throw new BusinessException("É obrigatório informar a quantidade de itens da 2ª via do Danfe paisagem sem mapeamento de campos de entrada/retirada");
				}
				else if (job.XMLConfig.FormularyType == 1) {
					if (!string.IsNullOrEmpty(job.XMLConfig.PortraitWithoutDeliveryOrWithdraw1) &&
							job.XMLConfig.QtyItemsPortraitWithoutDeliveryOrWithdraw1 == 0)
						throw new BusinessException("É obrigatório informar a quantidade de itens da 1ª via do Danfe retrato sem mapeamento de campos de entrada/retirada");

					if (!string.IsNullOrEmpty(job.XMLConfig.PortraitWithoutDeliveryOrWithdraw2) &&
							job.XMLConfig.QtyItemsPortraitWithoutDeliveryOrWithdraw2 == 0)
						throw new BusinessException("É obrigatório informar a quantidade de itens da 2ª via do Danfe retrato sem mapeamento de campos de entrada/retirada");
				}
				else {
					if (!string.IsNullOrEmpty(job.XMLConfig.LandscapeWithoutDeliveryOrWithdraw1) &&
							job.XMLConfig.QtyItemsLandscapeWithoutDeliveryOrWithdraw1 == 0)
						throw new BusinessException("É obrigatório informar a quantidade de itens da 1ª via do Danfe paisagem sem mapeamento de campos de entrada/retirada");

					if (!string.IsNullOrEmpty(job.XMLConfig.LandscapeWithoutDeliveryOrWithdraw2) &&
							job.XMLConfig.QtyItemsLandscapeWithoutDeliveryOrWithdraw2 == 0)
						throw new BusinessException("É obrigatório informar a quantidade de itens da 2ª via do Danfe paisagem sem mapeamento de campos de entrada/retirada");
				}

				if (string.IsNullOrEmpty(job.XMLConfig.CCe))
					throw new BusinessException("É obrigatório selecionar o formulário CC-e");
			}
			else {
				// Outside the central ambient, the DANFE first and second copies with item counts
				// are required only when an NFe Cold connection is set.
				if (job.XMLConfig.NFeColdConnectionID > 0) {
					if (String.IsNullOrEmpty(job.XMLConfig.Formulary1))
						throw new BusinessException("É obrigatório informar um formulário Danfe 1ª via");

					if (job.XMLConfig.QtyItemsFormulary1 == 0)
						throw new BusinessException("É necessário informar a quantidade de itens do formulário Danfe 1ª via");


					if (string.IsNullOrEmpty(job.XMLConfig.Formulary2))
						throw new BusinessException("É obrigatório informar um formulário Danfe 2ª via");
					if (job.XMLConfig.QtyItemsFormulary2 == 0)
						throw new BusinessException("É necessário informar a quantidade de itens do formulário Danfe 2ª via");
				}
			}

			// Negative manifestation needs a positive execution interval and day count, and each
			// of the three per-kind intervals must be positive and below 24 times the day count.
			if (job.XMLConfig.UseAutomaticNegativeManifestation) {
				if (job.XMLConfig.NegativeManifestationInterval <= 0)
					throw new BusinessException("Intervalo entre as execuções deve ser maior que 0.");
				if (job.XMLConfig.NegativeManifestationDays <= 0)
					throw new BusinessException("Intervalo de dias deve ser maior que 0.");

				// Example: NegativeManifestationDays 2 gives 48, so an interval of 47 passes and
				// 48 throws.
				int DAY_IN_HOURS = 24 * job.XMLConfig.NegativeManifestationDays;

				if (job.XMLConfig.NegativeManifestationInternalInterval <= 0)
					throw new BusinessException("Intervalo de tempo a ser realizado manifestações negativas para NF-e Interna deve ser maior que 0.");
				if (job.XMLConfig.NegativeManifestationInternalInterval >= DAY_IN_HOURS)
					throw new BusinessException("Intervalo de tempo a ser realizado manifestações negativas para NF-e Interna deve ser menor do que o intervalo de dias.");
				if (job.XMLConfig.NegativeManifestationInterstateInterval <= 0)
					throw new BusinessException("Intervalo de tempo a ser realizado manifestações negativas para NF-e interestadual deve ser maior que 0.");
				if (job.XMLConfig.NegativeManifestationInterstateInterval >= DAY_IN_HOURS)
					throw new BusinessException("Intervalo de tempo a ser realizado manifestações negativas para NF-e interestadual deve ser menor do que o intervalo de dias.");
				if (job.XMLConfig.NegativeManifestationZoneIncentiveInterval <= 0)
					throw new BusinessException("Intervalo de tempo a ser realizado manifestações negativas para NF-e de Zona de Incentivo deve ser maior que 0.");
				if (job.XMLConfig.NegativeManifestationZoneIncentiveInterval >= DAY_IN_HOURS)
					throw new BusinessException("Intervalo de tempo a ser realizado manifestações negativas para NF-e de Zona de Incentivo deve ser menor do que o intervalo de dias.");

				// Using CFOP and purpose combinations requires at least one combination.
				if (job.XMLConfig.UseCFOPCombinationForNegativeManifestation && job.XMLConfig.CFOPCombinations.Count == 0)
					throw new BusinessException("Deve ser informado ao menos uma combinação caso a opção de Usar combinação de CFOP e Finalidade esteja selecionada");
			}

			// Printing entry documents needs a printer and a Forms output connection, both given
			// as positive ids.
			if (job.XMLConfig.PrintEntryDocuments) {
				if (job.XMLConfig.PrinterId <= 0)
					throw new BusinessException("É necessário informar uma impressora");

				if (job.XMLConfig.FormsConnectionId <= 0)
					throw new BusinessException("É necessário informar uma conexão de saída Forms");
			}

			// Same e-mail list rules as in CheckTORRELIOJob.
			if (!string.IsNullOrEmpty(job.CertificatesAlertsEmails)) {
				bool error = false;
				string[] emails = job.CertificatesAlertsEmails.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

				foreach (string email in emails) {
					if (email.Trim() == string.Empty) {
						continue;
					}

					if (!uUtil.CheckEMail(email.Trim())) {
						error = true;
						break;
					}
				}

				if (error)
					throw new BusinessException("Há endereço(s) de e-mail inválido(s) no campo destinatários de alertas de certificados");
			}

			// A database connection for ERP files requires a JobKey.
			if (string.IsNullOrEmpty(job.JobKey)) {
				if (job.InputConnectionToERPFiles is DataBaseInputConnectionVO) {
					throw new BusinessException("A chave do job deve ser preenchida");
				}
			}

			// Consulting not-received documents needs the global NFe output connection when the
			// DFe service is used, at least one event connection and a non-empty CNPJ list.
			if (job.DFeConsultNotReceivedDocuments) {
				if (GeneralSettings.Instance.DFeConfig.UseDFeServiceToConsultDFe && GeneralSettings.Instance.DFeConfig.NFeOutputConnectionID <= 0)
					throw new BusinessException(
						"Conexão de saída para Jobs NF-e em \"Configurações\\DFe \" não configurado.");
				if (job.EventConnections.Count == 0)
					throw new BusinessException("É necessário adicionar pelo menos uma Conexão de Saída.");
				if (job.XMLConfig.CnpjList == null || job.XMLConfig.CnpjList.Count <= 0) {
					throw new BusinessException("É necessário adicionar pelo menos um CNPJ na aba de CNPJs.");
				}
			}

			// Validating received documents depends on event processing being on.
			if (job.XMLConfig.ValidateReceivedDocuments && !job.ProcessEvents) {
				throw new BusinessException("Ao ativar a opção \"Validar situação dos documentos após o recebimento\" deve ser ativa a opção \"Processar Eventos\"");
			}

			// The entry auditor needs a positive NFe Cold connection id, a receipt address, a user
			// and a password.
			if (job.XMLConfig.UseAuditorNFe) {
				if (job.XMLConfig.NFeColdConnectionID <= 0) {
					throw new
						BusinessException("É necessário ter pelo menos uma conexão Cold NF-e cadastrada para habilitar o Auditor.");
				}
				if (string.IsNullOrEmpty(job.XMLConfig.WSAuditorReceipt))
					throw new BusinessException("É obrigatório informar o endereço de Recepção para o Auditor.");

				if (string.IsNullOrEmpty(job.XMLConfig.AuditorUser))
					throw new BusinessException("É obrigatório informar o usuário para o Auditor.");

				if (string.IsNullOrEmpty(job.XMLConfig.AuditorPassword))
					throw new BusinessException("É obrigatório informar a senha para o Auditor.");
			}

			// With a non-zero AmbientKind every event connection must carry the same ambientType;
			// AmbientKind 0 skips the test.
			if (job.XMLConfig.AmbientKind != 0 &&
					job.EventConnections.Any(x => x.ambientType != job.XMLConfig.AmbientKind))
				throw new BusinessException("Tipo de ambiente de uma ou mais conexões de consulta de documentos não recebidos difere do tipo de ambiente do job");

		// A database input needs a reception key JobKeyEntry, and it must differ from JobKey.
		if (job.InputConnection is DataBaseInputConnectionVO) {
				if (string.IsNullOrEmpty(job.JobKeyEntry)) {
					throw new BusinessException("A chave do job de recepção deve ser preenchida");
				}

				if (job.JobKey == job.JobKeyEntry && job.InputConnection is DataBaseInputConnectionVO)
					throw new BusinessException("As chaves de job na aba conversão devem ser diferentes");
			}

      ValidateFiscalFinancialReconciliation(job);
		}

		/// <summary>
		/// Validates a CTe entry job with the same base rules as CheckTorrelioEntryJob, including
		/// clearing an unknown integration, plus CTe formulary, Cold metadata, AD-e, e-mail, key
		/// and DF-e consultation rules, and the TORRELIO Space credentials at the end.
		/// </summary>
		public void CheckTorrelioEntryCTeJob(TorrelioEntryCTeJobVO job) {
			if (string.IsNullOrEmpty(job.jobName))
				throw new BusinessException("Nome do job deve estar preenchido");

			this.CheckJobName(job);

			if (!string.IsNullOrEmpty(job.FileIntegration)) {
				string DLLIntegrationFileName = new FileInfo(job.FileIntegration).Name.ToLower();
				Integration.IntegrationType integrationType = Integration.IntegrationType.All;
				if (DLLIntegrationFileName.Contains("defaultintegration") ||
						DLLIntegrationFileName.Contains("incepaintegration"))
					integrationType = Integration.IntegrationType.Default;
				else if (DLLIntegrationFileName.Contains("databaseintegration"))
					integrationType = Integration.IntegrationType.Database;

				if (integrationType != Integration.IntegrationType.All) {
					if (job.Integration != null) {
						if (integrationType != job.Integration.Type)
							throw new
								BusinessException("A DLL de integração e a integração selecionadas devem ser do mesmo tipo");
					}
					else {
						throw new BusinessException("A integração deve ser informada");
					}
				}
				else {
					job.Integration = null;
				}
			}

			if (string.IsNullOrEmpty(job.CertName))
				throw new BusinessException("O certificado deve estar preenchido");

			// In the central ambient FormularyType 1 needs the portrait formulary, 2 the landscape
			// one and 0 both; each needs a name and a non-zero id, and other type values need
			// neither. A CC-e formulary path is always required there.
			if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
				if (job.XMLConfig.FormularyType == 1) {
					if (string.IsNullOrEmpty(job.XMLConfig.FormularyCTeName) || job.XMLConfig.FormularyCTeID == 0)
						throw new BusinessException("O formulário retrato é de preenchimento obrigatório.");
				}
				else if (job.XMLConfig.FormularyType == 2) {
					if (string.IsNullOrEmpty(job.XMLConfig.FormularyCTeLandscapeName) || job.XMLConfig.FormularyCTeLandscapeID == 0)
						throw new BusinessException("O formulário paisagem é de preenchimento obrigatório.");
				}
				else if (job.XMLConfig.FormularyType == 0) {
					if (string.IsNullOrEmpty(job.XMLConfig.FormularyCTeName) || job.XMLConfig.FormularyCTeID == 0)
						throw new BusinessException("O formulário retrato é de preenchimento obrigatório.");

					if (string.IsNullOrEmpty(job.XMLConfig.FormularyCTeLandscapeName) || job.XMLConfig.FormularyCTeLandscapeID == 0)
						throw new BusinessException("O formulário paisagem é de preenchimento obrigatório.");
				}

				if (string.IsNullOrEmpty(job.XMLConfig.CCe))
					throw new BusinessException("O caminho do formulário de CC-e é de preenchimento obrigatório.");
			}

			// An ERP confirmation sent to Cold needs the ERP return directory, as for NFe entry
			// jobs.
			if (job.XMLConfig.SendConfirmationToColdByERP) {
				if (string.IsNullOrEmpty(job.XMLConfig.ConfirmationERPDirectory)) {
					throw new BusinessException("O caminho para o retorno do ERP deve ser informado");
				}
			}

			// Same input connection rules as the NFe entry check.
			if (job.InputConnection == null) {
				if (job.XMLConfig.EmailAccount == 0 && job.XMLConfig.SharedEmailAccountId == 0)
					throw new BusinessException("É obrigatório selecionar uma conexão de entrada para o TORRELIOEntryJob");
			}
			else {
				if (job.InputConnectionToERPFiles != null && !(job.InputConnection is DataBaseInputConnectionVO))
					if (((ConnectionVO)job.InputConnection).id == ((ConnectionVO)job.InputConnectionToERPFiles).id)
						throw new BusinessException("A conexão de entrada e a conexão de saída de eventos não podem ser iguais");
			}

			// When a CTe Cold connection is set, its metadata decides the rule: without
			// specialkind="cteentrada (case-insensitive) a CTe formulary with a positive id is
			// required; with it, a database input must use distinct JobKey and JobKeyEntry.
			if (job.XMLConfig.CTeColdConnectionID > 0) {
				// The connection comes from OutputConnectionManager.Instance by id and is cast to
				// ColdConnectionVO, so the id must refer to a Cold connection.
				ColdConnectionVO cteCold = (ColdConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(job.XMLConfig.CTeColdConnectionID);
				if (!cteCold.metadataFile.ToLower().Contains("specialkind=\"cteentrada")) {
					if (job.FormularyCTe == null || job.FormularyCTe.Id <= 0)
						throw new BusinessException("É obrigatório informar um Formulário CTe");
				}
				else if (job.JobKey == job.JobKeyEntry && job.InputConnection is DataBaseInputConnectionVO)
					throw new BusinessException("As chaves de job na aba conversão devem ser diferentes");
			}

			if (job.XMLConfig.UseADe) {
				if (string.IsNullOrEmpty(job.XMLConfig.ADeToken))
					throw new BusinessException("O Token de acesso do AD-e deve ser preenchido");
			}

			if (!string.IsNullOrEmpty(job.CertificatesAlertsEmails)) {
				bool error = false;
				string[] emails = job.CertificatesAlertsEmails.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

				foreach (string email in emails) {
					if (email.Trim() == string.Empty) {
						continue;
					}

					if (!uUtil.CheckEMail(email.Trim())) {
						error = true;
						break;
					}
				}

				if (error)
					throw new BusinessException("Há endereço(s) de e-mail inválido(s) no campo destinatários de alertas de certificados");
			}

			if (string.IsNullOrEmpty(job.JobKey)) {
				if (job.InputConnectionToERPFiles is DataBaseInputConnectionVO) {
					throw new BusinessException("A chave do job deve ser preenchida");
				}
			}

			// DF-e consultation needs the global CTe output connection when the DFe service is
			// used, a positive CTe DF-e connection id and at least one CNPJ.
			if (job.DFeConsultNotReceivedDocuments) {
				if (GeneralSettings.Instance.DFeConfig.UseDFeServiceToConsultDFe && GeneralSettings.Instance.DFeConfig.CTeOutputConnectionID <= 0)
					throw new BusinessException(
						"Conexão de saída para Jobs CT-e em \"Configurações\\DFe \" não configurado.");
				if (job.XMLConfig.CTeConnectionDFeID <= 0L)
					throw new BusinessException("É necessário adicionar uma Conexão de Saída para DF-e.");
				if (job.XMLConfig.CnpjList == null || job.XMLConfig.CnpjList.Count <= 0) {
					throw new BusinessException("É necessário adicionar pelo menos um CNPJ na aba de CNPJs.");
				}
				// The consultation web service URL is checked only when the CTeDfeConnection
				// object is loaded; a null object passes this line.
				if (job.CTeDfeConnection != null && string.IsNullOrWhiteSpace(job.CTeDfeConnection.cteDFeConsultation))
					throw new BusinessException("Conexão de saída não possui Webservice de consulta DF-e configurado.");
			}

			// Validating received documents depends on event processing being on.
			if (job.XMLConfig.ValidateReceivedDocuments && !job.ProcessEvents) {
				throw new BusinessException("Ao ativar a opção \"Validar situação dos documentos após o recebimento\" deve ser ativa a opção \"Processar Eventos\"");
			}

			// A database input needs a reception key that differs from JobKey.
			if (job.InputConnection is DataBaseInputConnectionVO) {
				if (string.IsNullOrEmpty(job.JobKeyEntry)) {
					throw new BusinessException("A chave do job de recepção deve ser preenchida");
				}

				if (job.JobKey == job.JobKeyEntry && job.InputConnection is DataBaseInputConnectionVO)
					throw new BusinessException("As chaves de job na aba conversão devem ser diferentes");
			}

      ValidateFiscalFinancialReconciliation(job);
		}

		/// <summary>
		/// Same structure as the CTe entry check with CTeOS formularies; it has no ERP
		/// confirmation, AD-e or e-mail rules and does not call
		/// ValidateFiscalFinancialReconciliation.
		/// </summary>
		public void CheckTorrelioEntryCTeOSJob(TorrelioEntryCTeOSJobVO job) {
			if (string.IsNullOrEmpty(job.jobName))
				throw new BusinessException("Nome do job deve estar preenchido");

			this.CheckJobName(job);

			if (!string.IsNullOrEmpty(job.FileIntegration)) {
				string DLLIntegrationFileName = new FileInfo(job.FileIntegration).Name.ToLower();
				Integration.IntegrationType integrationType = Integration.IntegrationType.All;
				if (DLLIntegrationFileName.Contains("defaultintegration") ||
						DLLIntegrationFileName.Contains("incepaintegration"))
					integrationType = Integration.IntegrationType.Default;
				else if (DLLIntegrationFileName.Contains("databaseintegration"))
					integrationType = Integration.IntegrationType.Database;

				if (integrationType != Integration.IntegrationType.All) {
					if (job.Integration != null) {
						if (integrationType != job.Integration.Type)
							throw new
								BusinessException("A DLL de integração e a integração selecionadas devem ser do mesmo tipo");
					}
					else {
						throw new BusinessException("A integração deve ser informada");
					}
				}
				else {
					job.Integration = null;
				}
			}

			if (string.IsNullOrEmpty(job.CertName))
				throw new BusinessException("O certificado deve estar preenchido");

			// Central-ambient portrait and landscape rules match the CTe entry check, using the
			// CTeOS fields.
			if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
				if (job.XMLConfig.FormularyType == 1) {
					if (string.IsNullOrEmpty(job.XMLConfig.FormularyCTeOSName) || job.XMLConfig.FormularyCTeOSID == 0)
						throw new BusinessException("O formulário retrato é de preenchimento obrigatório.");
				}
				else if (job.XMLConfig.FormularyType == 2) {
					if (string.IsNullOrEmpty(job.XMLConfig.FormularyCTeOSLandscapeName) || job.XMLConfig.FormularyCTeOSLandscapeID == 0)
						throw new BusinessException("O formulário paisagem é de preenchimento obrigatório.");
				}
				else if (job.XMLConfig.FormularyType == 0) {
					if (string.IsNullOrEmpty(job.XMLConfig.FormularyCTeOSName) || job.XMLConfig.FormularyCTeOSID == 0)
						throw new BusinessException("O formulário retrato é de preenchimento obrigatório.");

					if (string.IsNullOrEmpty(job.XMLConfig.FormularyCTeOSLandscapeName) || job.XMLConfig.FormularyCTeOSLandscapeID == 0)
						throw new BusinessException("O formulário paisagem é de preenchimento obrigatório.");
				}

				if (string.IsNullOrEmpty(job.XMLConfig.CCe))
					throw new BusinessException("O caminho do formulário de CC-e é de preenchimento obrigatório.");
			}

			if (job.InputConnection == null) {
				if (job.XMLConfig.EmailAccount == 0 && job.XMLConfig.SharedEmailAccountId == 0)
					throw new BusinessException("É obrigatório selecionar uma conexão de entrada para o TORRELIOEntryJob");
			}
			else {
				if (job.InputConnectionToERPFiles != null && !(job.InputConnection is DataBaseInputConnectionVO))
					if (((ConnectionVO)job.InputConnection).id == ((ConnectionVO)job.InputConnectionToERPFiles).id)
						throw new BusinessException("A conexão de entrada e a conexão de saída de eventos não podem ser iguais");
			}

			// In the central ambient a CTeOS formulary is always required; elsewhere it is
			// required only with Forms and Cold outputs, a CTe Cold connection whose metadata
			// lacks specialkind="cteentrada, and UseFormularyCTe set.
			if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
				if (job.FormularyCTeOS == null || job.FormularyCTeOS.Id <= 0)
					throw new BusinessException(
						"É obrigatório selecionar um formulário CTeOS para Armazenamento de FDF");
			}
			else if (job.haveOutputConnectionFormsAndCold) {
				if (job.XMLConfig.CTeColdConnectionID > 0) {
					ColdConnectionVO cteCold = (ColdConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(job.XMLConfig.CTeColdConnectionID);
					if (!cteCold.metadataFile.ToLower().Contains("specialkind=\"cteentrada")) {
						if ((job.FormularyCTeOS == null || job.FormularyCTeOS.Id <= 0) && job.XMLConfig.UseFormularyCTe)
							throw new
								BusinessException("É obrigatório adicionar um formulário CTe a uma conexão de saída para o TORRELIOEntryJob");
					}
				}
			}

			// Same DF-e consultation rules as the CTe entry check.
			if (job.DFeConsultNotReceivedDocuments) {
				if (GeneralSettings.Instance.DFeConfig.UseDFeServiceToConsultDFe && GeneralSettings.Instance.DFeConfig.CTeOutputConnectionID <= 0)
					throw new BusinessException(
						"Conexão de saída para Jobs CT-e em \"Configurações\\DFe \" não configurado.");
				if (job.XMLConfig.CTeConnectionDFeID <= 0L)
					throw new BusinessException("É necessário adicionar uma Conexão de Saída para DF-e.");
				if (job.XMLConfig.CnpjList == null || job.XMLConfig.CnpjList.Count <= 0) {
					throw new BusinessException("É necessário adicionar pelo menos um CNPJ na aba de CNPJs.");
				}
				if (job.CTeDfeConnection != null && string.IsNullOrWhiteSpace(job.CTeDfeConnection.cteDFeConsultation))
					throw new BusinessException("Conexão de saída não possui Webservice de consulta DF-e configurado.");
			}

			if (string.IsNullOrEmpty(job.JobKey)) {
				if (job.InputConnectionToERPFiles is DataBaseInputConnectionVO) {
					throw new BusinessException("A chave do job deve ser preenchida");
				}
			}

			if (job.XMLConfig.ValidateReceivedDocuments && !job.ProcessEvents) {
				throw new BusinessException("Ao ativar a opção \"Validar situação dos documentos após o recebimento\" deve ser ativa a opção \"Processar Eventos\"");
			}

			if (job.InputConnection is DataBaseInputConnectionVO) {
				if (string.IsNullOrEmpty(job.JobKeyEntry)) {
					throw new BusinessException("A chave do job de recepção deve ser preenchida");
				}

				if (job.JobKey == job.JobKeyEntry && job.InputConnection is DataBaseInputConnectionVO)
					throw new BusinessException("As chaves de job na aba conversão devem ser diferentes");
			}
		}

		/// <summary>
		/// Validates an MDFe entry job. The input connection is required only in the central
		/// ambient, so elsewhere a null input connection passes; an unknown integration DLL clears
		/// job.Integration as in the other entry checks.
		/// </summary>
		public void CheckTorrelioEntryMDFeJob(TorrelioEntryMDFeJobVO job) {
			if (string.IsNullOrEmpty(job.jobName))
				throw new BusinessException("Nome do job deve estar preenchido");

			this.CheckJobName(job);

			if (!string.IsNullOrEmpty(job.FileIntegration)) {
				string DLLIntegrationFileName = new FileInfo(job.FileIntegration).Name.ToLower();
				Integration.IntegrationType integrationType = Integration.IntegrationType.All;
				if (DLLIntegrationFileName.Contains("defaultintegration") ||
						DLLIntegrationFileName.Contains("incepaintegration"))
					integrationType = Integration.IntegrationType.Default;
				else if (DLLIntegrationFileName.Contains("databaseintegration"))
					integrationType = Integration.IntegrationType.Database;

				if (integrationType != Integration.IntegrationType.All) {
					if (job.Integration != null) {
						if (integrationType != job.Integration.Type)
							throw new
								BusinessException("A DLL de integração e a integração selecionadas devem ser do mesmo tipo");
					}
					else {
						throw new BusinessException("A integração deve ser informada");
					}
				}
				else {
					job.Integration = null;
				}
			}

			// In the central ambient the input connection is required before its id is compared
			// below.
			if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
				if (job.InputConnection == null) {
					throw new BusinessException("É obrigatório selecionar uma conexão de entrada para o TORRELIOEntryJob");
				}
				// Here the input and ERP files connections are compared by id even for database
				// inputs.
				if (job.InputConnectionToERPFiles != null)
					if (((ConnectionVO)job.InputConnection).id == ((ConnectionVO)job.InputConnectionToERPFiles).id)
						throw new BusinessException("A conexão de entrada e a conexão de saída de eventos não podem ser iguais");
			}

			// A database connection for ERP files requires a JobKey.
			if (string.IsNullOrEmpty(job.JobKey)) {
				if (job.InputConnectionToERPFiles is DataBaseInputConnectionVO) {
					throw new BusinessException("A chave do job deve ser preenchida");
				}
			}

			if (string.IsNullOrEmpty(job.CertName))
				throw new BusinessException("O certificado deve estar preenchido");

			// The central ambient needs portrait and landscape MDFe formularies with positive ids;
			// elsewhere the portrait one is needed only when an MDFe Cold connection is set.
			if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) {
				if (job.FormularyMDFe == null || job.FormularyMDFe.Id <= 0 ||
						job.LandscapeFormularyMDFe == null || job.LandscapeFormularyMDFe.Id <= 0)
					throw new BusinessException("É necessário informar um formulário MDF-e");
			}
			else {
				if (job.XMLConfig.MDFeColdConnectionID > 0) {
					if (job.FormularyMDFe == null || job.FormularyMDFe.Id <= 0)
						throw new BusinessException("É necessário informar um formulário MDF-e.");
				}
			}

			// A Cold connection is accepted only if its metadata contains specialkind="mdfe,
			// compared in lower case. With no Cold connection the null-conditional yields null,
			// which is not equal to -1, so the check passes.
			if (job.ColdConnection?.metadataFile.ToLower().IndexOf("specialkind=\"mdfe") == -1)
				throw new BusinessException("Só é permitido informar uma saída Cold com metadado MDF-e");

			// DF-e consultation rules mirror the CTe ones but read the flag from XMLConfig and use
			// the MDFe connection ids and consultation URL.
			if (job.XMLConfig.DFeConsultNotReceivedDocuments) {
				if (GeneralSettings.Instance.DFeConfig.UseDFeServiceToConsultDFe && GeneralSettings.Instance.DFeConfig.MDFeOutputConnectionID <= 0)
					throw new BusinessException(
						"Conexão de saída para Jobs MDF-e em \"Configurações\\DFe \" não configurado.");
				if (job.XMLConfig.MDFeConnectionDFeID <= 0L)
					throw new BusinessException("É necessário adicionar uma Conexão de Saída para DF-e.");
				if (job.XMLConfig.CnpjList == null || job.XMLConfig.CnpjList.Count <= 0) {
					throw new BusinessException("É necessário adicionar pelo menos um CNPJ na aba de CNPJs.");
				}
				if (job.MDFeDfeConnection != null && string.IsNullOrWhiteSpace(job.MDFeDfeConnection.MdfeConsultDFe))
					throw new BusinessException("Conexão de saída não possui Webservice de consulta DF-e configurado.");
			}
		}

		/// <summary>
		/// Looks up several entry jobs in one DAO call by an array of ids.
		/// </summary>
		public List<TorrelioEntryJobVO> FindTorrelioEntryJobWithEntryXML(long[] ids) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);

				return dao.FindTorrelioEntryJobWithEntryXML(ids);
			}
		}

		public List<TorrelioEntryJobVO> FindTorrelioEntryJobEmailControl(long[] ids) {
			var provider = DatabaseContext.Instance.Provider;
			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);

				return dao.FindTorrelioEntryJobEmailControl(ids);
			}
		}

		/// <summary>
		///		Find a job associate with a specific CTeFormulary.
		/// </summary>
		/// <param name="formularyCteId">CTe formulary critieria to be used to seek the job</param>
		/// <returns>TorrelioJob fundend or NULL</returns>
		public List<TorrelioJobVO> FindTorrelioJobByCTeFormularyId(long formularyCteId) {
			// Returns a list, so several jobs can share one CTe formulary.
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);

				return dao.FindTorrelioJobByCteFormularyId(formularyCteId);
			}
		}

		/// <summary>
		///		Find a job associate with a specific MDFeFormulary.
		/// </summary>
		/// <param name="formularyCteId">MDFe formulary critieria to be used to seek the job</param>
		/// <returns>TorrelioJob fundend or NULL</returns>
		public List<TorrelioJobVO> FindTorrelioJobByMdfeFormularyId(long formularyCteId) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);

				return dao.FindTorrelioJobByMdfeFormularyId(formularyCteId);
			}
		}

		public List<XMLEntryConfigVO> FindTorrelioEntryXmlConfigNFeByJobId(List<long> listIds) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindTorrelioEntryXmlConfigNFeByJobId(listIds);
			}
		}

		public List<XMLEntryConfigVO> FindTorrelioEntryXmlConfigCTeByJobId(List<long> listIds) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindTorrelioEntryXmlConfigCTeByJobId(listIds);
			}
		}

		/// <summary>
		///		Verify if some Job has SVC connection set.
		/// </summary>
		/// <returns>true or false</returns>
		public bool HasSVCConnectionSetOnJobNFe() {
			// DAO pass-through; the NFe and CTe variants below run separate queries.
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.HasSVCConnectionSetOnJobNFe();
			}
		}

		/// <summary>
		///		Verify if some Job has SVC connection set.
		/// </summary>
		/// <returns>true or false</returns>
		public bool HasSVCConnectionSetOnJobCTe() {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.HasSVCConnectionSetOnJobCTe();
			}
		}

		/// <summary>
		/// This update, like the block print setters below, calls the DAO without calling
		/// OpenConnection or starting a transaction here.
		/// </summary>
		public void UpdateOutputConnection(int jobId, int linkComponentId) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				dao.UpdateOutputConnection(jobId, linkComponentId);
			}
		}

		#region Métodos da Impressão em Bloco

		/// <summary>
		/// Block print listings and setters below are DAO pass-throughs with one connection each.
		/// </summary>
		public List<BlockPrintJobVO> FindAllNFeBlockPrintJobs() {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllNFeBlockPrintJobs();
			}
		}

		public List<BlockPrintJobVO> FindAllBlockPrintJobs() {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.FindAllBlockPrintJobs();
			}
		}

		/// <summary>
		/// Saves the block print settings of one job through the DAO.
		/// </summary>
		public void UpdateBlockPrintJob(BlockPrintJobVO job) {
			var provider = DatabaseContext.Instance.Provider;
			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				dao.UpdateBlockPrintJob(job);
			}
		}

		/// <summary>
		/// Applies the same active flag to every job id in the list in one DAO call.
		/// </summary>
		public void SetActivePrintBlock(List<int> jobIdList, bool active) {
			var provider = DatabaseContext.Instance.Provider;
			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				dao.SetActivePrintBlock(jobIdList, active);
			}
		}

		public void SetPrintStatus(List<int> jobIdList, bool active) {
			var provider = DatabaseContext.Instance.Provider;
			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				dao.SetPrintStatus(jobIdList, active);
			}
		}

		public void UpdateBlockPrintJobAlertStatus(int id, BlockPrintAlertStatusEnum printBlockAlertSent) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				dao.UpdateBlockPrintJobAlertStatus(id, printBlockAlertSent);
			}
		}

		#endregion

		/// <summary>
		/// Used by CheckJobName; the job id goes to the DAO together with the name.
		/// </summary>
		public bool ExistJobByName(long jobId, string jobName) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);

				return dao.ExistJobByName(jobId, jobName);
			}
		}

		/// <summary>
		/// DAO lookup by job key alone, with no job id passed.
		/// </summary>
		public bool ExistJobByKey(string jobKey) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);

				return dao.ExistJobByKey(jobKey);
			}
		}

		public bool ExistJobByEventKey(string eventJobKey) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);

				return dao.ExistJobByEventKey(eventJobKey);
			}
		}

		/// <summary>
		/// A path counts as used when it is some job's input file path or, failing that, an event
		/// input file path; the second query runs only when the first finds nothing.
		/// </summary>
		public bool ExistJobByInputFilePath(string inputFilePath) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				if (dao.ExistJobByInputFilePath(inputFilePath))
					return true;
				else
					return dao.ExistJobByEventInputFilePath(inputFilePath);
			}
		}

		public bool ExistJobByEntryEmail(string email) {
			var provider = DatabaseContext.Instance.Provider;

			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);

				return dao.ExistJobByEntryEmail(email);
			}
		}

		public void UpdateJobCertificateId(string oldCertId, string newCertId) {
			var provider = DatabaseContext.Instance.Provider;
			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				dao.UpdateJobCertificateId(oldCertId, newCertId);
			}
		}

		/// <summary>
		/// The lookup combines the CNPJ and the certificate name.
		/// </summary>
		public List<long> GetJobIdsByCertIdentifier(string cnpj, string certName) {
			var provider = DatabaseContext.Instance.Provider;
			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.GetJobIdsByCertIdentifier(cnpj, certName);
			}
		}

		public List<long> GetDFeConfingIdsByCertIdentifier(string cnpj, string certName) {
			var provider = DatabaseContext.Instance.Provider;
			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.GetDFeConfingIdsByCertIdentifier(cnpj, certName);
			}
		}

		/// <summary>
		/// DAO pass-through returning the ids of inactive jobs.
		/// </summary>
		public List<long> GetAllInativeJobs() {
			var provider = DatabaseContext.Instance.Provider;
			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.GetAllInativeJobs();
			}
		}


		/// <summary>
		/// Returns the port stored for the job's event instance, as read by the DAO.
		/// </summary>
		public int GetJobEventInstancePort(long jobId) {
			var provider = DatabaseContext.Instance.Provider;
			using (var conn = provider.CreateConnection()) {
				var dao = (IJobDAO)provider.GetDAO(DAOConst.JobDAO, conn);
				return dao.GetJobEventInstancePort(jobId);
			}
		}

    /// <summary>
    /// Picks the TORRELIO Space flags and PowerBI settings by runtime type: NFe and entry NFe jobs
    /// read data analysis and financial reconciliation, CTe and entry CTe jobs read data analysis
    /// only, and any other kind leaves both flags false. When either flag is on, the credentials
    /// must be present. Example: a CTe job with data analysis on and an empty ClientId throws; an
    /// MDFe job never does.
    /// </summary>
    private void ValidateFiscalFinancialReconciliation(TorrelioJobVO job) {
      bool TORRELIOSpaceDataAnalysis = false;
      bool TORRELIOSpaceFinancialReconciliation = false;
      PowerBIConfig PowerBIConfig = new PowerBIConfig();

      // Cases are tested top to bottom, so the first matching type decides.
      switch (job) {
        case TorrelioNfeJobVO nfeJobVO:
          TORRELIOSpaceDataAnalysis = nfeJobVO.TORRELIOSpaceDataAnalysis;
          TORRELIOSpaceFinancialReconciliation = nfeJobVO.TORRELIOSpaceFinancialReconciliation;
          // A null PowerBIConfig is replaced by a fresh one so the credential checks read its
          // properties instead of dereferencing null.
          PowerBIConfig = nfeJobVO.PowerBIConfig ?? new PowerBIConfig();
          break;
        case TorrelioEntryNFeJobVO entryNfeJobVO:
          TORRELIOSpaceDataAnalysis = entryNfeJobVO.XMLConfig.TORRELIOSpaceDataAnalysis;
          TORRELIOSpaceFinancialReconciliation = entryNfeJobVO.XMLConfig.TORRELIOSpaceFinancialReconciliation;
          PowerBIConfig = entryNfeJobVO.PowerBIConfig ?? new PowerBIConfig();
          break;
        case TorrelioCteJobVO cteJobVO:
          TORRELIOSpaceDataAnalysis = cteJobVO.TORRELIOSpaceDataAnalysis;
          PowerBIConfig = cteJobVO.PowerBIConfig ?? new PowerBIConfig();
          break;
        case TorrelioEntryCTeJobVO entryCteJobVO:
          TORRELIOSpaceDataAnalysis = entryCteJobVO.XMLConfig.TORRELIOSpaceDataAnalysis;
          PowerBIConfig = entryCteJobVO.PowerBIConfig ?? new PowerBIConfig();
          break;
      }

      // Example: an NFe job with data analysis off and financial reconciliation on still validates
      // the credentials.
      bool fiscalFinancialReconciliationActive = TORRELIOSpaceDataAnalysis || TORRELIOSpaceFinancialReconciliation;

      if (fiscalFinancialReconciliationActive) ValidateTorrelioSpaceAuthentication(PowerBIConfig);
    }

    /// <summary>
    /// Executa a validação de envio das configurações TORRELIO Space
    /// </summary>
    /// <param name="config">Configuração de autenticação a ser validada</param>
    /// <exception cref="BusinessException">Retorna como expessão as possíveis inconsistências na validação das configurações</exception>
    private void ValidateTorrelioSpaceAuthentication(PowerBIConfig config) {

      // Only presence is checked: ClientId and ClientSecret must be non-empty, and their contents
      // are not validated here.
      if (string.IsNullOrEmpty(config.ClientId))
        throw new BusinessException("TORRELIO Space - O ClientID deve ser informado");

      if (string.IsNullOrEmpty(config.ClientSecret))
        throw new BusinessException("TORRELIO Space - O ClientSecret deve ser informado");
    }
	}
}
