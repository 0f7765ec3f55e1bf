using System;
using log4net;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Util;

namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    public class QueueHelper
    {
        /// <summary>
        /// Loga uma exceção ocorrida em uma fila de execução
        /// </summary>
        /// <param name="processor"></param>
        /// <param name="e"></param>
        /// <param name="log"></param>
        public static void LogException(IProcessor processor, Exception e, ILog log, Boolean enqueueError)
        {
            // The overloads without a source name use "JalvaTec Connector Service" for the event
            // log, and the ones without the flag treat the error as not an enqueue error.
            LogException(processor, e, log, "JalvaTec Connector Service", enqueueError);
        }

        /// <summary>
        /// Loga uma exceção ocorrida em uma fila de execução
        /// </summary>
        /// <param name="processor"></param>
        /// <param name="e"></param>
        /// <param name="log"></param>
        public static void LogException(IProcessor processor, Exception e, ILog log)
        {
            LogException(processor, e, log, "JalvaTec Connector Service", false);
        }

        /// <summary>
        /// Loga uma exceção ocorrida em uma fila de execução
        /// </summary>
        /// <param name="processor"></param>
        /// <param name="e"></param>
        /// <param name="log"></param>
        /// <param name="sourceApplication"></param>
        public static void LogException(IProcessor processor, Exception e, ILog log, String sourceApplication)
        {
            LogException(processor, e, log, sourceApplication, false);
        }

        /// <summary>
        /// Loga uma exceção ocorrida em uma fila de execução
        /// </summary>
        /// <param name="processor"></param>
        /// <param name="e"></param>
        /// <param name="log"></param>
        /// <param name="sourceApplication"></param>
        public static void LogException(IProcessor processor, Exception e, ILog log, String sourceApplication, Boolean enqueueError)
        {
            string errorMessage;

            // When the error happened while enqueueing, the enqueue message wins even for an
            // EFormsException, but the recovery branch below still depends only on the exception
            // type.
            if (enqueueError)
                errorMessage = "Erro enfileirando o processo: {0} - {1}, Job: {2}, Documento: {3}, Mensagem: {4}, SOURCE: {5}, STACKTRACE: {6}";
            else
            {
                if (e is JalvaTec.eForms.Services.Business.Processor.Core.EFormsException)
                    errorMessage = "Erro de execução no processo: {0} - {1}, Job: {2}, Documento: {3}, Mensagem: {4}, SOURCE: {5}, STACKTRACE: {6}";
                else
                    errorMessage = "Erro não tratado na execução do processo: {0} - {1}, Job: {2}, Documento: {3}, Mensagem: {4}, SOURCE: {5}, STACKTRACE: {6}";
            }

            long jobID = 0;
            string jobName = String.Empty;
            string fileName = String.Empty;

            // With no processor or no ProcessorData, the job ID is logged as 0 and the names as
            // empty strings.
            if (processor != null)
                if (processor.ProcessorData != null)
                {
                    jobID = processor.ProcessorData.ProcessID;
                    // TorrelioJob is not null-checked, so a missing job here throws before anything is
                    // logged.
                    jobName = processor.ProcessorData.TorrelioJob.JobName;
                    fileName = processor.ProcessorData.InputFileName;
                }
            string processName = processor != null ? processor.Name : String.Empty;
            // e must not be null, because Message is read without a check.
            string errorExceptionMessage = e.Message;
            string errorSource = String.IsNullOrEmpty(e.Source) ? "" : e.Source;
            string errorStackTrace = String.IsNullOrEmpty(e.StackTrace) ? "" : e.StackTrace;

            // Placeholder {0} is the job ID and {1} the processor name, so the order in this array
            // must match every format string above.
            errorMessage = String.Format(errorMessage, new object[] { jobID, processName, jobName, fileName, errorExceptionMessage, errorSource, errorStackTrace });

            // Only EFormsException errors trigger processor recovery; any other exception is
            // logged as fatal and written to the system event log instead.
            if (e is JalvaTec.eForms.Services.Business.Processor.Core.EFormsException)
            {
                log.Error(errorMessage, e);

                if (processor != null)
                    processor.Recovery(e);
            }
            else
            {
                log.Fatal(errorMessage, e);

                EventViewerHelper.WriteExceptionOnEventViewer(e, sourceApplication);
            }
        }
    }
}
