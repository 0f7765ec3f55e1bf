/*
 * Kinds of web service consult, fixed as 0 and 1.
 */
namespace JalvaTec.eForms.VO.Util
{
    public enum WSConsultKindEnum
    {
        WSDestConsult = 0,
        WSDFeConsult = 1
    }
}
