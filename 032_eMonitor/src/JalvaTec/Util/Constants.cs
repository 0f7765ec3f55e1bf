namespace JalvaTec.Util
{
    /// <summary>
    /// Job KIND codes of the service jobs that the related documents screen leaves out of its job list
    /// (the values its own comments give).
    /// </summary>
    public static class Constants
    {
        public const int Job_Type_SapIntegration = 0;
        public const int Job_Type_LayoutValidation = 2;
        public const int Job_Type_Compactation = 3;
        public const int Job_Type_InboundAutorization = 5;
        public const int Job_Type_DFeSearchNfeByCnpjCpf = 9;
        public const int Job_Type_DFeDownload = 10;
        public const int Job_Type_DFeSendMail = 11;
        public const int Job_Type_Import_Productos_eSocial = 12;
    }
}
