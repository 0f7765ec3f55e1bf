/*
 * Builds one log line from a processor and an exception, then routes it by exception type. The
 * three short overloads only fill in defaults, the default event-log source and a false enqueue
 * flag, and forward to the five-argument overload. There the enqueue flag and the exception type
 * pick the message template. The job fields come from the processor's data, or stay at 0 and empty
 * when that data is missing. The log level, the Recovery call and the event-log write depend on
 * the exception type alone.
 */
using System;
using log4net;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Util;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// The queue-error logging the Connector's queues and threads call on HelperXml, as the CT-e engine (015) has it in
    /// its QueueHelper: an EFormsException is logged as an error and hands the processor to its Recovery; any other
    /// exception is logged as fatal and written to the event log under the given source.
    /// </summary>
    public static partial class HelperXml
    {
        public static void LogException(IProcessor processor, Exception e, ILog log, Boolean enqueueError)
        {
            LogException(processor, e, log, "JalvaTec Connector Service", enqueueError);
        }

        public static void LogException(IProcessor processor, Exception e, ILog log)
        {
            LogException(processor, e, log, "JalvaTec Connector Service", false);
        }

        public static void LogException(IProcessor processor, Exception e, ILog log, String sourceApplication)
        {
            LogException(processor, e, log, sourceApplication, false);
        }

        /// <summary>
        /// e must not be null, because its Message, Source and StackTrace are read without a check,
        /// while processor may be null.
        /// </summary>
        public static void LogException(IProcessor processor, Exception e, ILog log, String sourceApplication, Boolean enqueueError)
        {
            string errorMessage;

            // The enqueue flag outranks the exception type only for the wording. An
            // EFormsException logged with enqueueError true still goes to Error and Recovery
            // below.
            if (enqueueError)
                errorMessage = "Erro enfileirando o processo: {0} - {1}, Job: {2}, Documento: {3}, Mensagem: {4}, SOURCE: {5}, STACKTRACE: {6}";
            else if (e is EFormsException)
                errorMessage = "Erro de execução no processo: {0} - {1}, Job: {2}, Documento: {3}, Mensagem: {4}, SOURCE: {5}, STACKTRACE: {6}";
            else
                errorMessage = "Erro não tratado na execução do processo: {0} - {1}, Job: {2}, Documento: {3}, Mensagem: {4}, SOURCE: {5}, STACKTRACE: {6}";

            long jobID = 0;
            string jobName = String.Empty;
            string fileName = String.Empty;

            if (processor != null && processor.ProcessorData != null)
            {
                jobID = processor.ProcessorData.ProcessID;
                jobName = processor.ProcessorData.TorrelioJob.jobName;
                fileName = processor.ProcessorData.InputFileName;
            }
            string processName = processor != null ? processor.Name : String.Empty;
            string errorSource = String.IsNullOrEmpty(e.Source) ? "" : e.Source;
            string errorStackTrace = String.IsNullOrEmpty(e.StackTrace) ? "" : e.StackTrace;

            // Fills the seven placeholders in order; with no processor the line starts with job 0
            // and empty names, as in "0 - , Job: , Documento: ".
            errorMessage = String.Format(errorMessage, new object[] { jobID, processName, jobName, fileName, e.Message, errorSource, errorStackTrace });

            if (e is EFormsException)
            {
                log.Error(errorMessage, e);

                // Recovery runs only when a processor exists; with a null processor the error is
                // just logged.
                if (processor != null)
                    processor.Recovery(e);
            }
            else
            {
                log.Fatal(errorMessage, e);

                // The fatal path calls no Recovery, and the exception goes to the event log under
                // sourceApplication instead.
                uUtil.WriteExceptionOnEventViewer(e, sourceApplication);
            }
        }
    }
}
