namespace JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments
{
    /// <summary>
    /// Status do Log Docuemnt para o contexto de correções
    /// </summary>
    public enum LogDocumentCorrectionStatusEnum
    {
        /// <summary>
        /// Corrected is 0, the default value. All at 99 sits apart from the 0 to 2 statuses.
        /// </summary>
        Corrected = 0,

        Resent = 1,

        NotCorrected = 2,

        All = 99,

        // Documents with no correction status yet (the column is NULL); the filters read it but never store it, so its value is not known from the code.
        Unprocessed = 100,
    }
}
