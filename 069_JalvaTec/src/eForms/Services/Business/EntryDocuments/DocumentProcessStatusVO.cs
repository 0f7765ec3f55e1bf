namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    /// <summary>
    /// The processing status of a resubmitted entry, as the eMonitor's invalid entries filter names it.
    /// </summary>
    public enum DocumentProcessStatusVO
    {
        PENDING = 0 // stored value not known from the code
    }
}
