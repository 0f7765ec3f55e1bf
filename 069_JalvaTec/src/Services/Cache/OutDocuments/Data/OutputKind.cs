namespace JalvaTec.Services.Cache.OutDocuments.Data
{
    /// <summary>
    /// Kinds of the output jobs the caches hold, as the jobs' KIND (TorrelioJobType values, which end at 34).
    /// </summary>
    public static class OutputKind
    {
        // The kind of the outputs that integrate rejected documents back into an ERP; its stored KIND value is not known from the code.
        public const int ERP = 35;
    }
}
