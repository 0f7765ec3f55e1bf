/*
 * Three kinds fixed at 6, 7 and 8; the default value 0 has no name.
 */
namespace JalvaTec.Services.Business.TorrelioJob
{
    public enum SVCKindEnum
    {
        SVCAN = 6,
        SVCRS = 7,
        SVCSP = 8,
    }
}
