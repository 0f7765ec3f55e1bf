/*
 * Extends IProcessor for cancel events. It adds a string Code, a getter for the sending Messages
 * object, a getter for a schema file path, and a bool check over aborted documents.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Cancel Event Processor, as AbstractCancelEventProcessor (015) implements it.
    /// </summary>
    public interface ICancelEventProcessor : IProcessor
    {
        void ProcessCancelEvent();
        JalvaTec.eFormsMessages.Messages GetSendingEventMessage();
        string GetSchemaFilePath();
        string Code { get; }
        void Process();
        bool CheckAbortedDocuments();
    }
}
