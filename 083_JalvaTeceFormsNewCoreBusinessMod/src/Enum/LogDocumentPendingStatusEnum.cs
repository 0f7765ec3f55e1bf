/*
 * Pending states declared as send, receive and finalized; SendPending is 0 and the default.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.Enum {
    public enum LogDocumentPendingStatusEnum {
        SendPending,
        ReceivePending,
        Finalized
    }
}
