/*
 * Sender document kinds. None is 0, and the rest follow from 1 to 5.
 */
namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    public enum RemetenteDocumentTypeEnum
    {
        None = 0,
        InfNF,
        InfNFe,
        InfOutros,
        InfDocAnt,
        infDCe
    }
}
