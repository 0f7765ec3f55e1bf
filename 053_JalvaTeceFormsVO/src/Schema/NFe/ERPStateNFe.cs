namespace JalvaTec.eForms.VO.Schema.NFe.ERPState
{
    /// <summary>
    /// Values of an NFe job's ERPState (an int: the ERP's state, whose time zone the document dates follow).
    /// ERPState0 means the job works with no ERP state, so the document dates are left as they are.
    /// </summary>
    public static class ERPStateNFe
    {
        public const int ERPState0 = 0;
    }
}
