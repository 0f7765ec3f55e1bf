/*
 * Two content kinds for a form: Xml or Pdf.
 */
namespace JalvaTec.eForms.EPrint.Core.Domain.Formularies
{
    public enum FormularyContentTypeEnum
    {
        Xml,
        Pdf
    }
}
