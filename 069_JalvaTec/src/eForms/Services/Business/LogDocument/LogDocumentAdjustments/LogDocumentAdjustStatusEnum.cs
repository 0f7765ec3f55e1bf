namespace JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments
{
    /// <summary>
    /// Status do Log Docuemnt para o contexto de ajustes
    /// </summary>
    public enum LogDocumentAdjustStatusEnum
    {
        /// <summary>
        /// Other is the default 0. Resent is 3 here but 1 in LogDocumentCorrectionStatusEnum, so
        /// the two enums cannot be cast into each other.
        /// </summary>
        Other = 0,
        Adjusted = 1,
        NotAdjusted = 2,
        Resent = 3
    }
}
