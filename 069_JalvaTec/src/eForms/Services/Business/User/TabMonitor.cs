using System;

namespace JalvaTec.eForms.Services.Business.User
{
    /// <summary>
    /// Values count from zero in declaration order, so reordering changes them.
    /// </summary>
    [Serializable]
    public enum TabMonitor
    {
        ProcessedDocuments,
        InvalidDocuments,
        ControlledPrint,
        Entries,
        InvalidEntries,
        ProcessManager,
        DestConsult,
        UnauthorizedEvents,
        NumberFailure,
        Certificates,
    }
}
