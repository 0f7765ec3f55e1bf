using System;
using System.Collections.Generic;
using JalvaTec.Services.Business.Process;

namespace JalvaTec.eForms.Remoting
{
    /// <summary>
    /// The Connector service's remote control (.NET Remoting, tcp://host:port/RemotingImpl), as
    /// eMonitor, the ERP print service and the settings console call it; RemotingImpl carries it.
    /// </summary>
    public interface IRemoting
    {
        void Start();
        void CreatePrintProcess(List<Object> documentList, string userLogon, string userDomain, bool useFormsLotManager, string fileName, bool controlledPrinting = false);
        void CreatePrintProcess(List<Object> documentList, Int32 threadID, string userLogon, string userDomain, Int64 printerID, string ePrintServerAddress, ref int countError, ref int countSucceeded);
        bool CreatePrintProcess(Int64 logDocID, Int32 jobID, Int32 threadID, string userLogon, string userDomain, string documentKey, string documentNumber, bool useFormsLotManager, Int64 printerID, string ePrintServerAddress);
        void AddProcessToQueue(NewProcessVO processToReprocessvo, long logDocId);
        void ValidProcess(List<long> logDocIDList, ProcessRemotingType processRemotingType);
        bool EnqueueProcess(Int64 processId);
        bool EnqueueProcess(List<long> processIds, bool isCorrectionDocument = false);
        bool EnqueueColdSendEventProcess(long processId, int eventKind, Int16 nseq, long eventId);
        bool Abort(Int64 logDocID);
        bool Reprocess(Int64 logDocID);
        bool Reprocess(Int64 logDocID, JalvaTec.eForms.VO.Monitor.ReprocessEmissionType emissionType);
        void SetCurrentConnectionStatus(int connectionID, int status, int outputType, bool scheduled);
    }

    /// <summary>
    /// Action a remote call validates documents for: printing (authorized documents) or aborting.
    /// </summary>
    public enum ProcessRemotingType
    {
        Print,
        Abort
    }
}
