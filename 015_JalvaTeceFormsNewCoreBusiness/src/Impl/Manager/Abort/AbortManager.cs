using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Abort;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Abort
{
	/// <summary>
	/// Responsável por efetuar abortamento de documentáto.
	/// É utilizada a implementação abstrata para pegar os métodos de interface comuns entre os tipos de documentos
	/// </summary>
	[ExcludeFromCodeCoverage]
	public abstract class AbortManager : IAbortManager
	{
		protected IIntegrationHelper _integrationHelper = null;
		protected IProcessorHelper _processorHelper = null;
		protected IServicesPool _pool = null;
		protected IDatabaseAccessFacade _databaseAccessFacade = null;
		protected IContingencyHelper _contingencyHelper = null;

		/// <summary>
		/// Método para efetuar o abortamento(Criar um evento de cancelamento ou um registro negativo<NR>)
		/// </summary>
		/// <param name="processor">Processador a ser realizado o abortamento</param>
		/// <param name="processorType">Tipo do processador que será criado(Em caso de substituição)</param>
		/// <returns>Sucesso ou fracasso na operação</returns>
		public abstract bool Abort(IProcessor processor, ProcessorEnum processorType);

		#region Métodos utilitários

		/// <summary>
		/// Criar processo de integração
		/// </summary>
		/// <param name="processor">Processador a ser criado o processo de integração</param>
		/// <param name="procType">Tipo de processo a ser criado</param>
		/// <param name="abort">Indicador se é um abortamento</param>
		protected void CreateERPIntegrationProcess(IProcessorDTO processor, ProcessorEnum procType, bool abort)
		{
			ProcessorEnum integrationProcessType;

			if (abort)
				integrationProcessType = procType.IsEqualsAny(ProcessorEnum.NOT_REJECTION, ProcessorEnum.NDDCONNECT_CANCEL, ProcessorEnum.REJECTION_BY_THE_TAXPAYER)
					? ProcessorEnum.NOT_ABORT_REJECTION : ProcessorEnum.NOT_ABORT;
			else
				integrationProcessType = ProcessorEnum.INTEGRATION_PROCESS_TYPE_SEND_AUTHORIZATION;

			// se é um cte, e existe uma contingência o aborto deve ir para que a integração seja com um novo status
			if (processor.TorrelioJob is TorrelioCteJobVO && _contingencyHelper.ShouldAwaitAuthorizationOrForbidden(processor.TorrelioJob as TorrelioCteJobVO) && _contingencyHelper.HasOtherContingency(processor.DocumentKey, processor.TorrelioJob as TorrelioCteJobVO)
				&& abort)
			{
				if (!_databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.HasProcess(processor.LogDocID, integrationProcessType, ProcessStatusEnum.AwaitingAuthorizationOrForbidden)))
					_integrationHelper.CreateIntegrationProcess(processor, integrationProcessType, null, ProcessStatusEnum.AwaitingAuthorizationOrForbidden);
			}
			else
			{
				_integrationHelper.CreateIntegrationProcess(processor, integrationProcessType, null);
			}
		}

		/// <summary>
		/// Criar novos processadores
		/// </summary>
		/// <param name="baseProcessor">Processador base utilizado para</param>
		/// <param name="xml">Xml do documento</param>
		/// <param name="kind">Tipo de processador a ser criado</param>
		protected void CreateNewProcessors(IProcessor baseProcessor, string xml, ProcessorEnum kind)
		{
			var processorDTO = (ProcessorDTO)_processorHelper.GetProcessorDTO(baseProcessor);
			processorDTO.eXml = xml;
			// The new process starts with no authorization XML; only the document XML is carried
			// over.
			processorDTO.eAutXml = string.Empty;
			processorDTO.ProcessType = kind;
			var newProcess = _processorHelper.GetProcessVO(baseProcessor.ProcessorData.TorrelioJob.TorrelioLinkComponent.OutputConnection, processorDTO.ProcessType, processorDTO);
			var processData = new ProcessDataVO(baseProcessor.ProcessorData.TorrelioJob.JobConfigXmlObject.Fields.EncodeCompressType);
			processData.RetXml = processorDTO.eAutXml;
			processData.DocumentLegacy = processorDTO.eXml;
			processData.ProcessFileName = processorDTO.InputFileName;

			// The data row is created first, so the process is saved with its generated
			// ProcessData.
			newProcess.ProcessData = _databaseAccessFacade.InvokeSingleMethod<ProcessDataVO>(() => (ProcessDataVO)_pool.ProcessDataService.Create(processData));
			_databaseAccessFacade.InvokeSingleMethod<ProcessVO>(() => _pool.ProcessService.Create(newProcess));

			// The DTO gets the new ids before the processor is built from it.
			processorDTO.ProcessID = newProcess.Id;
			processorDTO.ProcessDataID = newProcess.ProcessDataId;

			var dto = _processorHelper.GetSpecificProcessor(kind, processorDTO, null, processorDTO.ConnectionID);
			var newCall = (IProcessor)SpringContextManager.Instance.GetObject(Constants.SpringObjectsConstants.GetProcessorNameByType(kind, newProcess.Job), new object[] { dto });

			// The new processor goes to the CanInu queue of the base processor's queue manager.
			baseProcessor.ProcessorData.QueueManager.CanInuQueue.Enqueue(newCall);
		}
		#endregion
	}
}
