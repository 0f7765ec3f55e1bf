namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// The kind of document an entry job receives, as ProcessorHelper.GetEntryDocType reads it from the job's type
    /// and the entry Cold send processors pick the Cold connection and protocol group by it.
    /// </summary>
    public enum EntryDocTypeEnum
    {
        NFe,
        CTe,
        CTeOS,
        MDFe
    }
}
