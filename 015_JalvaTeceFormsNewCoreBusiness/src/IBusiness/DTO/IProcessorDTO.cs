/*
 * Carries one document's processing state between queues and processors. It holds IDs for the
 * process, log document and connection, the XML and text payloads, and the job and output
 * connection. It also holds retry timestamps and counters and the queue manager handling it.
 * Get-only members can be read but not assigned through this interface.
 */
using System;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO
{
    /// <summary>
    /// ProcessorDTO, as ProcessorDTO (015) implements it.
    /// </summary>
    public interface IProcessorDTO
    {
        EventVO Event { get; set; }
        long ProcessDataID { get; set; }
        string InputFileName { get; set; }
        string eXml { get; set; }
        string eAutXml { get; set; }
        bool InsertedInALot { get; set; }
        DatabaseException DBException { get; set; }
        DateTime StartDateInSendQueue { get; set; }
        bool InRetRecQueue { get; set; }
        DateTime StartDateInContingencyPrintManager { get; set; }
        DateTime LastLogEntry { get; set; }
        long PrinterId { get; set; }
        bool Reprocess { get; set; }
        long LogDocID { get; set; }
        OutputConnectionVO OutputConnection { get; set; }
        long RegistryProcessID { get; set; }
        string DocumentKey { get; set; }
        DateTime LastExecution { get; set; }
        DateTime FirstTimeExecution { get; set; }
        /// <summary>
        /// A byte holds 0 to 255; incrementing past 255 wraps to 0 in an unchecked context and
        /// throws in a checked one.
        /// </summary>
        byte CountReSend { get; set; }
        TorrelioJobVO TorrelioJob { get; set; }
        string XmlData { get; set; }
        bool IsContingency { get; set; }
        long ProcessID { get; set; }
        string DocumentTxt { get; set; }
        /// <summary>
        /// ConnectionID is an int here but a long on IReceivePrintProcessDTO, so copying into that
        /// type widens implicitly, while copying back needs a cast.
        /// </summary>
        int ConnectionID { get; set; }
        ProcessorEnum ProcessType { get; set; }
        string DocSearchProtocol { get; set; }
        string TimeLimitXml { get; }
        string DocumentNumber { get; set; }
        string AddDataXml { get; }
        string DocKeyWithoutPrefix { get; }
        string PrintControlXml { get; }
        bool HasPrintControl { get; }
        string BoletoXml { get; }
        string DocumentsXml { get; }
        string DynamicItensXml { get; }
        string ExtraDoc { get; set; }
        string TpEmis { get; }
        /// <summary>
        /// Returns object, so callers cast the copy back, for example to IProcessorDTO.
        /// </summary>
        object Clone();
        IQueueManager QueueManager { get; set; }
    }
}
