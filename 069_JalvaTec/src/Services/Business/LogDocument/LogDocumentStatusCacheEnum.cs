/*
 * Fourteen members; DocumentId is 0 and each later one counts up by one to 13, so inserting one
 * shifts every later value.
 */
namespace JalvaTec.Services.Business.LogDocument
{
    public enum LogDocumentStatusCacheEnum
    {
        DocumentId = 0,
        ShowDate,
        Kind,
        Job,
        DocumentNumber,
        DocumentSeries,
        EntryCNPJ,
        EntryCorporateName,
        EntryDocumentSeries,
        EntryDocumentNumber,
        EntryEmissionDate,
        EntryTotalValue,
        EntryKind,
        EntryTotalValueDfe
    }
}
