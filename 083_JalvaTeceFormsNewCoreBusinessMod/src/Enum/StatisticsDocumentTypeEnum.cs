/*
 * Picks Saida, Entrada or All documents, with explicit integers zero to two.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum StatisticsDocumentTypeEnum
    {
        Saida = 0,
        Entrada = 1,
        All = 2
    }
}
