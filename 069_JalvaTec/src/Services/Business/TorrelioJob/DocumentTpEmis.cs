namespace JalvaTec.Services.Business.TorrelioJob
{
    /// <summary>
    /// The tpEmis codes as they stand in a document and its key, compared as text: 1 normal, 4 DPEC/EPEC,
    /// 6 SVC-AN and 7 SVC-RS (the numbers SVCKindEnum and ContingencySeriesEmissionType give them).
    /// </summary>
    public static class DocumentTpEmis
    {
        public const string Normal = "1";
        public const string DPEC = "4";
        public const string SVCAN = "6";
        public const string SVCRS = "7";
    }
}
