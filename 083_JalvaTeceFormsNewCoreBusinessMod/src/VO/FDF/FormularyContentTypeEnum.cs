/*
 * Formulary content as Xml (zero) or Pdf (one); Xml is the default.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.FDF
{
    public enum FormularyContentTypeEnum
    {
        Xml,
        Pdf
    }
}
