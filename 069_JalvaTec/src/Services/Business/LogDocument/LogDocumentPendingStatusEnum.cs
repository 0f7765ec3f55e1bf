/*
 * Three pending states that SetDocumentStatus accepts for a log document.
 */
namespace JalvaTec.Services.Business.LogDocument
{
    public enum LogDocumentPendingStatusEnum
    {
        SendPending,
        ReceivePending,
        Finalized
    }
}
