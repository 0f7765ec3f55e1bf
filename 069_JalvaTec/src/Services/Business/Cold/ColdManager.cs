/*
 * Loads document files from a work folder into database tables through a cold service, using three
 * background threads. Start waits until no other process with the same service name is running,
 * then StartProcess waits for the database, loads settings, and calls PrepareExecution, which
 * reads the registry and instance configuration and re-queues any ColdProcess_ folders left from
 * an earlier run. The organizer thread moves root Document_*.txt files into per-batch insert and
 * update subfolders and puts those folders on two static queues. The insert and update threads
 * dequeue folders, and ProcessDocuments groups each folder's files by connection code and
 * file-name suffix. ProcessDictionary then runs one handler per kind; each handler splits files on
 * [@begindata@], commits in blocks, and deletes, moves to unprocessed, or leaves pending each
 * file. The shared pending dictionary is guarded by _pendingLock, and Stop only clears the flag
 * that all three loops test.
 */
#region usings
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Util.Log;
using JalvaTec.Util.Manager;
using Oblato.Parser;
using log4net;
using Microsoft.Win32;
using System.IO;
using System;
using System.Configuration;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Linq;
using System.Text;
using System.Threading;
using JalvaTec.eForms.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System.Xml;
using System.Xml.Linq;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using System.Linq.Expressions;
#endregion

namespace JalvaTec.Services.Business.Cold
{
	/// <summary>
	/// Holds per-run settings in instance fields, while the folder queues and the pending
	/// dictionary are static. The static members are therefore shared by every thread and by every
	/// ColdManager instance in the process.
	/// </summary>
	public class ColdManager
	{
		#region Constants
		/// <summary>
		/// Filled by MoveToUnprocessedFile with the base path, a four-digit year and a two-digit
		/// month and day, which gives a folder named unprocessed\yyyy-MM-dd under the work path.
		/// </summary>
		private static readonly string ColdUnprocessedDirectory = "{0}unprocessed\\{1}-{2}-{3}\\";
		private static readonly string ColdFormatInvalid = "Documento para o Cold inválido. Nome: {0}. Foi movido para a pasta de documentos não processados";
		/// <summary>
		/// Subkey under LocalMachine. PrepareExecution passes it through
		/// DomainManager.AddDomainToDirectoryRegistry before opening it, so the key actually read
		/// depends on the domain.
		/// </summary>
		public static readonly string ColdFileDirectoryRegistry = @"Software\JalvaTec\eForms\Cold";
		/// <summary>
		/// Registry value name that holds the root work folder. SetFilePath may later replace that
		/// folder with the instance's WorkPath.
		/// </summary>
		public static readonly string ColdFileDirectoryPath = "FileSaveDirectory";
		/// <summary>
		/// Registry value name that supplies the commit block size. It is used only when neither
		/// the instance configuration nor the CommitBlock app setting provides one.
		/// </summary>
		public static readonly string ColdCommitBlock = "CommitBlock";
		public static readonly string ColdFileFormat = "{0}Document_{1}_{2}_{3}_{4}.tmp";
		/// <summary>
		/// Assigned to ErrorCode when PrepareExecution cannot find the registry key or the folder
		/// value in it.
		/// </summary>
		public static readonly int Error = 100;
		/// <summary>
		/// Placeholders are the folder, the name without extension, a counter in parentheses, and
		/// the extension. For example, if a.txt already exists in the target folder, the file
		/// becomes a(0).txt, and if that also exists it becomes a(1).txt.
		/// </summary>
		public static readonly string ColdUnprocessFileFormat = "{0}{1}({2}){3}";
		/// <summary>
		/// Only files matching this pattern are organized, processed, counted as pending, or used
		/// to decide whether a batch folder must be re-queued.
		/// </summary>
		public static readonly string ColdFileSearchFormat = "Document_*.txt";
		/// <summary>
		/// The organizer matches this against the original file name, case-sensitively, so that
		/// names containing _aut., _frm. or _inu. go to the insert subfolder. Every other file goes
		/// to the update subfolder.
		/// </summary>
		public static readonly string InsertPattern = @"(_aut\.)|(_frm\.)|(_inu\.)";
		/// <summary>
		/// Each input file is a sequence of sections joined by this marker. Each handler reads its
		/// sections by fixed position after splitting on it.
		/// </summary>
		public static readonly string BeginDataConst = "[@begindata@]";
		/// <summary>
		/// Space reserved for a file name in the path-length checks, which reject a move when
		/// directory length + 108 + 10 exceeds 255. For example, a 140-character directory gives
		/// 258, so the file is not moved.
		/// </summary>
		public static readonly int FileNameSize = 108;
		/// <summary>
		/// String.Split needs the string separator wrapped in an array.
		/// </summary>
		private static readonly string[] SplitFile = new string[] { ColdManager.BeginDataConst };
		/// <summary>
		/// Used as the registry default when the CommitBlock value is absent.
		/// </summary>
		private static readonly int DefaultCommitBlock = 100;
		#endregion

		/// <summary>
		/// Hold directory paths as objects, so consumers call ToString after Dequeue.
		/// Queue.Synchronized makes each single Enqueue or Dequeue call atomic, but a Count check
		/// followed by a Dequeue is two separate calls.
		/// </summary>
		public static Queue directoriesToProcessInsert = Queue.Synchronized(new Queue());
		public static Queue directoriesToProcessUpdate = Queue.Synchronized(new Queue());
		/// <summary>
		/// Keyed by Path.Combine(directory, file). Because file names come from Directory.GetFiles,
		/// they are already full paths whenever the directory is absolute, and Path.Combine then
		/// returns the file path unchanged. Every read and write in this class, including passing
		/// the dictionary to service calls, happens under _pendingLock.
		/// </summary>
		public static Dictionary<string, UpdatePending> updateProcessPending = new Dictionary<string, UpdatePending>();
		/// <summary>
		/// Serializes access to updateProcessPending between the insert thread, the update thread
		/// and the service calls that receive the dictionary.
		/// </summary>
		private static readonly object _pendingLock = new object();

		private Thread _insertThread;
		private Thread _updateThread;
		private Thread _organizerThread;

		private ILog _log;
		private IOutputConnectionService _outputService;
		private ColdInstanceVO _coldInstance;
		/// <summary>
		/// Set when the clock reaches TimeStart in AllowStartProcess, and cleared when the
		/// execution window ends. Both the insert and update threads read and write it.
		/// </summary>
		private bool _dailyExecutionStarted;

		/// <summary>
		/// Volatile so that Stop, called from another thread, is seen by the three worker loops on
		/// their next check.
		/// </summary>
		private volatile bool _executing = true;
		/// <summary>
		/// Starts at construction time, so the organizer's first time-based flush comes
		/// _timeCommitBlock seconds after the object was created.
		/// </summary>
		private DateTime _lastExecution = DateTime.Now;
		/// <summary>
		/// Measured in seconds. PrepareExecution overrides it only when the instance configuration
		/// has TimeCommitBlock.
		/// </summary>
		private int _timeCommitBlock = 120;  // 2 minutos
		/// <summary>
		/// Target number of files per ColdProcess folder in OrganizeDocuments.
		/// </summary>
		private int _dirSize = 1000;

		private string _filePath = string.Empty;
		/// <summary>
		/// -1 means no numeric id was found in the executable name. In that case SetFilePath looks
		/// the instance up by service name and stores its Id here.
		/// </summary>
		private long _instanceId = -1;
		/// <summary>
		/// Doubles as the organizer's file-count trigger and as the batch size for every database
		/// commit. A value of 0 or less never equals a list count after an Add, so each handler
		/// then commits only once, at its end.
		/// </summary>
		private int _commitBlock = 0;

		/// <summary>
		/// Stays 0 unless PrepareExecution fails on the registry key or folder value, in which case
		/// it becomes Error (100). Other failures in PrepareExecution leave it unchanged.
		/// </summary>
		public int ErrorCode
		{
			get;
			private set;
		}

		public ColdManager()
		{
			this.ErrorCode = 0;
		}

		/// <summary>
		/// Returns once the worker start-up thread has been launched. All blocking waits for
		/// duplicate processes happen here, before that thread starts.
		/// </summary>
		public void Start()
		{
			// Provider registration and the log service selection must happen before any factory
			// or logger is used by StartProcess.
			RegisterProviders.RegisterAllProviders();
			JalvaTec.Util.Log.LogFactory.CurrentService = JalvaTec.Util.Log.CurrentService.ColdService;
			// Verifica se o serviço existe mais de uma vez e aguarda o encerramento do mesmo
			string serviceProcessName;
			// Verifica se é uma instância pelo nome do executável
			try
			{
				// Scans the executables next to this assembly. The first one whose name starts
				// with the domain-qualified base name decides the instance id, and the loop stops
				// there even if that name carries no number. Any exception is swallowed and leaves
				// _instanceId at -1.
				System.Reflection.Assembly assemblyInfo = System.Reflection.Assembly.GetExecutingAssembly();
				string directory = Path.GetDirectoryName(assemblyInfo.Location);
				string[] files = Directory.GetFiles(directory, "*.exe");
				foreach (var file in files)
				{
					string fileInfo = Path.GetFileName(file);
					string baseProcessName = DomainManager.AddDomainToServiceProcessName("JalvaTec.eForms.ColdService.");
					uUtil.WriteWarningOnEventViewer(baseProcessName);
					uUtil.WriteWarningOnEventViewer(fileInfo);
					// Se for, deve extrair o Id da instância
					if (fileInfo.StartsWith(baseProcessName))
					{
						// Expressão que obtém o id da instância
						if (Regex.IsMatch(fileInfo, "\\.[0-9]+.exe"))
							_instanceId = Int64.Parse(Regex.Matches(fileInfo, "\\.[0-9]+.exe")[0].Value.OnlyNumerics());

						break;
					}

				}
			}
			catch
			{

			}

			// Monta o nome do executável/processo
			serviceProcessName = DomainManager.AddDomainToServiceProcessName("JalvaTec.eForms.ColdService");
			// Se o Id não for -1 é porque é uma instância, adiciona o Id ao nome do processo/executável
			if (this._instanceId > -1)
				serviceProcessName += "." + this._instanceId.ToString();

			// Aguarda encerrar todos os processos com o nome do executável
			while (System.Diagnostics.Process.GetProcessesByName(serviceProcessName).Length > 1)
			{
				// GetProcessesByName includes the current process, so a count above 1 means
				// another copy with the same name is still alive. The check is repeated every two
				// seconds until that copy exits.
				Thread.Sleep(2 * 1000);
			}

			// StartProcess runs on its own thread because it loops until the database answers, and
			// Start must not block on that.
			Thread startProcessThread = new Thread(new ThreadStart(this.StartProcess));
			startProcessThread.Start();
		}

		/// <summary>
		/// Busca na base de dados o caminho da pasta de trabalho com os arquivos de input do cold
		/// </summary>
		private void SetFilePath()
		{
			// Resolves the cold instance record. With no id from the executable name it searches
			// by the domain-qualified service name and adopts the found Id; otherwise it searches
			// by control id. Lookup exceptions are logged and rethrown to PrepareExecution and
			// StartProcess.
			IColdInstanceService coldInstanceService = null;
			_log.Debug($"Obtendo Serviço do Cold Instance");
			try
			{
				coldInstanceService = (IColdInstanceService)ServiceFactory.Instance.Factory.GetService(ServiceConst.ColdInstance);
			}
			catch (Exception ServiceEX)
			{
				_log.DebugFormat("Erro ao obter o Serviço do Cold Instance: Mensagem: {0}", ServiceEX.Message);
			}
			// A null service is only logged here. The lookup that follows then fails inside its
			// try block, and that exception is rethrown.
			if (coldInstanceService == null)
			{
				_log.Debug("Erro: coldInstanceService esta nulo");
			}
			_log.Debug($"Buscando instância do Cold Instance");
			if (this._instanceId == -1)
			{
				try
				{
					_coldInstance = coldInstanceService.FindColdInstanceByServiceName(JalvaTec.Util.Manager.DomainManager.AddDomainToServiceName("JalvaTeceFormsColdProcessorService"));
					this._instanceId = _coldInstance.Id;
				}
				catch(Exception e)
				{
					_log.ErrorFormat("Erro ao buscar a instância do Cold Processor pelo nome do serviço - Erro: " + e.Message);
					throw e;
				}
			}
			else
			{
				try {
					this._coldInstance = coldInstanceService.FindColdInstanceByControlId(this._instanceId);
				}
				catch(Exception e){
					_log.ErrorFormat("Erro ao buscar a instância Cold Processor pelo ID do controle - Erro: " + e.Message);
					throw e;
				}
			}
			// When an instance is found, its WorkPath replaces the registry folder that
			// PrepareExecution had just read; otherwise the registry folder stays in use.
			if (this._coldInstance != null)
				this._filePath = this._coldInstance.WorkPath;
		}

		public void StartProcess()
		{
			// The logger is created here and not in Start, so every method that logs runs only
			// after this point.
			_log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
			// Reads the product version from the domain's virtual path Connector key, for the log
			// line only.
			RegistryKey eformsVersion = Registry.LocalMachine.OpenSubKey(JalvaTec.Util.Manager.DomainManager.Instance().VirtualPath + @"\Connector", false); ;
			string version = eformsVersion.GetValue("Version").ToString();

			this._log.Debug("Versão da Solução e-Forms: " + version);

			this._log.Debug("Verificando disponibilidade do banco de dados...");
			// Retries every ten seconds until a connection opens, so nothing below runs while the
			// database is unreachable.
			bool whileIndisponivel = true;
			while (whileIndisponivel)
			{
				try
				{
					this._log.Debug("Tentando conexão com o banco de dados...");
					IDbConnection connection = DatabaseContext.Instance.Provider.CreateConnection(null);
					DatabaseContext.Instance.Provider.OpenConnection(connection);
					this._log.Debug("Banco de dados disponível");
					whileIndisponivel = false;
				}
				catch (Exception ex)
				{
					this._log.ErrorFormat("Banco de dados indisponível - Erro: " + ex.Message);
					Thread.Sleep(10 * 1000);			
				}
			}

			// Must load before the threads start, because AllowStartProcess, ExecutionTimeFinished
			// and the idle logs read ColdConfig on every iteration.
			GeneralSettings.Instance.Load();

			// Used by ProcessDictionary to find each connection's table and metadata.
			_outputService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);

