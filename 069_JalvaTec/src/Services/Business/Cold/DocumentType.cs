namespace JalvaTec.Services.Business.Cold
{
    /// <summary>
    /// Referente ao os modelos de documentos suportados na NFe.
    /// </summary>
    public enum DocumentType
    {
        FDF,        
        PDF,
        PCL5,
        Text,
        XML,
        /// <summary>
        /// UNKNOWN is fixed at 5, while FDF takes 0 implicitly.
        /// </summary>
        UNKNOWN = 5,
        // eColdWeb's FDF column lookup; value not known from the code
        EXTERNAL_DOCUMENT_FDF,
    }
}
