namespace JalvaTec.Services.Business.Cold
{
    /// <summary>
    /// Narrows a Cold document search by the recipient's manifestation events (TPEVENTO 2 to 5 in the
    /// table's _EVT companion): no filter, only documents with one, only documents without one.
    /// </summary>
    public enum ManifestationDocumentFilter
    {
        None,
        With,
        Without
    }
}
