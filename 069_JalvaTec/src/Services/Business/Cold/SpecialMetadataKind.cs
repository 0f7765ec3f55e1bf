namespace JalvaTec.Services.Business.Cold
{
    /// <summary>
    /// The document family a Cold metadata file describes (its specialkind attribute, read without
    /// regard to case by ColdMetadataVO); it decides the fixed columns, indexes and event tables of
    /// the archive table. Any other text is None.
    /// </summary>
    public enum SpecialMetadataKind
    {
        None,
        NFe,
        CTe,
        CTeOS,
        CTeEntrada,
        MDFe,
        // The kinds below are read by name from the specialkind text (eColdWeb names them); values not known from the code
        CTeSimp,
        Outros,
        OutrosSomenteConsulta,
        EfdReinf,
        DCTe,
        TaxInvoice,
        ReceiptOfLoad,
        PDF,
        OSe,
        GVTe,
        ApacheLog
    }
}
