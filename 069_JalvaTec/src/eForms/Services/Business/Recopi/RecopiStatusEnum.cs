using System.ComponentModel;

namespace JalvaTec.eForms.Services.Business.Recopi
{
    /// <summary>
    /// No member has value 4. InProcess is 5, so the values are not contiguous.
    /// </summary>
    public enum RecopiStatusEnum
    {
        [Description("Não processado")]
        NotProcessed = 0,
        [Description("Processado")]
        Processed = 1,
        [Description("Erro no processamento")]
        Error = 2,
        [Description("Rejeitado")]
        Rejected = 3,
        [Description("Em processamento")]
        InProcess = 5,
        // Filter value for "all statuses" (the eMonitor screens use 21 for "all"); never stored.
        [Description("Todos")]
        All = 21
    }
}
