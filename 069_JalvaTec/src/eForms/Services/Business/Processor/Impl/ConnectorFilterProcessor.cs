/*
 * Partial class extending the framework filter processor, holding contingency-series and printer
 * services fetched from the connector service factory, plus error-related state for its
 * processing.
 */
using log4net;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using JalvaTec.eFormsMessages;
using JalvaTec.Framework;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Business.Processor;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.eForms.Services.Business.ContingencySeries;
using JalvaTec.Util;
using JalvaTec.eForms.Utilities;

namespace JalvaTec.eForms.Services.Business.Processor.Impl {
	public partial class ConnectorFilterProcessor : JalvaTec.Services.Business.Processor.Impl.FilterProcessor {

		private string _inputFileName;
		/// <summary>
		/// Field initializers run before the base constructor, so both services are fetched from
		/// the factory singleton on each instantiation; a non-null result of another type makes the
		/// cast throw.
		/// </summary>
		private IContingencySeriesService _contingencySeriesService = (IContingencySeriesService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.ContingencySeries);
		private JalvaTec.Services.Business.Printer.IPrinterService printService = (IPrinterService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Printer);
		private Messages _checkFileContentError = JalvaTec.eFormsMessages.Messages.CHECK_FILE_CONTENT_ERROR;
		private ProcessorEnum _errorIntegrationProcessType = ProcessorEnum.Empty;

		/// <summary>
		/// The processorVO is passed unchanged to the base filter processor.
		/// </summary>
		public ConnectorFilterProcessor(ProcessorVO processorVO) : base(processorVO) {
		}
	}
}
