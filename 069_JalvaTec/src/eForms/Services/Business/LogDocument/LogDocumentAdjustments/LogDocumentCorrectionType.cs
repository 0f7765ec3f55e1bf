/*
 * All is 0, and NFe through NFeCCe follow as 1 to 4.
 */
namespace JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments
{
    public enum LogDocumentCorrectionType
    {
        All = 0,

        NFe,

        Cancel,

        Nullify,

        NFeCCe,
    }
}
