namespace JalvaTec.eForms.VO.Cold
{
    public enum RequestStatus
    {
        /// <summary>
        /// Values 0..7 are explicit and mix processing, email and error outcomes in one status
        /// field.
        /// </summary>
        Processing = 0, Finished = 1, Canceled = 2, GeneratingEmail = 3, EmailSended = 4, ErrorSending = 5, ErrorRequest = 6, ErrorExcel = 7
    }
}
