namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    /// <summary>
    /// KIND of a filter log row (TBLOGFILTERDOCUMENT), as the Connector stores it: NFe jobs 2, CTe 4, MDFe 6,
    /// any other job 1.
    /// </summary>
    public enum LogFilterDocumentKind
    {
        NFSe = 1,
        NFe = 2,
        CTe = 4,
        MDFe = 6
    }
}
