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
        // the monitor's new page (066's user dialog); its stored value is not known from the code
        New,
    }
}
