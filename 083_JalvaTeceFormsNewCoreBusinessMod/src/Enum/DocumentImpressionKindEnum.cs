namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    /// <summary>
    /// Operation kind (tpOp) of a print integration process: 1 is a print, any other value the print
    /// control's confirmation (DANFEMen kinds), which the print control passes as 2.
    /// </summary>
    public enum DocumentImpressionKindEnum
    {
        Printed = 2
    }
}
