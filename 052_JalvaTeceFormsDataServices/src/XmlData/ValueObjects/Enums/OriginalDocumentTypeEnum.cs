/*
 * Kinds of original document. None is 0, and the rest follow from 1 to 6 in order.
 */
namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    public enum OriginalDocumentTypeEnum
    {
        None = 0,
        EmiDocAnt,
        InfNF,
        InfNFe,
        InfOutros,
        EmiDocAntERemetente,
        InfDCe
    }
}
