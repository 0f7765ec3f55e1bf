/*
 * Base for input managers: Start loads the input connections and then reads files.
 * SaveRegistryProcess turns one file's content into a process data row and a process row, so later
 * work reads from the database instead of the file. Subclasses supply the loading, reading and
 * liveness checks.
 */
using log4net;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.ProcessData;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using System;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract
{
	[ExcludeFromCodeCoverage]
	public abstract class AbstractInputManager
	{
		protected log4net.ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.ManagementLog);
		protected IDatabaseAccessFacade _databaseAccessFacade = null;
		protected DateTime DatabaseReaderCacheTime = DateTime.Now;

		protected abstract void LoadInputConnections();
		protected abstract void ReadFiles();
		protected abstract bool ServiceInstanceIsAlive();

		protected void Start()
		{
			LoadInputConnections();
			ReadFiles();
		}

		/// <summary>
		/// Salva o registro no banco de dados para que o sistema possa pegar os registros do
		/// banco ao invés de usar a leitura de arquivos
		/// </summary>
		protected ProcessVO SaveRegistryProcess(string fileContent, string inputFileName, TorrelioJobVO job, OutputConnectionVO outputConnection)
		{
			var process = new ProcessVO();
			var processData = new ProcessDataVO(job.JobConfigXmlObject.Fields.EncodeCompressType);
			// The services are resolved from the Spring context by name on every call rather than
			// injected.
			IProcessService processService = (IProcessService)SpringContextManager.Instance.GetObject("ProcessService");
			IProcessDataService processDataService = (IProcessDataService)SpringContextManager.Instance.GetObject("ProcessDataService");

			try
			{
				process.Connection = outputConnection;
				process.Job = job;
				process.ProcessData = processData;
				// A file name containing "-ped-evt." becomes an EVENTO process and any other name
				// becomes VENDA; each starts as NotProcessed.
				process.Kind = inputFileName.Contains("-ped-evt.") ? ProcessorEnum.EVENTO : ProcessorEnum.VENDA;
				process.ProcessStatus = ProcessStatusEnum.NotProcessed;
				processData.ProcessFileName = inputFileName;

				// Content starting with either of these two markers is stored as given; anything
				// else is compressed with processData.Encoding, which is built from the job's
				// EncodeCompressType.
				if (!fileContent.StartsWith("Qlpo") && !fileContent.StartsWith("{0}Qlpo"))
				{
					_log.DebugFormat("Compactando arquivo: {0}", inputFileName);
					processData.DocumentLegacy = CompressionHelper.Compress(fileContent, processData.Encoding);
					_log.DebugFormat("Arquivo: {0} compactado", inputFileName);
				}
				else
					processData.DocumentLegacy = fileContent;

				_log.DebugFormat("Inserindo na tabela de processos o arquivo: {0}", inputFileName);
				// Process data is created first, so the process row that references it is saved
				// after it.
				_databaseAccessFacade.InvokeSingleMethod<ProcessDataVO>(() => processDataService.Create(processData));
				_databaseAccessFacade.InvokeSingleMethod<ProcessVO>(() => processService.Create(process));
				_log.DebugFormat("Arquivo: {0} inserido com sucesso", inputFileName);

			}
			catch (Exception ex)
			{
				// Errors are only logged: the process is still returned, and the caller cannot
				// tell from the result whether either row was saved.
				_log.ErrorFormat("Erro importando arquivo {0} para base de processamento. Detalhes: {1}", inputFileName, ExceptionHelper.FormatExceptionMsg(ex));
			}

			return process;
		}
	}
}
