namespace JalvaTec.eForms.Services.Business.Cold.MigrateColdData
{
    /// <summary>
    /// Numbers NFe, CTe and MDFe from 1, unlike DocumentType, which starts NFe at 0.
    /// </summary>
    public enum MigrateDocumentType
    {
        NFe = 1,
        CTe = 2,
        MDFe = 3,
    }
}
