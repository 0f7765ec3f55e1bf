using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Services.Business.Processor.Core;
using log4net;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Processor helpers of HelperXml: the documents of a lot loaded on demand, released after use,
    /// and a processor's failure logged with the document it was working on.
    /// </summary>
    public static partial class HelperXml
    {
        /// <summary>
        /// Loads the documents (and their extra documents) of the lot's processors from the
        /// database when they were not kept in memory (ShortMemory), one query for the lot.
        /// </summary>
        public static void FillXmlDocuments(ProcessorVO lotProcessor, List<IProcessor> processorList)
        {
            if (processorList == null || processorList.Count == 0 || !string.IsNullOrEmpty(processorList[0].ProcessorData.eXml)) return;

            string ids = "(" + string.Join(",", processorList.Select(p => p.ProcessorData.ProcessID.ToString())) + ")";
            var pending = lotProcessor.ProcessService.GetPendingReceptionProcess(ids, false).ToDictionary(x => x.ProcessID);

            foreach (IProcessor proc in processorList)
            {
                if (!pending.TryGetValue(proc.ProcessorData.ProcessID, out var process)) continue;
                proc.ProcessorData.eXml = process.Document;
                proc.ProcessorData.ExtraDoc = string.IsNullOrEmpty(process.ExtraDoc) ? null : process.ExtraDoc;
            }
        }

        /// <summary>
        /// With ShortMemory on, drops the documents the processors hold once the lot is done.
        /// </summary>
        public static void FreeMemory(List<IProcessor> processors)
        {
            if (!RegConfig.Instance.ShortMemory || processors == null) return;

            foreach (IProcessor p in processors)
            {
                p.ProcessorData.ExtraDoc = null;
                p.ProcessorData.eXml = null;
                p.ProcessorData.eAutXml = null;
                p.ProcessorData.XmlData = null;
            }
        }

        /// <summary>
        /// Logs a processor's failure with its name, process and document key.
        /// </summary>
        public static void LogException(IProcessor processor, Exception ex, ILog log, string source = null)
        {
            ProcessorVO data = processor?.ProcessorData;
            log.ErrorFormat("{0}Erro no processador {1} (processo {2}, documento {3}). Detalhes: {4}",
                string.IsNullOrEmpty(source) ? string.Empty : source + " - ", processor?.Name, data?.ProcessID, data?.DocumentKey, FormatExceptionMsg(ex));
        }
    }
}
