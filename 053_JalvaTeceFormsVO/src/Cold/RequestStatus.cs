namespace JalvaTec.eForms.VO.Cold
{
    public enum RequestStatus
    {
        /// <summary>
        /// Values 0..7 are explicit and mix processing, email and error outcomes in one status
        /// field.
        /// </summary>
        Processing = 0, Finished = 1, Canceled = 2, GeneratingEmail = 3, EmailSended = 4, ErrorSending = 5, ErrorRequest = 6, ErrorExcel = 7,
        // Statuses the 069 Cold request distributor and report generator read that no member above means; their stored values are not known from the code.
        FINISHED_INCOMPLETE = 8, FinishedOnDemand = 9, ErrorEmailTry = 10, Exported = 11
    }
}