			// When PrepareExecution returns false, no worker thread exists and files accumulate in
			// the work folder until the service is restarted.
			if (this.PrepareExecution())
			{
				_log.DebugFormat("### Cold Processor iniciando threads. WorkPath={0}, CommitBlock={1}, TimeCommitBlock={2}, AlwaysExecute={3}",
					_filePath, _commitBlock, _timeCommitBlock,
					GeneralSettings.Instance.ColdConfig.AlwaysExecute);

				_insertThread = new Thread(this.ExecuteProcessorInsert);
				// Background threads do not keep the process alive. Stop only lowers the flag and
				// does not wait for them.
				_insertThread.IsBackground = true;
				_insertThread.Name = "TI";
				_insertThread.Start();

				_updateThread = new Thread(this.ExecuteProcessorUpdate);
				_updateThread.IsBackground = true;
				// The update thread runs at the lowest priority, so the insert and organizer
				// threads get the CPU first.
				_updateThread.Priority = ThreadPriority.Lowest;
				_updateThread.Name = "TU";
				_updateThread.Start();

				_organizerThread = new Thread(this.ExecuteOrganizer);
				_organizerThread.IsBackground = true;
				_organizerThread.Name = "TOD";
				_organizerThread.Start();

				_log.Debug("### Threads TI/TU/TOD iniciadas.");
			}
			else
			{
				_log.Error("### PrepareExecution retornou false. Threads TI/TU/TOD NÃO foram iniciadas — inserts não ocorrerão até correção/reinício.");
			}
		}

		/// <summary>
		/// Order matters here. The registry folder is read first, SetFilePath may then replace it,
		/// the block sizes come next, and only after that is the final folder checked and scanned
		/// for leftover batches. Convert.ToInt32 on a non-numeric setting throws out of this
		/// method, which is outside the try block.
		/// </summary>
		private bool PrepareExecution()
		{
			// Busca na registradora a chave para acesso aos dados do Cold
			RegistryKey coldRegistryKey = Registry.LocalMachine.OpenSubKey(DomainManager.AddDomainToDirectoryRegistry(ColdFileDirectoryRegistry));

			// Se a chave não existir, cancela a execução
			if (coldRegistryKey == null)
			{
				string registry = Registry.LocalMachine.ToString() + @"\" + ColdFileDirectoryRegistry;
				this._log.ErrorFormat(@"Não foi possível encontrar a chave de acesso aos documento do cold. Deve ser criada em: {0}", registry);
				this.ErrorCode = Error;
				return false;
			}

			// Busca na chave o caminho para a pasta com os arquivos a serem inseridos
			this._filePath = coldRegistryKey.GetValue(ColdFileDirectoryPath, string.Empty).ToString();
			
			// Guarantees a trailing separator so that later concatenations such as the unprocessed
			// folder format produce a path below the work folder.
			if (!this._filePath.EndsWith("\\"))
				this._filePath += "\\";

			// Se a chave não existir, cancela a execução
			if (string.IsNullOrEmpty(this._filePath))
			{
				this._log.ErrorFormat(@"Não foi possível encontrar a chave de acesso aos documento do cold.");
				this.ErrorCode = Error;
				return false;
			}

			// Busca o caminho da pasta(WorkPath) de trabalho com os arquivos de input do cold (esse caminho é configurado na tela de console por instância)
			this.SetFilePath();

			// Busca o blocado de execução do cold nas configurações da registradora
			if (this._coldInstance != null && !String.IsNullOrEmpty(this._coldInstance.ConfigXmlObject.CommitBlock))
				_commitBlock = Convert.ToInt32(this._coldInstance.ConfigXmlObject.CommitBlock);
			else if (!string.IsNullOrWhiteSpace(System.Configuration.ConfigurationManager.AppSettings["CommitBlock"]))
				_commitBlock = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["CommitBlock"]);
			else
				_commitBlock = Convert.ToInt32(coldRegistryKey.GetValue(ColdCommitBlock, DefaultCommitBlock).ToString());
			
			// Commit block precedence, resolved just before this point, is the instance
			// CommitBlock, then the CommitBlock app setting, then the registry value with 100 as
			// the default. The time limit, by contrast, comes only from the instance
			// configuration; without one it stays at 120 seconds.
			if (this._coldInstance != null && !String.IsNullOrEmpty(this._coldInstance.ConfigXmlObject.TimeCommitBlock))
				_timeCommitBlock = Convert.ToInt32(this._coldInstance.ConfigXmlObject.TimeCommitBlock);

			// Verifica se a pasta onde ficam os documentos para o cold existe. Se não, encerra o processamento
			if (!Directory.Exists(this._filePath))
			{
				// Returns false without setting ErrorCode, and StartProcess then starts no
				// threads.
				this._log.ErrorFormat(@"Diretório configurado na Instância cold não existe.");
				return false;
			}

