/*
 * Page kinds: front or back of a duplex sheet, or not duplex.
 */
namespace JalvaTec.eForms.EPrint.Core.Domain.Pcls
{
    public enum PclPageTypeEnum
    {
        DuplexFront,
        DuplexBack,
        NotDuplex
    }
}
