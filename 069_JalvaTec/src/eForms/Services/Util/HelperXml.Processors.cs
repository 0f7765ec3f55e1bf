using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Services.Business.Processor.Core;
using log4net;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Processor helpers of HelperXml: the documents of a lot loaded on demand and released after use
    /// (a processor's failure is logged by HelperXml.LogException in HelperXml.Queue.cs).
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

        public static void FreeMemory(List<ProcessorVO> processors)
        {
            if (!RegConfig.Instance.ShortMemory || processors == null) return;

            foreach (ProcessorVO p in processors)
            {
                p.ExtraDoc = null;
                p.eXml = null;
                p.eAutXml = null;
                p.XmlData = null;
            }
        }
    }
}