			// Verifica se existem diretórios pendentes de processamento em runtime (mesmo que o cold tenha sido parado durante o processamento de updates/inserts)
			try
			{
				// Recovers folders created by an earlier run that stopped mid-batch. Each
				// subfolder whose path ends in "insert" goes to the insert queue, and any other
				// subfolder goes to the update queue, so these folders are processed before
				// anything the organizer adds.
				string[] ColdProcessList = Directory.GetDirectories(this._filePath, "ColdProcess_*");
				if (ColdProcessList.Length > 0)
				{
					foreach (string ColdProcessFolder in ColdProcessList)
					{
						string[] Directories = Directory.GetDirectories(ColdProcessFolder);

						if (Directories.Length > 0)
						{
							foreach (string Directory in Directories)
								if (Directory.EndsWith("insert"))
									ColdManager.directoriesToProcessInsert.Enqueue(Directory);
								else
									ColdManager.directoriesToProcessUpdate.Enqueue(Directory);
						}
					}

				}
			}
			catch (UnauthorizedAccessException unauthorizedAccess)
			{
				// A permission failure while scanning leftovers stops start-up like any other
				// PrepareExecution failure.
				this._log.ErrorFormat(@"Não há permissão suficiente no diretório da Instancia Cold para realizar o processo.");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs whether or not the execution window is open, so files keep being organized outside
		/// the window even when no inserts happen. Permission errors pause the loop for a minute,
		/// and other errors pause it for five seconds.
		/// </summary>
		private void ExecuteOrganizer()
		{
			while (this._executing)
			{
				// The folder can vanish at runtime, for example when a share goes offline. The
				// loop then waits a minute instead of failing.
				if (!Directory.Exists(this._filePath))
				{
					this._log.ErrorFormat(
						"### TOD: diretório de trabalho Cold inexistente: {0}. Aguardando 60s.",
						this._filePath);
					Thread.Sleep(60 * 1000);
					continue;
				}
				try
				{
					string[] files = Directory.GetFiles(this._filePath, ColdFileSearchFormat);
					DateTime dtNow = DateTime.Now;
					TimeSpan ts = dtNow.Subtract(_lastExecution);
					// Waits while both limits are unmet. For example, with CommitBlock 100 and 120
					// seconds, 40 files after 30 s keep it waiting, 40 files after 120 s trigger
					// organizing, and 150 files trigger it at once.
					if ((files.Length < this._commitBlock) && (ts.TotalSeconds < this._timeCommitBlock))
					{
						Thread.Sleep(250);
					}
					else
					{
						if (files.Length > 0)
						{
							_log.Debug("Iniciado organização de arquivos.");
							this.OrganizeDocuments(files);
							_log.Debug("Concluída organização de arquivos.");
						}

						// Reset even when no files were found, so the time limit always counts
						// from the last check that passed the threshold.
						_lastExecution = DateTime.Now;
					}

					// Limpa os resultados
					Array.Clear(files, 0, files.Length);
					files = null;
				}
				catch (UnauthorizedAccessException unauthorizedAccess)
				{
					this._log.ErrorFormat(@"Não há permissão suficiente no diretório da Instancia Cold para realizar o processo.");
					Thread.Sleep(1000 * 60);
				}
				catch(Exception ex)
				{
					this._log.ErrorFormat("### TOD: erro inesperado na organização de arquivos. Detalhe: {0}", ex.Message);
					this._log.Info(ex.StackTrace);
					Thread.Sleep(5000);
				}
			}
		}

		/// <summary>
		/// Consumes one insert folder per iteration while the execution window is open. The
		/// exception handler keeps the thread alive, so a failing folder is logged and the loop
		/// continues.
		/// </summary>
		private void ExecuteProcessorInsert()
		{
			// MinValue makes the first idle iteration log immediately. After that, the idle
			// message appears at most once every 60 seconds.
			DateTime lastLogPaceado = DateTime.MinValue;
			while (this._executing)
			{
				try
				{
					if (!Directory.Exists(this._filePath))
					{
						this._log.ErrorFormat(
							"### TI: diretório de trabalho Cold inexistente: {0}. Aguardando 60s.",
							this._filePath);
						Thread.Sleep(60 * 1000);
						continue;
					}
					// Both window methods can change _dailyExecutionStarted, and the update thread
					// calls them too, so either thread can open or close the shared window.
					bool allowStartProcess = this.AllowStartProcess();
					bool executionTimeFinished = this.ExecutionTimeFinished();
					if (allowStartProcess && !executionTimeFinished)
					{
						if (ColdManager.directoriesToProcessInsert.Count > 0)
						{
							// Only this thread dequeues the insert queue. The organizer, the
							// start-up scan and ProcessDocuments may enqueue into it concurrently.
							string directory = ColdManager.directoriesToProcessInsert.Dequeue().ToString();
							if (!Directory.Exists(directory))
							{
								this._log.ErrorFormat(
									"### TI: diretório de insert não existe mais (removido da fila): {0}",
									directory);
								// A folder that no longer exists is dropped for good, because it
								// was already dequeued.
								continue;
							}

							string[] filesToInsert = Directory.GetFiles(directory, ColdFileSearchFormat);
							if (filesToInsert.Length > 0)
							{
								this._log.DebugFormat(
									"### (Inserção) Iniciado processamento de bloco: {0} arquivos. Diretório={1}. FilaRestante={2}",
									filesToInsert.Length, directory, ColdManager.directoriesToProcessInsert.Count);
								this.ProcessDocuments(directory, filesToInsert);
								this._log.DebugFormat("### (Inserção) Concluído processamento de bloco. Diretório={0}", directory);

								// Limpa os resultados
								Array.Clear(filesToInsert, 0, filesToInsert.Length);
								filesToInsert = null;
							}
							else
							{
								// An insert folder without matching files is neither deleted nor
								// re-queued here.
								this._log.DebugFormat(
									"### TI: diretório de insert sem arquivos Document_*.txt (ignorado): {0}",
									directory);
							}
						}
						else
						{
							if ((DateTime.Now - lastLogPaceado).TotalSeconds >= 60)
							{
								int rootPending = 0;
								// Counts root files for the idle log only. Any failure leaves the
								// count at 0.
								try { rootPending = Directory.GetFiles(this._filePath, ColdFileSearchFormat).Length; } catch { }
								this._log.DebugFormat(
									"### TI ociosa: fila de insert vazia. ArquivosNaRaizWorkPath={0}. AlwaysExecute={1}",
									rootPending, GeneralSettings.Instance.ColdConfig.AlwaysExecute);
								lastLogPaceado = DateTime.Now;
							}
							Thread.Sleep(250);
						}
					}
					else
					{
						this._log.DebugFormat(
							"### TI em espera pela janela de execução Cold. AlwaysExecute={0}, AllowStart={1}, ExecutionFinished={2}. Próxima verificação em 20s.",
							GeneralSettings.Instance.ColdConfig.AlwaysExecute, allowStartProcess, executionTimeFinished);
						// Outside the window both consumers re-check every 20 seconds, so work can
						// start up to 20 s after the window opens.
						Thread.Sleep(20 * 1000);
					}
				}
				catch (Exception ex)
				{
					// Nunca deixa a thread morrer por exceção — loga e continua.
					this._log.ErrorFormat(
						"### TI: erro inesperado no processamento. Thread permanece ativa. Detalhe: {0}",
						ex.Message);
					this._log.Info(ex.StackTrace);
					Thread.Sleep(5000);
				}
			}
			this._log.Error("### TI: loop de inserção encerrado (_executing=false).");
		}

		/// <summary>
		/// Mirrors the insert loop for update folders, but first re-queues pending entries that are
		/// older than 30 minutes. This makes the update thread the only place where
		/// LoadPendingProcess runs.
		/// </summary>
		private void ExecuteProcessorUpdate()
		{
			DateTime lastLogPaceado = DateTime.MinValue;
			while (this._executing)
			{
				try
				{
					if (!Directory.Exists(this._filePath))
					{
						this._log.ErrorFormat(
							"### TU: diretório de trabalho Cold inexistente: {0}. Aguardando 60s.",
							this._filePath);
						Thread.Sleep(60 * 1000);
						continue;
					}
					if (this.AllowStartProcess() && !this.ExecutionTimeFinished())
					{
						// Carrega os processamentos pendentes caso tenha estourado o tempo limite de retorno
						LoadPendingProcess(directoriesToProcessUpdate);

						if (ColdManager.directoriesToProcessUpdate.Count > 0)
						{
							string directory = ColdManager.directoriesToProcessUpdate.Dequeue().ToString();
							if (Directory.Exists(directory))
							{
								string[] filesToUpdate = Directory.GetFiles(directory, ColdFileSearchFormat);
								if (filesToUpdate.Length > 0)
								{
									this._log.DebugFormat(
										"### (Atualização) Iniciado processamento de bloco: {0} arquivos. Diretório={1}. FilaRestante={2}",
										filesToUpdate.Length, directory, ColdManager.directoriesToProcessUpdate.Count);
									this.ProcessDocuments(directory, filesToUpdate);
									this._log.DebugFormat("### (Atualização) Concluído processamento de bloco. Diretório={0}", directory);

									// Limpa os resultados
									Array.Clear(filesToUpdate, 0, filesToUpdate.Length);
									filesToUpdate = null;
								}
								else
								{
									this._log.DebugFormat(
										"### TU: diretório de update sem arquivos Document_*.txt (ignorado): {0}",
										directory);
								}
							}
							else
							{
								this._log.ErrorFormat(
									"### TU: diretório de update não existe mais (removido da fila): {0}",
									directory);
							}
						}
						else
						{
							if ((DateTime.Now - lastLogPaceado).TotalSeconds >= 60)
							{
								this._log.DebugFormat("### TU ociosa: fila de update vazia.");
								lastLogPaceado = DateTime.Now;
							}
							Thread.Sleep(250);
						}
					}
					else
					{
						this._log.DebugFormat(
							"### TU em espera pela janela de execução Cold. AlwaysExecute={0}. Próxima verificação em 20s.",
							GeneralSettings.Instance.ColdConfig.AlwaysExecute);
						Thread.Sleep(20 * 1000);
					}
				}
				catch (Exception ex)
				{
					// Nunca deixa a thread morrer por exceção — loga e continua.
					this._log.ErrorFormat(
						"### TU: erro inesperado no processamento. Thread permanece ativa. Detalhe: {0}",
						ex.Message);
					this._log.Info(ex.StackTrace);
					Thread.Sleep(5000);
				}
			}
			this._log.Error("### TU: loop de atualização encerrado (_executing=false).");
		}

		/// <summary>
		/// Moves the given root files into new ColdProcess_ folders, split by InsertPattern into
		/// insert and update subfolders, in chunks of _dirSize. Each folder pair gets a fresh GUID
		/// in its name, so batches from the same day never collide.
		/// </summary>
		private void OrganizeDocuments(string[] files)
		{
			string subDirectory, directoryToInsert, directoryToUpdate;
			DateTime date = DateTime.Now.Date;
			string day = date.Day.ToString("D2"),
					month = date.Month.ToString("D2"),
					year = date.Year.ToString("D4");

			// Divide a quantidade de arquivos por pasta
			int dirQtd = files.Length / this._dirSize;

			// Checa se é preciso adicionar uma pasta a mais pra totalizar
			if (dirQtd == 0 || files.Length % this._dirSize == 0)
				dirQtd++;

			int fileCount;

			for (int dirCount = 1; dirCount <= dirQtd; dirCount++)
			{
				// Cria o diretório de trabalho para o Cold
				subDirectory = String.Format("{0}ColdProcess_{1}_{2}_{3}_{4}", this._filePath + "\\", year, month, day, Guid.NewGuid().ToString());
				directoryToInsert = subDirectory + "\\insert";
				directoryToUpdate = subDirectory + "\\update";
				Regex insertRegex = new Regex(InsertPattern);

				// MOVE OS ARQUIVOS PARA O DIRETÓRIO CORRETO

				// Verifica qual é o ultimo indice
				fileCount = (dirCount * this._dirSize) - 1;
				// Se for o ultimo, deve ir até o final do array
				if (dirCount == dirQtd) fileCount = files.Length - 1;
				// Percorre os arquivos para mover
				for (int i = ((dirCount - 1) * this._dirSize); i <= fileCount; i++)
				{
					// MoveToProcessDirectory creates the target subfolder on the first file it
					// moves. A subfolder therefore exists only if at least one file went into it.
					this.MoveToProcessDirectory(files[i], insertRegex.IsMatch(Path.GetFileName(files[i])) ? directoryToInsert : directoryToUpdate);
				}

				// Enfileira os diretórios para processamento
				if (Directory.Exists(directoryToInsert))
					ColdManager.directoriesToProcessInsert.Enqueue(directoryToInsert);
				// Folders are queued only after all their files have moved, so a consumer never
				// sees a folder that is still being filled.
				if (Directory.Exists(directoryToUpdate))
					ColdManager.directoriesToProcessUpdate.Enqueue(directoryToUpdate);
			}
		}

		/// <summary>
		/// Classifies each file by name, groups valid files by connection code, runs
		/// ProcessDictionary for each connection, and then decides the folder's fate. A folder that
		/// still holds Document_*.txt files is re-queued after a 60-second pause; a completely
		/// empty folder is deleted along with its empty parent.
		/// </summary>
		private void ProcessDocuments(string directory, string[] files)
		{
			IDictionary<int, List<InsertProcessVO>> filesToProcess = new Dictionary<int, List<InsertProcessVO>>();
			DirectoryInfo tempDirectory;

			foreach (string file in files)
			{
				// Obtém o nome do arquivo sem a extensão
				string tFileName = Path.GetFileNameWithoutExtension(file).ToLower();

				// Obtém o codigo da conexão de destino do arquivo
				string codConnection = tFileName.Substring(9, 8);

				// Determina o tipo de processamento que deve ser efetuado no arquivo
				InsertProcessEnum kindEnum = InsertProcessEnum.None;
				// Matched against the end of the name without its extension. _den maps to
				// Forbidden, which ProcessAuthorizedsFiles handles together with _aut. Any other
				// ending leaves None.
				if (tFileName.EndsWith("_aut")) kindEnum = InsertProcessEnum.Authorize;
				else if (tFileName.EndsWith("_can")) kindEnum = InsertProcessEnum.Cancel;
				else if (tFileName.EndsWith("_upcte")) kindEnum = InsertProcessEnum.CteUpdate;
				else if (tFileName.EndsWith("_frm")) kindEnum = InsertProcessEnum.Forms;
				else if (tFileName.EndsWith("_rel")) kindEnum = InsertProcessEnum.Relate;
				else if (tFileName.EndsWith("_evt")) kindEnum = InsertProcessEnum.Event;
				else if (tFileName.EndsWith("_den")) kindEnum = InsertProcessEnum.Forbidden;
				else if (tFileName.EndsWith("_extdoc")) kindEnum = InsertProcessEnum.ExtraDoc;
				else if (tFileName.EndsWith("_inu")) kindEnum = InsertProcessEnum.Nullify;

				int connection;
				// A non-numeric code or an unknown suffix sends the file to unprocessed. If the
				// path-length rule blocks that move, the file stays in the folder, which causes
				// the folder to be re-queued below.
				if (!int.TryParse(codConnection, out connection) || kindEnum == InsertProcessEnum.None)
				{
					_log.ErrorFormat(ColdFormatInvalid, file);
					if (directory.Length + ColdManager.FileNameSize + 10 > 255)
					{
						string errorMsg = "O tamanho do Path onde o arquivo será gravado é muito grande e o windows não suporta, altere o Path para ser possível inserir os arquivos.";
						this._log.Error(errorMsg);
						uUtil.WriteLogOnEventViewer(errorMsg, "Cold Processor Service");
					}
					else
						this.MoveToUnprocessedFile(file);
				}
				else
				{
					List<InsertProcessVO> fileType;

					// Creates each connection's list on first use, so every list in the dictionary
					// has at least one entry.
					if (!filesToProcess.TryGetValue(connection, out fileType))
					{
						fileType = new List<InsertProcessVO>();
						filesToProcess[connection] = fileType;
					}
					InsertProcessVO insertProcess = new InsertProcessVO();
					insertProcess.Connection = connection;
					insertProcess.FileName = file;
					insertProcess.KindEnum = kindEnum;
					insertProcess.Directory = directory;
					fileType.Add(insertProcess);
					// Taken up again: a file that stays pending after this pass is listed anew, one applied now is deleted.
					lock (_pendingLock)
						ColdManager.updateProcessPending.Remove(Path.Combine(directory, file));

				}
			}

			//Processamento
			foreach (List<InsertProcessVO> toProcess in filesToProcess.Values)
				this.ProcessDictionary(toProcess);

			//Limpeza
			foreach (List<InsertProcessVO> toProcess in filesToProcess.Values)
				toProcess.Clear();
			filesToProcess.Clear();
			filesToProcess = null;

			// The parent is the ColdProcess_ folder that holds this insert or update subfolder.
			tempDirectory = Directory.GetParent(directory);

			// Se o diretório ainda existir, tem arquivos pendentes (processamento abortado, exceção).
			// Reenfileira SEM deletar — espera 60s antes de tentar de novo nessa thread.
			if (Directory.Exists(directory) && Directory.GetFiles(directory, ColdManager.ColdFileSearchFormat).Length > 0)
			{
				// The queue is chosen from the last path segment. A folder with any other name is
				// logged but not re-queued.
				string directoryName = Path.GetFileName(directory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
				int pending = Directory.GetFiles(directory, ColdManager.ColdFileSearchFormat).Length;
				this._log.ErrorFormat(
					"### Reenfileirando diretório com {0} arquivo(s) pendente(s): {1}. Aguardando 60s antes da próxima tentativa.",
					pending, directory);
				if (string.Equals(directoryName, "insert", StringComparison.OrdinalIgnoreCase))
					ColdManager.directoriesToProcessInsert.Enqueue(directory);
				else if (string.Equals(directoryName, "update", StringComparison.OrdinalIgnoreCase))
					ColdManager.directoriesToProcessUpdate.Enqueue(directory);
				// Sleeps on the consumer thread itself, so this queue is blocked for a minute
				// after each folder that still has files left, including folders holding pending
				// files.
				Thread.Sleep(60 * 1000);
			}
			else if (Directory.GetFiles(directory).Length == 0)
			{
				// Reached only when no file of any pattern remains. The subfolder is deleted
				// first, and then the parent if it has no subfolders left. Delete errors are
				// ignored, so a leftover folder is simply kept.
				try
				{
					// Apaga fisicamente as pastas de diretórios vazias
					Directory.Delete(directory, true);
					// Short pause between deleting the subfolder and listing the parent's
					// subfolders.
					Thread.Sleep(300);
					if (Directory.GetDirectories(tempDirectory.FullName).Length == 0)
					{
						try
						{
							Directory.Delete(tempDirectory.FullName, true);
						}
						catch { }
					}
				}
				catch { }
			}
		}

		/// <summary>
		/// Every entry in the list shares one connection code, which was grouped by
		/// ProcessDocuments. Database exceptions and other exceptions are logged only; files of any
		/// batch not yet committed stay in the folder, and ProcessDocuments then re-queues it.
		/// </summary>
		private void ProcessDictionary(List<InsertProcessVO> filesToProcess)
		{
			try
			{
				// The list is never empty, because ProcessDocuments creates a list only when it
				// adds a file.
				int connectionId = filesToProcess[0].Connection;
				this._log.DebugFormat(
					"### ProcessDictionary: iniciado. ConnectionId={0}, Arquivos={1}, Thread={2}",
					connectionId, filesToProcess.Count, Thread.CurrentThread.Name);
				ColdMetadataVO metadata = new ColdMetadataVO();
				ColdConnectionVO coldConnection;
				coldConnection = this._outputService.FindColdByCode(connectionId);
				// With no connection for the code there is no table to write to, so every file in
				// the group moves to unprocessed.
				if (coldConnection == null)
				{
					this._log.ErrorFormat(
						"### ProcessDictionary: conexão Cold não encontrada. ConnectionId={0}. Arquivos serão movidos para unprocessed.",
						connectionId);
					// Se não existir conexão, deve mover os arquivos para pasta unprocessed
					foreach (InsertProcessVO ipvo in filesToProcess)
					{
						this.MoveToUnprocessedFile(ipvo.FileName);
					}
					return;
				}
				this._log.DebugFormat(
					"### ProcessDictionary: conexão carregada. ConnectionId={0}, Tabela={1}, Provider={2}",
					connectionId, coldConnection.tablename, coldConnection.providerKind);

				metadata.LoadFields(coldConnection.metadataFile, true);

				// Collects files that the handlers or the service reject, keyed by path so the
				// same file is recorded once. ClearToProcessData uses it to keep those files from
				// being deleted.
				IDictionary<String, String> filesToUnprocess = new Dictionary<String, String>();

				IColdService service = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
				service.ConnectionData = coldConnection;

				// Handlers run in this fixed order over the same list. Each one picks only its own
				// kinds, so cancel, relate, event and extra-document work for a connection runs
				// after that connection's authorized inserts in the same pass.
				this.ProcessAuthorizedsFiles(filesToProcess, metadata, coldConnection, filesToUnprocess, service);
				this.ProcessCanceledFiles(filesToProcess, metadata, coldConnection, filesToUnprocess, service);
				this.ProcessFormsFiles(filesToProcess, metadata, coldConnection, filesToUnprocess, service);
				this.ProcessCTeStatusFiles(filesToProcess, coldConnection, filesToUnprocess, service);
				this.ProcessRelatedFiles(filesToProcess, metadata, coldConnection, filesToUnprocess, service);
				this.ProcessEventFiles(filesToProcess, metadata, coldConnection, filesToUnprocess, service);
				this.ProcessExtraDocumentsFiles(filesToProcess, coldConnection, filesToUnprocess, service);
				this.ProcessNullifyFiles(filesToProcess, metadata, coldConnection, filesToUnprocess, service);

				foreach (string file in filesToUnprocess.Values)
				{
					// When the path is too long, the loop stops at the first such file. That file
					// and every file after it stay in the batch folder.
					if (Path.GetDirectoryName(file).Length + ColdManager.FileNameSize + 10 > 255)
					{
						string errorMsg = "O tamanho do Path onde o arquivo será gravado é muito grande e o windows não suporta, altere o Path para que possa inserir os arquivos.";
						this._log.Error(errorMsg);
						uUtil.WriteExceptionOnEventViewer(new Exception(errorMsg), "ColdManager");

						break;
					}
					else
						MoveToUnprocessedFile(file);
				}

				filesToUnprocess.Clear();
				filesToUnprocess = null;
				this._log.DebugFormat(
					"### ProcessDictionary: concluído. ConnectionId={0}, Arquivos={1}",
					connectionId, filesToProcess.Count);
			}
			catch (System.Data.Common.DbException dbEx)
			{
				this._log.ErrorFormat("### O servidor de banco de dados encontra-se indisponível. ConnectionId={0}. Detalhe: {1}", filesToProcess[0].Connection, dbEx.Message);
			}
			catch (JalvaTec.Core.DataBaseConnectionCoreException dbEx)
			{
				this._log.ErrorFormat("### O servidor de banco de dados encontra-se indisponível. ConnectionId={0}. Detalhe: {1}", filesToProcess[0].Connection, dbEx.Message);
			}
			catch (JalvaTec.eForms.Core.DataBaseException dbEx)
			{
				this._log.ErrorFormat("### O servidor de banco de dados encontra-se indisponível. ConnectionId={0}. Detalhe: {1}", filesToProcess[0].Connection, dbEx.Message);
			}
			catch (Exception ex)
			{
				this._log.ErrorFormat(
					"### ProcessDictionary: falha NÃO relacionada a banco. ConnectionId={0}. Tipo={1}. Detalhe: {2}",
					filesToProcess[0].Connection, ex.GetType().FullName, ex.Message);
				this._log.Info(ex.StackTrace);
			}
		}

		/// <summary>
		/// Handles _inu files. Sections are [0] document key, [2] XML, [3] LogDocId and [4]
		/// ProcessId. The handler parses the inutilization XML, skips ranges already stored in the
		/// connection table plus _INUT, and commits the rest in blocks.
		/// </summary>
		private void ProcessNullifyFiles(List<InsertProcessVO> filesToProcess, ColdMetadataVO metadata
										 , ColdConnectionVO coldConnection, IDictionary<String, String> filesToUnprocess, IColdService coldService)
		{
			// The CNPJ_STR column is checked once per call, and only when the group contains at
			// least one nullify file.
			if (filesToProcess.Any(x => x.KindEnum == InsertProcessEnum.Nullify))
			{
				string inutTableName = coldConnection.tablename + "_INUT";
				EnsureCnpjStrColumnExists(inutTableName, coldService);
			}

			List<InsertProcessVO> toProcess = new List<InsertProcessVO>();
			foreach (var ipvo in filesToProcess)
			{
				if (ipvo.KindEnum != InsertProcessEnum.Nullify)
					continue;

				// Called before reading each file.
				uIO.IsOpen(ipvo.FileName, _log);
				var fileData = File.ReadAllText(ipvo.FileName, Encoding.UTF8);
				string[] splittedFileData = fileData.Split(SplitFile, StringSplitOptions.None);

				// Verifica se o formato do arquivo é compatível com o esperado pelo Cold
				if (splittedFileData.Length < 5)
				{
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					_log.ErrorFormat("Não foi possível processar o arquivo: {0} pois o seu formato interno está incompatível com o esperado. O arquivo foi movido para a pasta de arquivos não processados", ipvo.FileName);
					continue;
				}
				try
				{
					ipvo.DocumentKey = splittedFileData[0];
					ipvo.XmlDocument = splittedFileData[2];
					ipvo.LogDocId = Int64.Parse(splittedFileData[3]);
					ipvo.ProcessId = Int64.Parse(splittedFileData[4]);

					// Monta o Objeto de Inutilização
					var xmlSemNamespace = uUtil.RemoveNamespaceFromXml(ipvo.XmlDocument);
					var document = XDocument.Parse(xmlSemNamespace);

					// The document counts as NFe if its text contains inutNFe, and as CTe
					// otherwise. That choice selects both the request and response element names
					// and the start and end number tags.
					var isNfeInut = document.ToString().Contains("inutNFe");
					var tagInut = isNfeInut
						? document.FindElement("inutNFe")
						: document.FindElement("inutCTe");

					var tagRetInut = isNfeInut
						? document.FindElement("retInutNFe")
						: document.FindElement("retInutCTe");

					ipvo.NullifyFields.CUf = Convert.ToInt16(tagInut.FindChild("infInut").FindChild("cUF").ValueOrDefault());
					ipvo.NullifyFields.Year = Convert.ToInt16(tagInut.FindChild("infInut").FindChild("ano").ValueOrDefault());
					ipvo.NullifyFields.Cnpj = tagInut.FindChild("infInut")?.FindChild("CNPJ").ValueOrDefault();
					ipvo.NullifyFields.Model = Convert.ToInt16(tagInut.FindChild("infInut").FindChild("mod").ValueOrDefault());
					ipvo.NullifyFields.Serie = Convert.ToInt16(tagInut.FindChild("infInut").FindChild("serie").ValueOrDefault());
					ipvo.NullifyFields.NNFIni = Convert.ToInt32(tagInut.FindChild("infInut").FindChild(isNfeInut ? "nNFIni" : "nCTIni").ValueOrDefault());
					ipvo.NullifyFields.NNFEnd = Convert.ToInt32(tagInut.FindChild("infInut").FindChild(isNfeInut ? "nNFFin" : "nCTFin").ValueOrDefault());
					ipvo.NullifyFields.xJust = tagInut.FindChild("infInut").FindChild("xJust").ValueOrDefault();
					ipvo.NullifyFields.DhReceive = Convert.ToDateTime(tagRetInut.FindChild("infInut").FindChild("dhRecbto").ValueOrDefault());
					ipvo.NullifyFields.NProt = Convert.ToInt64(tagRetInut.FindChild("infInut").FindChild("nProt").ValueOrDefault());
				}
				catch (JalvaTec.eForms.VO.BusinessException bEx)
				{
					_log.ErrorFormat("O documento: {0} não será inserido pelo(s) seguinte(s) motivo(s): {1}. O documento está na pasta de documentos não processados", ipvo.FileName, bEx.Message);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					// return, not continue: the remaining nullify files of this group, and any
					// batch collected but not yet committed, are left on disk for a later pass of
					// the folder.
					return;
				}
				catch (Exception ex)
				{
					_log.ErrorFormat("O documento {0} possui informações inválidas e será movido para a pasta de documentos não processados. Detalhes: {1}", ipvo.FileName, ex.Message);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					return;
				}

				if (String.IsNullOrEmpty(ipvo.XmlDocument))
				{
					_log.ErrorFormat("O documento: {0} não contém os dados da inutilização. O documento foi movido para a pasta de documentos não processados", ipvo.FileName);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					continue;
				}

				//aqui validar se as chaves da inutilização ja estão inseridas. 
				var nullifyId = coldService.GetNullifyID(coldConnection.tablename + "_INUT", ipvo.NullifyFields.Cnpj, ipvo.NullifyFields.NNFIni, ipvo.NullifyFields.NNFEnd, ipvo.NullifyFields.Serie, ipvo.NullifyFields.Model);
				// Any id other than -1 means the same CNPJ, number range, series and model already
				// exist, so the file goes to unprocessed instead of being inserted twice.
				if (nullifyId != -1)
				{
					var eventType = (EventEnum)ipvo.TpEvento;
					_log.ErrorFormat("A inutilização já está inserida na base de dados. O arquivo {2} foi movido para a pasta de documentos não processados", eventType, ipvo.NSeq, ipvo.FileName);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					continue;
				}

				toProcess.Add(ipvo);

				// Flushes as soon as the batch reaches the block size, and clears it right after
				// so deletions follow each commit.
				if (toProcess.Count == this._commitBlock)
				{
					coldService.InsertNullifyDocumentInCold(coldConnection, metadata, toProcess, filesToUnprocess, false);
					ClearToProcessData(toProcess, filesToUnprocess);
				}

				// Limpeza
				var str = fileData;
				str = null;
				Array.Clear(splittedFileData, 0, splittedFileData.Length);
				splittedFileData = null;
			}

			//Commit
			if (toProcess.Count > 0)
			{
				coldService.InsertNullifyDocumentInCold(coldConnection, metadata, toProcess, filesToUnprocess, false);
				ClearToProcessData(toProcess, filesToUnprocess);
			}
		}

		/// <summary>
		/// Verifica se a tabela existe e se a coluna CNPJ_STR existe. Se não existir, cria a coluna.
		/// </summary>
		/// <param name="inutTableName">Nome da tabela</param>
		/// <param name="coldService">Serviço do cold</param>
		private void EnsureCnpjStrColumnExists(string inutTableName, IColdService coldService)
		{
			try
			{
				if (!coldService.TableExists(inutTableName))
				{
					_log.DebugFormat("Tabela {0} não existe. A coluna CNPJ_STR não será criada.", inutTableName);
					return;
				}

				if (!coldService.ColumnExists(inutTableName, "CNPJ_STR"))
				{
					_log.DebugFormat("Coluna CNPJ_STR não encontrada na tabela {0}. Criando...", inutTableName);
					coldService.AddColumn(inutTableName, "CNPJ_STR", "VARCHAR(14)", "VARCHAR2(14)", "VARCHAR(14)");
					_log.DebugFormat("Coluna CNPJ_STR criada com sucesso na tabela {0}.", inutTableName);
				}
			}
			catch (Exception ex)
			{
				_log.ErrorFormat("Erro ao verificar/criar a coluna CNPJSTR na tabela {0}: {1}", inutTableName, ex.Message);
			}
		}

		/// <summary>
		/// Handles _frm files. Sections are [2] XmlData, [3] LogDocId and [4] ProcessId. A file is
		/// batched when ValidateInsertDocument accepts it and goes to unprocessed when it refuses.
		/// </summary>
		private void ProcessFormsFiles(List<InsertProcessVO> filesToProcess, ColdMetadataVO metadata
										 , ColdConnectionVO coldConnection, IDictionary<String, String> filesToUnprocess, IColdService coldService)
		{
			// The insert statement is built once per call from the connection and metadata, and is
			// reused by every block commit.
			String insertString = coldService.CreateInsertString(coldConnection, metadata);
			List<InsertProcessVO> toProcess = new List<InsertProcessVO>();
			foreach (InsertProcessVO ipvo in filesToProcess)
			{
				if (ipvo.KindEnum != InsertProcessEnum.Forms)
					continue;

				uIO.IsOpen(ipvo.FileName, _log);
				String fileData = File.ReadAllText(ipvo.FileName, Encoding.UTF8);
				String[] splittedFileData = fileData.Split(SplitFile, StringSplitOptions.None);
				// Verifica se o formato do arquivo é compatível com o esperado pelo Cold
				if (splittedFileData.Length < 3)
				{
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					_log.ErrorFormat("Não foi possível processar o arquivo: {0} pois o seu formato interno está incompatível com o esperado. O arquivo foi movido para a pasta de arquivos não processados", ipvo.FileName);
					continue;
				}
				try
				{
					ipvo.XmlData = splittedFileData[2];
					ipvo.LogDocId = Convert.ToInt64(splittedFileData[3]);
					ipvo.ProcessId = Convert.ToInt64(splittedFileData[4]);
				}
				catch (Exception ex)
				{
					_log.ErrorFormat("O documento {0} possui informações inválidas e será movido para a pasta de documentos não processados. Detalhes: {1}", ipvo.FileName, ex.Message);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					return;
				}

				if (String.IsNullOrEmpty(ipvo.XmlData))
				{
					_log.ErrorFormat("O documento: {0} não contém os dados do xmldata. O documento está na pasta de documentos não processados", ipvo.FileName);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
				}

				// The service decides validity against the connection's metadata.
				if (coldService.ValidateInsertDocument(coldConnection, metadata, ipvo))
				{
					toProcess.Add(ipvo);

					if (toProcess.Count == this._commitBlock)
					{
						coldService.InsertDocumentInCold(coldConnection, metadata, insertString, toProcess, filesToUnprocess, false, false);
						ClearToProcessData(toProcess, filesToUnprocess);
					}
				}
				else
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;


				// Limpeza
				var str = fileData;
				str = null;
				Array.Clear(splittedFileData, 0, splittedFileData.Length);
				splittedFileData = null;
			}
			//Commit
			if (toProcess.Count > 0)
			{
				coldService.InsertDocumentInCold(coldConnection, metadata, insertString, toProcess, filesToUnprocess, false, false);
				ClearToProcessData(toProcess, filesToUnprocess);
			}
		}

		/// <summary>
		/// Handles _evt files. Sections are [2] key, [3] XML, [4] EventId, [5] TpEvento, [6] NSeq,
		/// [7] LogDocId, [8] ProcessId and [9] delivery receipt. An event whose main document is
		/// not yet in the table becomes pending and stays on disk.
		/// </summary>
		private void ProcessEventFiles(List<InsertProcessVO> filesToProcess, ColdMetadataVO metadata
										 , ColdConnectionVO coldConnection, IDictionary<String, String> filesToUnprocess, IColdService coldService)
		{
			List<InsertProcessVO> toProcess = new List<InsertProcessVO>();
			foreach (InsertProcessVO ipvo in filesToProcess)
			{
				if (ipvo.KindEnum != InsertProcessEnum.Event)
					continue;

				uIO.IsOpen(ipvo.FileName, _log);
				String fileData = File.ReadAllText(ipvo.FileName, Encoding.UTF8);
				String[] splittedFileData = fileData.Split(SplitFile, StringSplitOptions.None);
				// Verifica se o formato do arquivo é compatível com o esperado pelo Cold
				if (splittedFileData.Length < 9)
				{
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					_log.ErrorFormat("Não foi possível processar o arquivo: {0} pois o seu formato interno está incompatível com o esperado. O arquivo foi movido para a pasta de arquivos não processados", ipvo.FileName);
					continue;
				}
				try
				{
					ipvo.DocumentKey = splittedFileData[2];
					ipvo.XmlDocument = splittedFileData[3];
					ipvo.EventId = Int64.Parse(splittedFileData[4]);
					ipvo.TpEvento = Int32.Parse(splittedFileData[5]);
					ipvo.NSeq = Int16.Parse(splittedFileData[6]);
					ipvo.LogDocId = Int64.Parse(splittedFileData[7]);
					ipvo.ProcessId = Int64.Parse(splittedFileData[8]);
					// The prefixed key is the form looked up in the connection table. The returned
					// OID decides between inserting the event and marking it pending.
					ipvo.DocumentKey = HelperXml.MountDocumentKeyWithPrefix(ipvo.DocumentKey);
					ipvo.DocumentOID = coldService.GetDocumentOID(ipvo.DocumentKey, coldConnection.tablename);
					ipvo.TpEvento = this.ValidateEventType(ipvo);

					var xmlSemNamespace = uUtil.RemoveNamespaceFromXml(ipvo.XmlDocument);
					var document = XDocument.Parse(xmlSemNamespace);
					var nProt = "";
					try
					{
						// The protocol number comes from a different element per document type:
						// MDFe, CTe (from retEventoCTe or retEvento), regSaida, cancRegSaida, and
						// otherwise retEvento. Lookup failures are swallowed and leave an empty
						// string.
						if(document.ToString().Contains(@"<eventoMDFe "))
							nProt = document.FindElement("retEventoMDFe").FindChild("infEvento").FindChild("nProt").Value;
						else if (document.ToString().Contains(@"<eventoCTe "))
						{
							if (document.ToString().Contains("retEventoCTe"))
								nProt = document.FindElement("retEventoCTe").FindChild("infEvento").FindChild("nProt").Value;
							else
								nProt = document.FindElement("retEvento")
									.FindChild("infEvento").FindChild("nProt").Value;
						}
						else if (document.ToString().Contains(@"<regSaida"))
							nProt = document.FindElement("retRegSaida").FindChild("nProt").Value;
						else if (document.ToString().Contains(@"<cancRegSaida "))
							nProt = document.FindElement("infCanc").FindChild("nProt").Value;
						else
							nProt = document.FindElement("retEvento").FindChild("infEvento").FindChild("nProt").Value;
					}
					catch { }

					// A missing or empty protocol is handed to this check. Any BusinessException
					// it raises takes the first catch, which sends the file to unprocessed.
					ColdValidate.IsEventValid(nProt);

					ipvo.NProt = Convert.ToInt64(nProt);
					ipvo.DHRegEvento = JalvaTec.eForms.Services.Business.Events.EventsHelper.GetDHRegEvento(ipvo.XmlDocument);
					ipvo.DeliveryReceipt = splittedFileData[9];
				}
				catch (JalvaTec.eForms.VO.BusinessException bEx)
				{
					_log.ErrorFormat("O documento: {0} não será inserido pelo(s) seguinte(s) motivo(s): {1}. O documento está na pasta de documentos não processados", ipvo.FileName, bEx.Message);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					return;
				}
				catch (Exception ex)
				{
					_log.ErrorFormat("O documento {0} possui informações inválidas e será movido para a pasta de documentos não processados. Detalhes: {1}", ipvo.FileName, ex.Message);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					return;
				}

				if (String.IsNullOrEmpty(ipvo.XmlDocument))
				{
					_log.ErrorFormat("O documento: {0} não contém os dados do evento. O documento foi movido para a pasta de documentos não processados", ipvo.FileName);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					continue;
				}

				// -1 means no main record was found. The file is registered as pending and never
				// added to the batch, so ClearToProcessData cannot delete it and the folder is
				// re-queued with the file still there.
				if (ipvo.DocumentOID == -1)
				{
					UpdatePending updatePending = new UpdatePending();
					updatePending.FullName = Path.Combine(ipvo.Directory, ipvo.FileName);
					lock (_pendingLock)
						ColdManager.updateProcessPending[updatePending.FullName] = updatePending;
					_log.ErrorFormat("O documento: {0} não contém uma referência na tabela principal do Cold. O documento foi movido para a lista de pendências.", ipvo.FileName);
					continue;
				}

				toProcess.Add(ipvo);

				if (toProcess.Count == this._commitBlock)
				{
					coldService.InsertEventDocumentInCold(coldConnection, metadata, toProcess, filesToUnprocess, false);
					ClearToProcessData(toProcess, filesToUnprocess);
				}

				// Limpeza
				var str = fileData;
				str = null;
				Array.Clear(splittedFileData, 0, splittedFileData.Length);
				splittedFileData = null;
			}

			//Commit
			if (toProcess.Count > 0)
			{
				coldService.InsertEventDocumentInCold(coldConnection, metadata, toProcess, filesToUnprocess, false);
				ClearToProcessData(toProcess, filesToUnprocess);
			}
		}

		/// <summary>
		/// Handles _can files. Sections are [2] XML, [3] LogDocId and [4] ProcessId. XML that
		/// ColdValidate.IsValid rejects goes to unprocessed, and the rest is cancelled in blocks.
		/// </summary>
		private void ProcessCanceledFiles(List<InsertProcessVO> filesToProcess, ColdMetadataVO metadata
										  , ColdConnectionVO coldConnection, IDictionary<String, String> filesToUnprocess, IColdService coldService)
		{
			List<InsertProcessVO> toProcess = new List<InsertProcessVO>();
			foreach (InsertProcessVO ipvo in filesToProcess)
			{
				if (ipvo.KindEnum != InsertProcessEnum.Cancel)
					continue;

				uIO.IsOpen(ipvo.FileName, _log);
				String fileData = File.ReadAllText(ipvo.FileName, Encoding.UTF8);
				String[] splittedFileData = fileData.Split(SplitFile, StringSplitOptions.None);
				// Verifica se o formato do arquivo é compatível com o esperado pelo Cold
				if (splittedFileData.Length < 5)
				{
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					_log.ErrorFormat("Não foi possível processar o arquivo: {0} pois o seu formato interno está incompatível com o esperado. O arquivo foi movido para a pasta de arquivos não processados", ipvo.FileName);
					continue;
				}
				try
				{
					ipvo.XmlDocument = splittedFileData[2];
					ipvo.LogDocId = Int64.Parse(splittedFileData[3]);
					ipvo.ProcessId = Int64.Parse(splittedFileData[4]);
				}
				catch (Exception ex)
				{
					_log.ErrorFormat("O documento {0} possui informações inválidas e será movido para a pasta de documentos não processados. Detalhes: {1}", ipvo.FileName, ex.Message);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					return;
				}

				if (String.IsNullOrEmpty(ipvo.XmlDocument))
				{
					_log.ErrorFormat("O documento: {0} não contém os dados do cancelamento. O documento foi movido para a pasta de documentos não processados", ipvo.FileName);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					continue;
				}

				string invalidValue;
				if (!ColdValidate.IsValid(ipvo.XmlDocument, out invalidValue))
				{
					_log.ErrorFormat("O documento: {0} não será inserido pelo(s) seguinte(s) motivo(s): {1}. O documento está na pasta de documentos não processados", ipvo.FileName, invalidValue);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					continue;
				}

				toProcess.Add(ipvo);

				if (toProcess.Count == this._commitBlock)
				{
					// The service receives the pending dictionary under the lock, so it can mark
					// cancellations pending. ClearToProcessData then keeps those files on disk.
					lock (_pendingLock)
						coldService.CancelDocumentInCold(coldConnection, metadata, toProcess, filesToUnprocess, ColdManager.updateProcessPending, false);
					ClearToProcessData(toProcess, filesToUnprocess);
				}

				// Limpeza
				var str = fileData;
				str = null;
				Array.Clear(splittedFileData, 0, splittedFileData.Length);
				splittedFileData = null;
			}

			//Commit
			if (toProcess.Count > 0)
			{
				lock (_pendingLock)
					coldService.CancelDocumentInCold(coldConnection, metadata, toProcess, filesToUnprocess, ColdManager.updateProcessPending, false);
				ClearToProcessData(toProcess, filesToUnprocess);
			}
		}

		/// <summary>
		/// Handles _rel files. Sections are [2] IdeId, [3] related IdeId, [4] LogDocId and [5]
		/// ProcessId. Both ids must be non-empty before the pair is sent to RelateDocumentInCold.
		/// </summary>
		private void ProcessRelatedFiles(List<InsertProcessVO> filesToProcess, ColdMetadataVO metadata
										 , ColdConnectionVO coldConnection, IDictionary<String, String> filesToUnprocess, IColdService coldService)
		{
			List<InsertProcessVO> toProcess = new List<InsertProcessVO>();
			foreach (InsertProcessVO ipvo in filesToProcess)
			{
				if (ipvo.KindEnum != InsertProcessEnum.Relate)
					continue;

				uIO.IsOpen(ipvo.FileName, _log);
				String fileData = File.ReadAllText(ipvo.FileName, Encoding.UTF8);
				String[] splittedFileData = fileData.Split(SplitFile, StringSplitOptions.None);
				// Verifica se o formato do arquivo é compatível com o esperado pelo Cold
				if (splittedFileData.Length < 6)
				{
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					_log.ErrorFormat("Não foi possível processar o arquivo: {0} pois o seu formato interno está incompatível com o esperado. O arquivo foi movido para a pasta de arquivos não processados", ipvo.FileName);
					continue;
				}
				try
				{
					ipvo.IdeId = splittedFileData[2];
					ipvo.IdeIdRelated = splittedFileData[3];
					ipvo.LogDocId = Int64.Parse(splittedFileData[4]);
					ipvo.ProcessId = Int64.Parse(splittedFileData[5]);
				}
				catch (Exception ex)
				{
					_log.ErrorFormat("O documento {0} possui informações inválidas e será movido para a pasta de documentos não processados. Detalhes: {1}", ipvo.FileName, ex.Message);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					return;
				}

				if (String.IsNullOrEmpty(ipvo.IdeId) || String.IsNullOrEmpty(ipvo.IdeIdRelated))
				{
					_log.ErrorFormat("O documento: {0} não contém os dados do relacionamento. O documento foi movido para a pasta de documentos não processados", ipvo.FileName);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					continue;
				}

				toProcess.Add(ipvo);

				if (toProcess.Count == this._commitBlock)
				{
					lock (_pendingLock)
						coldService.RelateDocumentInCold(coldConnection, metadata, toProcess, filesToUnprocess, ColdManager.updateProcessPending, false);
					ClearToProcessData(toProcess, filesToUnprocess);
				}

				// Limpeza
				var str = fileData;
				str = null;
				Array.Clear(splittedFileData, 0, splittedFileData.Length);
				splittedFileData = null;
			}

			//Commit
			if (toProcess.Count > 0)
			{
				lock (_pendingLock)
					coldService.RelateDocumentInCold(coldConnection, metadata, toProcess, filesToUnprocess, ColdManager.updateProcessPending, false);
				ClearToProcessData(toProcess, filesToUnprocess);
			}
		}

		/// <summary>
		/// Handles _upcte files. Sections are [2] IdeId, [3] referenced access key, [4] status, [5]
		/// LogDocId and [6] ProcessId. The service call receives the pending dictionary under the
		/// lock and uses no metadata.
		/// </summary>
		private void ProcessCTeStatusFiles(List<InsertProcessVO> filesToProcess, ColdConnectionVO coldConnection, IDictionary<String, String> filesToUnprocess, IColdService coldService)
		{
			List<InsertProcessVO> toProcess = new List<InsertProcessVO>();
			foreach (InsertProcessVO ipvo in filesToProcess)
			{
				if (ipvo.KindEnum != InsertProcessEnum.CteUpdate)
					continue;

				uIO.IsOpen(ipvo.FileName, _log);
				String fileData = File.ReadAllText(ipvo.FileName, Encoding.UTF8);
				String[] splittedFileData = fileData.Split(SplitFile, StringSplitOptions.None);
				// Verifica se o formato do arquivo é compatível com o esperado pelo Cold
				if (splittedFileData.Length < 7)
				{
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					_log.ErrorFormat("Não foi possível processar o arquivo: {0} pois o seu formato interno está incompatível com o esperado. O arquivo foi movido para a pasta de arquivos não processados", ipvo.FileName);
					continue;
				}
				try
				{
					ipvo.IdeId = splittedFileData[2];
					ipvo.RefAccessKey = splittedFileData[3];
					ipvo.Status = Convert.ToInt32(splittedFileData[4]);
					ipvo.LogDocId = Int64.Parse(splittedFileData[5]);
					ipvo.ProcessId = Int64.Parse(splittedFileData[6]);
				}
				catch (Exception ex)
				{
					_log.ErrorFormat("O documento {0} possui informações inválidas e será movido para a pasta de documentos não processados. Detalhes: {1}", ipvo.FileName, ex.Message);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					return;
				}

				toProcess.Add(ipvo);

				if (toProcess.Count == this._commitBlock)
				{
					lock (_pendingLock)
						coldService.UpdateStatusCTe(coldConnection, toProcess, filesToUnprocess, ColdManager.updateProcessPending);
					ClearToProcessData(toProcess, filesToUnprocess);
				}

				// Limpeza
				var str = fileData;
				str = null;
				Array.Clear(splittedFileData, 0, splittedFileData.Length);
				splittedFileData = null;
			}

			//Commit
			if (toProcess.Count > 0)
			{
				lock (_pendingLock)
					coldService.UpdateStatusCTe(coldConnection, toProcess, filesToUnprocess, ColdManager.updateProcessPending);
				ClearToProcessData(toProcess, filesToUnprocess);
			}
		}

		/// <summary>
		/// Handles _aut and _den files, which share one parsing and validation path but go into two
		/// separate batches. The last argument of InsertDocumentInCold is false for authorized
		/// files and true for denied ones.
		/// </summary>
		private void ProcessAuthorizedsFiles(List<InsertProcessVO> filesToProcess, ColdMetadataVO metadata
											 , ColdConnectionVO coldConnection, IDictionary<String, String> filesToUnprocess, IColdService coldService)
		{
			String insertString = coldService.CreateInsertString(coldConnection, metadata);
			List<InsertProcessVO> toProcess = new List<InsertProcessVO>(),
								  toProcessDenied = new List<InsertProcessVO>();
			foreach (InsertProcessVO ipvo in filesToProcess)
			{
				if (ipvo.KindEnum != InsertProcessEnum.Authorize && ipvo.KindEnum != InsertProcessEnum.Forbidden)
					continue;

				uIO.IsOpen(ipvo.FileName, _log);
				String fileData = File.ReadAllText(ipvo.FileName, Encoding.UTF8);
				String[] splittedFileData = fileData.Split(SplitFile, StringSplitOptions.None);

				// Verifica se o formato do arquivo é compatível com o esperado pelo Cold
				if (splittedFileData.Length < 8)
				{
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					_log.ErrorFormat("Não foi possível processar o arquivo: {0} pois o seu formato interno está incompatível com o esperado. O arquivo foi movido para a pasta de arquivos não processados", ipvo.FileName);
					continue;
				}

				try
				{
					// Sections are [2] document XML, [3] XmlData, [4] additional XML, [5]
					// authorization XML, [6] LogDocId and [7] ProcessId.
					ipvo.XmlDocument = splittedFileData[2];
					ipvo.XmlData = splittedFileData[3];
					ipvo.XmlAdditional = splittedFileData[4];
					ipvo.XmlAuthorized = splittedFileData[5];
					ipvo.LogDocId = Int64.Parse(splittedFileData[6]);
					ipvo.ProcessId = Int64.Parse(splittedFileData[7]);
				}
				catch (Exception ex)
				{
					_log.ErrorFormat("O documento {0} possui informações inválidas e será movido para a pasta de documentos não processados. Detalhes: {1}", ipvo.FileName, ex.Message);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					return;
				}
				if (ipvo.XmlData.Contains("\t") || ipvo.XmlData.Contains("\n") ||
					ipvo.XmlData.Contains("\r"))
				{
					_log.Debug("O documento " + ipvo.FileName + " possui caracteres inválidos e será formatado para passar pela validação");
				}

				string invalidValue;
				// A filter job skips ColdValidate entirely. Otherwise all four XML sections are
				// validated together, and the reason returned by ColdValidate is logged.
				if (!(IsFilterJob(ipvo.XmlData) ||
					ColdValidate.IsValid(ipvo.XmlDocument, ipvo.XmlData, ipvo.XmlAuthorized, ipvo.XmlAdditional, out invalidValue)))
				{
					_log.ErrorFormat("O documento: {0} não será inserido pelo(s) seguinte(s) motivo(s): {1}. O documento está na pasta de documentos não processados", ipvo.FileName, invalidValue);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					continue;
				}

				if (String.IsNullOrEmpty(ipvo.XmlDocument) || String.IsNullOrEmpty(ipvo.XmlData))
				{
					_log.ErrorFormat("O documento: {0} não contém os dados da nota, xmldata ou autorizacao. O documento está na pasta de documentos não processados", ipvo.FileName);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					continue;
				}

				// Checks run in this order: content validation, empty document or XmlData,
				// signature, well-formedness, and service validation. The first failure sends the
				// file to unprocessed and skips the rest.
				if (!this.ValidateSignature(ipvo.XmlDocument, ipvo.XmlData))
				{
					_log.ErrorFormat("O arquivo: {0} contém documento sem assinatura. O arquivo foi movido para a pasta de arquivos não processados", ipvo.FileName);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					continue;
				}

				if (!ValidateXmls(ipvo))
				{
					_log.FatalFormat("O arquivo: {0} contém xmls mal formados. O arquivo foi movido para a pasta de arquivos não processados", ipvo.FileName);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					continue;
				}

				if (coldService.ValidateInsertDocument(coldConnection, metadata, ipvo))
				{
					// Only logs. Its result never stops the insert that follows.
					TryLogXmlDataDivergence(ipvo, coldConnection);
					if (ipvo.KindEnum == InsertProcessEnum.Forbidden)
					{
						toProcessDenied.Add(ipvo);

						if (toProcessDenied.Count == this._commitBlock)
						{
							coldService.InsertDocumentInCold(coldConnection, metadata, insertString, toProcessDenied, filesToUnprocess, false, true);
							ClearToProcessData(toProcessDenied, filesToUnprocess);
						}
					}
					else
					{
						toProcess.Add(ipvo);

						if (toProcess.Count == this._commitBlock)
						{
							coldService.InsertDocumentInCold(coldConnection, metadata, insertString, toProcess, filesToUnprocess, false, false);
							ClearToProcessData(toProcess, filesToUnprocess);
						}
					}
				}
				else
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;

				// Limpeza
				var str = fileData;
				str = null;
				Array.Clear(splittedFileData, 0, splittedFileData.Length);
				splittedFileData = null;
			}

			//Commit
			if (toProcess.Count > 0)
			{
				coldService.InsertDocumentInCold(coldConnection, metadata, insertString, toProcess, filesToUnprocess, false, false);
				ClearToProcessData(toProcess, filesToUnprocess);
			}
			// Authorized leftovers are committed before denied leftovers. Each list is flushed
			// independently when it reaches the block size.
			if (toProcessDenied.Count > 0)
			{
				coldService.InsertDocumentInCold(coldConnection, metadata, insertString, toProcessDenied, filesToUnprocess, false, true);
				ClearToProcessData(toProcessDenied, filesToUnprocess);
			}
		}

		/// <summary>
		/// Compares the Id attribute of infNFe or infCte with XmlData's IDE_ID and with chNFe or
		/// chCTe from the authorization XML, and the nNF or nCT number with IDE_NNF. Any divergence
		/// is logged as an error; every exception is caught and logged, so this never affects
		/// processing.
		/// </summary>
		private void TryLogXmlDataDivergence(InsertProcessVO ipvo, ColdConnectionVO coldConnection)
		{
			try
			{
				this._log.DebugFormat(
					"### TryLogXmlDataDivergence: iniciado. Arquivo {0}, ProcessId {1}, LogDocId {2}, Tabela {3}",
					ipvo != null ? ipvo.FileName : string.Empty,
					ipvo != null ? ipvo.ProcessId : 0,
					ipvo != null ? ipvo.LogDocId : 0,
					coldConnection != null ? coldConnection.tablename : string.Empty);

				if (ipvo == null ||
					string.IsNullOrEmpty(ipvo.XmlDocument) ||
					string.IsNullOrEmpty(ipvo.XmlData))
				{
					this._log.DebugFormat(
						"### TryLogXmlDataDivergence: encerrado sem validação. XmlDocument ou XmlData vazio. Arquivo {0}",
						ipvo != null ? ipvo.FileName : string.Empty);
					return;
				}

				string xmlDocument = uUtil.RemoveNamespaceFromXml(ipvo.XmlDocument);
				string xmlAuthorized = uUtil.RemoveNamespaceFromXml(ipvo.XmlAuthorized);
				string tipoTag = string.Empty;

				// The type is detected from the raw text after namespaces are removed. A document
				// with neither an "<NFe " nor a "<CTe " opening tag is not compared.
				if (xmlDocument.Contains("<NFe "))
					tipoTag = "infNFe";
				else if (xmlDocument.Contains("<CTe "))
					tipoTag = "infCte";

				if (string.IsNullOrEmpty(tipoTag))
				{
					this._log.DebugFormat(
						"### TryLogXmlDataDivergence: tag NFe/CTe não identificada no XML. Arquivo {0}",
						ipvo.FileName);
					return;
				}
				var xmlManipulation = new XmlManipulation();

				string xmlIdFromXml = xmlManipulation.TagSeekAttribute(xmlDocument, tipoTag, "Id");
				string numeroXml = string.Empty;

				if (tipoTag == "infNFe")
					numeroXml = xmlManipulation.TagSeek(xmlDocument, "nNF", "ide");
				else if (tipoTag == "infCte")
					numeroXml = xmlManipulation.TagSeek(xmlDocument, "nCT", "ide");

				string xmlDataIdTag = HelperXml.GetValueFromXmlDataAttribute(ipvo.XmlData, "IDE_ID");
				string xmlDataNumeroTag = HelperXml.GetValueFromXmlDataAttribute(ipvo.XmlData, "IDE_NNF");
				string chNFeAuthorized = HelperXml.GetTagValue(xmlAuthorized, "chNFe");
				if (string.IsNullOrEmpty(chNFeAuthorized))
					chNFeAuthorized = HelperXml.GetTagValue(xmlAuthorized, "chCTe");

				// An id divergence counts only when all three ids are present. The comparison
				// ignores case, so "A1", "a1" and "A1" produce no divergence.
				bool hasIdDivergence =
					!string.IsNullOrEmpty(xmlIdFromXml) &&
					!string.IsNullOrEmpty(xmlDataIdTag) &&
					!string.IsNullOrEmpty(chNFeAuthorized) &&
					(!xmlIdFromXml.Equals(xmlDataIdTag, StringComparison.OrdinalIgnoreCase) ||
					 !xmlIdFromXml.Equals(chNFeAuthorized, StringComparison.OrdinalIgnoreCase));

				bool hasNumberDivergence =
					!string.IsNullOrEmpty(numeroXml) &&
					!string.IsNullOrEmpty(xmlDataNumeroTag) &&
					!numeroXml.Equals(xmlDataNumeroTag, StringComparison.OrdinalIgnoreCase);

				// True when any id is empty. In that case the absence of divergence only means the
				// full comparison could not be made.
				bool missingKeyForComparison =
					string.IsNullOrEmpty(xmlIdFromXml) ||
					string.IsNullOrEmpty(xmlDataIdTag) ||
					string.IsNullOrEmpty(chNFeAuthorized);

				this._log.DebugFormat(
					"### TryLogXmlDataDivergence: chaves capturadas. Arquivo {0}, TipoTag {1}, XML_Id {2}, XmlData_IDE_ID {3}, Authorized_chNFe/chCTe {4}, NumeroXml {5}, XmlData_IDE_NNF {6}, HasIdDivergence {7}, HasNumberDivergence {8}, MissingKeyForComparison {9}",
					ipvo.FileName, tipoTag, xmlIdFromXml, xmlDataIdTag, chNFeAuthorized, numeroXml, xmlDataNumeroTag,
					hasIdDivergence, hasNumberDivergence, missingKeyForComparison);

				if (!hasIdDivergence && !hasNumberDivergence)
				{
					if (missingKeyForComparison)
					{
						this._log.DebugFormat(
							"### TryLogXmlDataDivergence: sem divergência formal, porém alguma chave ficou vazia e a comparação completa não foi possível. Arquivo {0}",
							ipvo.FileName);
					}
					else
					{
						this._log.DebugFormat(
							"### TryLogXmlDataDivergence: nenhuma divergência detectada. Arquivo {0}",
							ipvo.FileName);
					}
					return;
				}

				this._log.ErrorFormat(
					"Divergência entre XML e XmlData detectada antes da inserção no Cold (ColdManager). Arquivo {0}, Tabela {1}, ConnectionId {2}, ProcessId {3}, LogDocId {4}, TipoTag {5}, XML_Id {6}, XmlData_IDE_ID {7}, NumeroXml {8}, XmlData_IDE_NNF {9}, Authorized_chNFe {10}. Possíveis causas: XmlData gerado a partir de outro documento, reuso incorreto de buffers durante o processamento em lote ou arquivo de processo corrompido (separador [@begindata@] dentro do conteúdo).",
					ipvo.FileName,
					coldConnection != null ? coldConnection.tablename : string.Empty,
					coldConnection != null ? coldConnection.id : 0,
					ipvo.ProcessId,
					ipvo.LogDocId,
					tipoTag,
					xmlIdFromXml,
					xmlDataIdTag,
					numeroXml,
					xmlDataNumeroTag,
					chNFeAuthorized);
			}
			catch (Exception ex)
			{
				this._log.ErrorFormat(
					"### TryLogXmlDataDivergence: erro ao validar divergência de chaves. Arquivo {0}, ProcessId {1}, LogDocId {2}. Detalhes: {3}",
					ipvo != null ? ipvo.FileName : string.Empty,
					ipvo != null ? ipvo.ProcessId : 0,
					ipvo != null ? ipvo.LogDocId : 0,
					HelperXml.FormatExceptionMsg(ex));
			}
		}

		/// <summary>
		/// Checks each non-empty section in the order additional, authorized, XmlData, document,
		/// and returns false at the first one that is not well-formed. Empty sections are not
		/// checked.
		/// </summary>
		private bool ValidateXmls(InsertProcessVO ipvo)
		{
			Boolean valid = true;

			if (!String.IsNullOrEmpty(ipvo.XmlAdditional))
				valid = HelperXml.CheckWellFormedness(ipvo.XmlAdditional);

			if (!valid)
				return valid;

			if (!String.IsNullOrEmpty(ipvo.XmlAuthorized))
				valid = HelperXml.CheckWellFormedness(ipvo.XmlAuthorized);

			if (!valid)
				return valid;

			if (!String.IsNullOrEmpty(ipvo.XmlData))
				valid = HelperXml.CheckWellFormedness(ipvo.XmlData);

			if (!valid)
				return valid;

			if (!String.IsNullOrEmpty(ipvo.XmlDocument))
				valid = HelperXml.CheckWellFormedness(ipvo.XmlDocument);

			if (!valid)
				return valid;

			return valid;
		}

		/// <summary>
		/// A case-sensitive substring test that matches ISFILTERJOB anywhere in the XmlData text.
		/// </summary>
		private Boolean IsFilterJob(String xmlData)
		{
			return (xmlData.IndexOf("ISFILTERJOB") > -1);
		}

		/// <summary>
		/// Passes when the document is non-empty and either is a filter job or contains "&lt;"
		/// followed on the same line by "Signature". For example, "&lt;ds:Signature" matches,
		/// because "." in the regex does not cross newlines.
		/// </summary>
		private Boolean ValidateSignature(String xml, String xmlData)
		{
			return !string.IsNullOrEmpty(xml) &&
				(this.IsFilterJob(xmlData) ||
				new Regex("<.*Signature").IsMatch(xml));
		}

		/// <summary>
		/// Must run after the service call for the batch, because that call may add files to
		/// filesToUnprocess or the pending dictionary. A file is deleted only when it is in
		/// neither. The payload fields and FileName are then nulled, and the list is emptied for
		/// the next block.
		/// </summary>
		private void ClearToProcessData(List<InsertProcessVO> toProcess, IDictionary<String, String> filesToUnprocess)
		{
			foreach (InsertProcessVO ipvo in toProcess)
			{
				lock (_pendingLock)
				{
					// The pending key is built the same way as in the event and extra-document
					// handlers and in ProcessDocuments, so a pending entry reliably protects its
					// file from deletion.
					if (!filesToUnprocess.ContainsKey(ipvo.FileName) && (ColdManager.updateProcessPending == null || !ColdManager.updateProcessPending.ContainsKey(Path.Combine(ipvo.Directory, ipvo.FileName))))
					{
						File.Delete(ipvo.FileName);
					}
				}
				ipvo.XmlDocument = null;
				ipvo.XmlData = null;
				ipvo.XmlAuthorized = null;
				ipvo.XmlAdditional = null;
				ipvo.FileName = null;
				ipvo.XmlExtraDocs = null;
			}
			toProcess.Clear();
		}

		/// <summary>
		/// Moves a file into the dated unprocessed folder, creating that folder if needed. A file
		/// that no longer exists is skipped silently. Move errors are logged, and the file stays
		/// where it was.
		/// </summary>
		private void MoveToUnprocessedFile(String file)
		{
			if (!File.Exists(file))
				return;

			_log.DebugFormat("Movendo para unprocess o documento: {0}", file);

			String newFile = null;

			try
			{
				DateTime date = DateTime.Now.Date;
				String day = date.Day.ToString("D2"),
					 month = date.Month.ToString("D2"),
					 year = date.Year.ToString("D4");
				String tempPath = String.Format(ColdUnprocessedDirectory, _filePath + "\\", year, month, day);
				newFile = tempPath + Path.GetFileName(file);
				if (!Directory.Exists(tempPath))
					Directory.CreateDirectory(tempPath);

				// Evita duplicidade de arquivos. Se o existir um com o mesmo nome, acrescenta valor no nome do arquivo
				int fileCpt = 0;
				// The counter starts at 0 and rises until it finds a free name, so earlier
				// rejected copies are never overwritten.
				while (File.Exists(newFile))
				{
					newFile = String.Format(ColdUnprocessFileFormat, tempPath
											 , Path.GetFileNameWithoutExtension(file), fileCpt, Path.GetExtension(file));
					fileCpt++;
				}

				File.Move(file, newFile);
			}
			catch (Exception ex)
			{
				_log.ErrorFormat("Não foi possível mover o documento: {0} para {1}. Erro apresentado: {2}", file, newFile, HelperXml.FormatExceptionMsg(ex));
			}
		}

		/// <summary>
		/// Handles _extdoc files. Sections are [2] XmlData, [3] LogDocId and [4] ProcessId. Each
		/// file's forms are appended as FDF Document entries to the compressed EXTRADOCS column of
		/// the main record, and the merged XML is sent in blocks to InsertExtraDocumentInCold.
		/// </summary>
		private void ProcessExtraDocumentsFiles(List<InsertProcessVO> filesToProcess, ColdConnectionVO coldConnection, IDictionary<string, string> filesToUnprocess, IColdService coldService)
		{
			List<InsertProcessVO> toProcess = new List<InsertProcessVO>();

			foreach (InsertProcessVO ipvo in filesToProcess)
			{
				if (ipvo.KindEnum != InsertProcessEnum.ExtraDoc)
					continue;

				uIO.IsOpen(ipvo.FileName, _log);
				string fileData = File.ReadAllText(ipvo.FileName, Encoding.UTF8);
				string[] splittedFileData = fileData.Split(SplitFile, StringSplitOptions.None);

				// Verifica se o formato do arquivo é compatível com o esperado pelo Cold
				if (splittedFileData.Length < 5)
				{
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					_log.ErrorFormat("Não foi possível processar o arquivo: {0} pois o seu formato interno está incompatível com o esperado. O arquivo foi movido para a pasta de arquivos não processados", ipvo.FileName);
					continue;
				}

				try
				{
					ipvo.XmlData = splittedFileData[2];
					ipvo.LogDocId = Int64.Parse(splittedFileData[3]);
					ipvo.ProcessId = Int64.Parse(splittedFileData[4]);


					// The key comes from the first attribute present: the CTe event key and the
					// CTe return-event key have their prefix removed, and the NFe event key is
					// used as is. Otherwise the key is the fourth underscore-separated part of the
					// file name.
					if (ipvo.XmlData.Contains("DOCUMENTO_DOCUMENTO_EVENTO_CHCTE"))
					{
						ipvo.DocumentKey = HelperXml.GetValueFromXmlDataAttribute(ipvo.XmlData, "<attribute>DOCUMENTO_DOCUMENTO_EVENTO_CHCTE</attribute>").RemoveDocumentKeyPrefix();
					}
					else if (ipvo.XmlData.Contains("DOCUMENTO_DOCUMENTO_RETEVENTO_CHCTE"))
					{
						ipvo.DocumentKey = HelperXml.GetValueFromXmlDataAttribute(ipvo.XmlData, "<attribute>DOCUMENTO_DOCUMENTO_RETEVENTO_CHCTE</attribute>").RemoveDocumentKeyPrefix();
					}
					else if (ipvo.XmlData.Contains("DOCUMENTO_EVENTO_CHNFE"))
					{
						ipvo.DocumentKey = HelperXml.GetValueFromXmlDataAttribute(ipvo.XmlData, "<attribute>DOCUMENTO_EVENTO_CHNFE</attribute>");
					}
					else ipvo.DocumentKey = Path.GetFileName(ipvo.FileName).Split('_')[3];

					HelperXml.GetDocumentNumberFields(ipvo.DocumentKey, out var uf, out var modelo, out var serie, out var nNF, out var cNF);

					// The model read from the key chooses the prefix that GetDocumentOID expects:
					// 55 gets NFe, 57 gets CTe and 58 gets MDFe. Any other model leaves the key
					// unprefixed.
					if(modelo == "55") ipvo.DocumentKey = "NFe" + ipvo.DocumentKey;
					else if (modelo == "57") ipvo.DocumentKey = "CTe" + ipvo.DocumentKey;
					else if (modelo == "58") ipvo.DocumentKey = "MDFe" + ipvo.DocumentKey;
					

					long oid = coldService.GetDocumentOID(ipvo.DocumentKey, coldConnection.tablename);
					List<string> columnName = new List<string>();
					columnName.Add("EXTRADOCS");

					DataSet dsDocType = null;

					// Preservando codigo caso ja exista documento na lista
					bool checkDoc = true;

					// When an earlier file in the current batch has the same LogDocId, its merged
					// XML becomes the base. This lets several extra documents for one record build
					// on each other before a commit writes them.
					InsertProcessVO lastDoc = toProcess.Where(x => x.LogDocId == ipvo.LogDocId).LastOrDefault();

					string newXmlExtraDocs = lastDoc == null ? string.Empty : lastDoc.XmlExtraDocs;


					if (lastDoc == null)
					{
						dsDocType = coldService.GetColdRegisterValues(oid, columnName);

						// No row for the OID means the main record is not there yet. The file is
						// registered as pending instead of being merged.
						if (dsDocType == null || dsDocType.Tables == null || dsDocType.Tables[0] == null || dsDocType.Tables[0].Rows.Count == 0)
						{
							UpdatePending updatePending = new UpdatePending();
							updatePending.FullName = Path.Combine(ipvo.Directory, ipvo.FileName);
							lock (_pendingLock)
								ColdManager.updateProcessPending[updatePending.FullName] = updatePending;
							_log.ErrorFormat("Não foi encontrado o OID do documento {0}. O documento foi movido para a lista de pendências.", ipvo.FileName);
							checkDoc = false;
						}
						else
							newXmlExtraDocs = dsDocType.Tables[0].Rows[0][0].ToString();
					}

					if (checkDoc)
					{
						// Descomprimindo a string caso já esteja compactada.
						newXmlExtraDocs = Compression.DeCompress(newXmlExtraDocs);

						var xmlDataSplit = GetXmlDataSplitFromGroup(ipvo.XmlData);

						// An empty value starts a new ExtraDocuments root. A non-empty one
						// receives the new Document entries by replacing its closing tag with
						// those entries followed by a fresh closing tag.
						if (string.IsNullOrEmpty(newXmlExtraDocs))
						{
							var newExtraDoc = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
							newExtraDoc.Append("<ExtraDocuments>");

							foreach (var file in xmlDataSplit)
							{
								var formName = GetFormName(file);
								var fdfDataDoc = ConvertToFDF(file);
								newExtraDoc.Append("<Document>");
								newExtraDoc.AppendFormat("<FormName>{0}</FormName>", formName);
								newExtraDoc.AppendFormat("<FDF><![CDATA[{0}]]></FDF>", fdfDataDoc);
								newExtraDoc.Append("</Document>");
							}

							newExtraDoc.Append("</ExtraDocuments>");

							newXmlExtraDocs = newExtraDoc.ToString();
						}
						else
						{
							StringBuilder newExtraDoc = new StringBuilder();

							foreach (var file in xmlDataSplit)
							{
								var formName = GetFormName(file);
								var fdfDataDoc = ConvertToFDF(file);
								newExtraDoc.Append("<Document>");
								newExtraDoc.AppendFormat("<FormName>{0}</FormName>", formName);
								newExtraDoc.AppendFormat("<FDF><![CDATA[{0}]]></FDF>", fdfDataDoc);
								newExtraDoc.Append("</Document>");
							}

							newExtraDoc.Append("</ExtraDocuments>");
							newXmlExtraDocs = newXmlExtraDocs.Replace("</ExtraDocuments>", newExtraDoc.ToString());


						}

						ipvo.XmlExtraDocs = newXmlExtraDocs;

					}
				}
				catch (Exception ex)
				{
					_log.ErrorFormat("O documento {0} possui informações inválidas e será movido para a pasta de documentos não processados. Detalhes: {1}", ipvo.FileName, ex.Message);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					return;
				}

				if (String.IsNullOrEmpty(ipvo.XmlData))
				{
					_log.ErrorFormat("O documento: {0} não contém o xmlData. O documento foi movido para a pasta de documentos não processados", ipvo.FileName);
					filesToUnprocess[ipvo.FileName] = ipvo.FileName;
					continue;
				}

				toProcess.Add(ipvo);

				if (toProcess.Count == this._commitBlock)
				{
					lock (_pendingLock)
						coldService.InsertExtraDocumentInCold(coldConnection, toProcess, filesToUnprocess, ColdManager.updateProcessPending, false);
					ClearToProcessData(toProcess, filesToUnprocess);
				}

				// Limpeza
				var str = fileData;
				str = null;
				Array.Clear(splittedFileData, 0, splittedFileData.Length);
				splittedFileData = null;
			}
			//Commit
			if (toProcess.Count > 0)
			{
				lock (_pendingLock)
					coldService.InsertExtraDocumentInCold(coldConnection, toProcess, filesToUnprocess, ColdManager.updateProcessPending, false);
				ClearToProcessData(toProcess, filesToUnprocess);
			}
		}

		/// <summary>
		/// Returns one XmlDataFile string per Formulary found under each Groups element, keeping
		/// that group's opening tag and attributes. For example, a Groups element with two
		/// Formulary children yields two strings.
		/// </summary>
		private List<String> GetXmlDataSplitFromGroup(String xmlData)
		{
			var returnList = new List<string>();

			XDocument xmlDataDocument = XDocument.Parse(xmlData);


			var pageGroupFormularies = xmlDataDocument.FindElements("Groups");

			// PageGroup is used to paginate forms, normally contains a single formulary. in some cases can contain more than 
			// one formulary. therefore we split each formulary inside pagegroup.
			foreach (var pageGroup in pageGroupFormularies)
			{
				string groupXml = pageGroup.ToString();
				// Takes the Groups opening tag text up to its first ">", so the attributes travel
				// with every split formulary.
				var pageGroupTagProperties = groupXml.Substring(0, groupXml.IndexOf('>') + 1);

				var groupFormularyList = pageGroup.FindChildren("Formulary");

				foreach (var singleFormulary in groupFormularyList)
				{
					var xmlDataToFormulary = new StringBuilder();
					xmlDataToFormulary.Append(@"<?xml version=""1.0"" encoding=""UTF-8""?><XMLDataFile>");
					xmlDataToFormulary.Append(pageGroupTagProperties);
					xmlDataToFormulary.Append(singleFormulary.ToString());
					xmlDataToFormulary.Append(@"</Groups></XMLDataFile>");
					returnList.Add(xmlDataToFormulary.ToString());
				}
			}

			return returnList;
		}

		/// <summary>
		/// Reads the Form element's name attribute only when the exact text "&lt;Form name=" is
		/// present. Otherwise it returns an empty string.
		/// </summary>
		private string GetFormName(string xmlData)
		{
			string formName;

			if (xmlData.IndexOf("<Form name=") != -1)
			{
				XmlManipulation xmlManipulation = new XmlManipulation(xmlData);
				formName = xmlManipulation.TagSeekAttribute(xmlData, "Form", "name");
			}
			else formName = string.Empty;

			return formName;
		}

		/// <summary>
		/// Builds FDF 1.2 text from one split XmlData document. Manual fields come from the
		/// registers in XMLBody and are written first, and automatic fields from XMLHead are
		/// appended after them inside the same Fields array.
		/// </summary>
		private string ConvertToFDF(string xmlDataDocument)
		{	
			XmlDocument docxml = new XmlDocument();
			docxml.LoadXml(xmlDataDocument);
			XmlElement docroot1 = docxml.DocumentElement;

			 StringBuilder fdfReturn = new StringBuilder();
			fdfReturn.Append("%FDF-1.2 \n 1 0 obj <</FDF<</Fields[");

			string automaticFieldsValues = String.Empty;

			foreach (XmlNode nodeGrp in docroot1.ChildNodes)
			{
				if (nodeGrp.Name == "Groups")
				{
					foreach (XmlNode nodeFrm in nodeGrp)
					{
						if (nodeFrm.Name == "Formulary")
						{
							automaticFieldsValues += GetAutomaticFields(nodeFrm);
							foreach (XmlNode node in nodeFrm.ChildNodes)
							{
								// parse campos manuais
								if (node.Name == "XMLBody")
								{
									foreach (XmlNode node2 in node.ChildNodes)
									{
										if (node2.Name == "register")
										{
											fdfReturn.Append(GetFDFField(node2));
										}
									}
									// Only the first XMLBody is read.
									break;
								}
							}
						}
						// Only the first child of the first Groups element is examined.
						// GetXmlDataSplitFromGroup produces exactly one Formulary there.
						break;
					}
					break;
				}
			}
			// parse campos automaticos
			if (!String.IsNullOrEmpty(automaticFieldsValues)) fdfReturn.Append(automaticFieldsValues);
			fdfReturn.Append("]>> >>\n endobj \n trailer \n << /Root 1 0 R >> \n %%EOF");
			string result = fdfReturn.ToString();
			fdfReturn = null;
			return result;
		}

		/// <summary>
		/// Examines only the first child of the Formulary. If that child is XMLHead, registers are
		/// collected from each Form's first AutomaticFields element.
		/// </summary>
		private string GetAutomaticFields(XmlNode node)
		{
			string returnResult = string.Empty;

			foreach (XmlNode node1 in node.ChildNodes)
			{
				if (node1.Name == "XMLHead")
				{
					foreach (XmlNode node2 in node1.ChildNodes)
					{
						if (node2.Name == "Form")
						{
							// parse campos automaticos 
							foreach (XmlNode nodeAut in node2.ChildNodes)
							{
								if (nodeAut.Name == "AutomaticFields")
								{
									foreach (XmlNode nodeReg in nodeAut.ChildNodes)
									{
										if (nodeReg.Name == "register")
										{
											returnResult += GetFDFField(nodeReg);
										}
									}
									break;
								}
							}
						}
					}
				}
				break;
			}
			return returnResult;
		}

		/// <summary>
		/// Turns one register into an FDF field "&lt;&lt; /T(name) /V(value) &gt;&gt;". Barcode
		/// datatypes convert the value through BarcodeWrapper first, and QRCODE and LOGOTIPO
		/// produce no field at all.
		/// </summary>
		private string GetFDFField(XmlNode register)
		{
			string attribute = string.Empty,
				   value = string.Empty,
				   datatype = string.Empty;
			foreach (XmlNode node3 in register.ChildNodes)
			{
				switch (node3.Name)
				{
					case "attribute":
						attribute = node3.FirstChild.Value;
						break;
					case "value":
						// A value element with no content yields an empty value instead of
						// failing.
						value = node3.HasChildNodes ? node3.FirstChild.Value : "";
						break;
					case "datatype":
						datatype = node3.FirstChild.Value;
						break;
				}
			}
			switch (datatype)
			{
				case "CB_128A":
					value = BarcodeWrapper.Code128A(value);
					break;

				case "CB_128B":
					value = BarcodeWrapper.Code128B(value);
					break;
				case "CB_128C":
					value = BarcodeWrapper.Code128C(value);
					break;
				case "CB_3-9":
					value = BarcodeWrapper.Code39(value);
					break;
				case "CB_2-5":
					value = BarcodeWrapper.Code25(value);
					break;
				case "QRCODE":
					return string.Empty;
				case "LOGOTIPO":
					return string.Empty;

			}

			return "<< /T(" + attribute + ") /V(" + formateFdfValue(GetCodeValue(attribute, value)) + ") >>";
		}
		/// <summary>
		/// Backslashes are doubled before parentheses and angle brackets are escaped, so the escape
		/// characters added next are not doubled again. For example, a(b) becomes a\(b\), and
		/// "&amp;amp;" becomes "&amp;". Newlines are removed.
		/// </summary>
		private string formateFdfValue(string value)
		{
			value = value.Replace("&amp;", "&");
			value = value.Replace(@"\", @"\\");
			value = value.Replace(")", "\\)").Replace("(", "\\(");
			value = value.Replace("\n", "");
			value = value.Replace(">", "\\>");
			value = value.Replace("<", "\\<");
			return value;
		}

		/// <summary>
		/// The result depends only on the value and is HelperXml.MakeCanonical applied to it.
		/// </summary>
		private string GetCodeValue(string attributeName, string value)
		{
			String canonicalValue = value;
			int position = attributeName.IndexOf(".");
			if (position != -1)
			{
				attributeName = attributeName.Substring(0, position);
			}

			return HelperXml.MakeCanonical(canonicalValue);
		}

		/// <summary>
		/// A TpEvento of one or two digits is kept. A longer one, such as 123456, is replaced by
		/// the event type derived from the event XML, whose enum value comes from GetHashCode. The
		/// file text is read only for the debug log.
		/// </summary>
		private int ValidateEventType(InsertProcessVO ipvo)
		{
			String tpEvento = ipvo.TpEvento.ToString();
			if (tpEvento.Length <= 2)
				return ipvo.TpEvento;

			String xmlValue = File.ReadAllText(ipvo.FileName, Encoding.UTF8);
			_log.Debug(String.Format("TpEvento inválido ({0}). Fazendo a leitura do xml do arquivo: {1}", tpEvento, xmlValue));
			return JalvaTec.eForms.Services.Business.Events.EventsHelper.GetEventTypeByProcessType(JalvaTec.eForms.Services.Business.Events.EventsHelper.GetSpecificEventProcessType(ipvo.XmlDocument)).GetHashCode();
		}

		/// <summary>
		/// A failed move is logged and the file stays in the root folder, so the organizer picks it
		/// up again on a later run.
		/// </summary>
		private void MoveToProcessDirectory(String file, String directory)
		{
			if (!File.Exists(file))
				return;

			String newFile = null;
			try
			{
				newFile = Path.Combine(directory, Path.GetFileName(file));
				if (!Directory.Exists(directory))
					Directory.CreateDirectory(directory);

				File.Move(file, newFile);
			}
			catch (Exception ex)
			{
				_log.ErrorFormat("Não foi possível mover o documento: {0} para {1}. Erro apresentado: {2}", file, newFile, ex.Message);
				_log.Info(ex.StackTrace);
			}
		}

		/// <summary>
		/// With AlwaysExecute the window is always open. Otherwise, before the window has started,
		/// it opens only during the minute matching TimeStart's hour and minute. For example, with
		/// TimeStart 22:00 and ExecutionTime 180, it opens at 22:00, is still open at 00:30 (150
		/// minutes elapsed), and closes at 01:00. A service started at 22:05 waits until the next
		/// day.
		/// </summary>
		private bool AllowStartProcess()
		{
			// Valida se pode inserir por tempo contínuo
			if (GeneralSettings.Instance.ColdConfig.AlwaysExecute)
			{
				return true;
			}

			TimeSpan timeNow = DateTime.Now.TimeOfDay;

			if (!this._dailyExecutionStarted)
			{
				// Verifica se as horas são iguais e aciona a thread
				if (GeneralSettings.Instance.ColdConfig.TimeStart.Hours == timeNow.Hours &&
					GeneralSettings.Instance.ColdConfig.TimeStart.Minutes == timeNow.Minutes)
				{
					this._dailyExecutionStarted = true;
					return true;
				}
			}
			else
			{
				// Obtém a diferença de tempo
				timeNow = this.TimeSinceStart();
				// Se a diferença for maior ou igual ao tempo de execução, deve interromper a thread
				if (timeNow.TotalMinutes >= GeneralSettings.Instance.ColdConfig.ExecutionTime)
				{
					// Clearing the flag makes the next call wait again for the TimeStart minute,
					// so the window reopens the following day.
					this._dailyExecutionStarted = false;
					return false;
				}
				// Caso contrario deve continuar
				return true;
			}
			return false;
		}

		/// <summary>
		/// With AlwaysExecute it never finishes. Otherwise it reports true, and clears the started
		/// flag, once TimeSinceStart reaches ExecutionTime minutes. For example, with TimeStart
		/// 08:00 and 60 minutes, it is finished at 09:00, and at 07:00 the elapsed value is -60,
		/// which is not finished.
		/// </summary>
		private bool ExecutionTimeFinished()
		{
			// Valida se pode inserir por tempo contínuo
			if (GeneralSettings.Instance.ColdConfig.AlwaysExecute)
				return false;

			// Before TimeStart the difference is negative, which counts as not finished.
			TimeSpan timeNow = this.TimeSinceStart();
			if (timeNow.TotalMinutes >= GeneralSettings.Instance.ColdConfig.ExecutionTime)
			{
				this._dailyExecutionStarted = false;
				return true;
			}
			else
				return false;
		}

		// The time since TimeStart. After midnight, a window that runs past midnight counts from the
		// previous day's TimeStart.
		private TimeSpan TimeSinceStart()
		{
			TimeSpan elapsed = DateTime.Now.TimeOfDay.Subtract(GeneralSettings.Instance.ColdConfig.TimeStart);
			// The day is added only when the window crosses midnight. For example, with TimeStart
			// 23:00 and ExecutionTime 120, the sum is 1500 minutes, which is more than 1440, so at
			// 00:30 the value -22:30 becomes 1:30.
			if (elapsed < TimeSpan.Zero && GeneralSettings.Instance.ColdConfig.TimeStart.TotalMinutes + GeneralSettings.Instance.ColdConfig.ExecutionTime > TimeSpan.FromDays(1).TotalMinutes)
				elapsed = elapsed.Add(TimeSpan.FromDays(1));
			return elapsed;
		}

		public void Stop()
		{
			// Only lowers the flag. Each loop ends after its current iteration, which may include
			// a sleep of up to a minute, and the background threads are not joined.
			this._executing = false;
		}

		/// <summary>
		/// Works on a snapshot taken under the lock so the service calls can keep changing the
		/// dictionary. Each entry whose LastTryProcess plus 30 minutes is earlier than now has its
		/// folder queued (unless already queued) and is then removed from the dictionary.
		/// </summary>
		private void LoadPendingProcess(Queue processQueue)
		{
			var toRemove = new List<UpdatePending>();
			List<UpdatePending> pending;
			lock (_pendingLock)
				pending = new List<UpdatePending>(ColdManager.updateProcessPending.Values);
			foreach (var process in pending)
			{
				DateTime processTime = process.LastTryProcess;
				processTime = processTime.AddMinutes(30);
				DateTime timeNow = DateTime.Now;
				if (processTime.CompareTo(timeNow) == -1)
				{
					string dirname = Path.GetDirectoryName(process.FullName);
					// Queue.Contains compares the path strings, so a folder already waiting in the
					// queue is not queued twice.
					if (!processQueue.Contains(dirname))
						processQueue.Enqueue(dirname);
					toRemove.Add(process);
				}
			}

			if (toRemove.Count > 0)
			{
				for (int i = 0, length = toRemove.Count; i < length; i++)
				{
					UpdatePending process = toRemove[i];
					lock (_pendingLock)
						ColdManager.updateProcessPending.Remove(process.FullName);
					process.FullName = null;
					process = null;
				}
			}
			toRemove.Clear();
			toRemove = null;
		}
	}
}
