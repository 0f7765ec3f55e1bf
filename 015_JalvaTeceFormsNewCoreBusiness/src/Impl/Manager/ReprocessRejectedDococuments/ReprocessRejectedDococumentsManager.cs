/*
 * Builds the processor used to reprocess a rejected document. CreateSpecificProcessor copies a
 * stored process's XML, return XML, extra document, ids, document key, file name and output
 * connection into a ProcessorDTO. It passes that DTO, with the process kind, to the processor
 * helper to get a kind-specific processor.
 */
namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.ReprocessRejectedDococuments
{
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
    using JalvaTec.eForms.New.Core.Business.Model.Enum;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Executor;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
    using JalvaTec.eForms.New.Core.Business.Util;
    using JalvaTec.eForms.New.Core.VO;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
    using JalvaTec.eForms.New.Core.Business.Impl.Cache;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
    using JalvaTec.eForms.New.Core.Business.DTO;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;

    public partial class ReprocessRejectedDococumentsManager : IThreadManager
    {
        /// <summary>
        /// All four collaborators start as null and are called without checks, so each must be
        /// assigned before any method that uses it runs.
        /// </summary>
        private IDatabaseAccessFacade _databaseAccessFacade = null;
        private IProcessorHelper _processorHelper = null;
        private IXmlHelper _xmlHelper = null;
        private IServicesPool _pool = null;

        private IProcessorDTO CreateSpecificProcessor(ProcessVO baseProcess, TorrelioJobVO job)
        {
            ProcessorDTO processorDto = new ProcessorDTO();            
            processorDto.eAutXml = baseProcess.ProcessData.RetXml;
            processorDto.eXml = baseProcess.ProcessData.DocumentLegacy;
            processorDto.ExtraDoc = baseProcess.ProcessData.ExtraDoc;
            // The legacy XML is replaced by its character-replaced form before the document number
            // is read, so GetIdentifyRegister sees the replaced XML.
            processorDto.eXml = _xmlHelper.ReplaceCharactersInXML(processorDto.eXml);
            processorDto.OutputConnection = job.TorrelioLinkComponent.OutputConnection;
            processorDto.ProcessID = baseProcess.Id;
            processorDto.ProcessDataID = baseProcess.ProcessData.Id;
            processorDto.DocumentKey = baseProcess.LogDocument.DocumentKey;
            processorDto.DocumentNumber = _xmlHelper.GetIdentifyRegister(processorDto.eXml, true).Value;
            processorDto.TorrelioJob = job;
            processorDto.InputFileName = baseProcess.ProcessData.ProcessFileName;
            processorDto.RegistryProcessID = baseProcess.RegistryProcess.Id;
            processorDto.LogDocID = baseProcess.LogDocument.Id;
            // Without a printer, PrinterId keeps the DTO's default value.
            if (baseProcess.Printer != null)
                processorDto.PrinterId = baseProcess.Printer.Id;

            return _processorHelper.GetSpecificProcessor(baseProcess.Kind, processorDto, null, -1);
        }
    }
}
