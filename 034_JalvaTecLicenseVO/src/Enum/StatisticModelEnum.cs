/*
 * Document model numbers 55, 57, 58, 59, 65 and 75, with None as 0.
 */
namespace JalvaTec.License.VO.Enum
{
    public enum StatisticModelEnum
    {
        None = 0,
        NFe = 55,
        CTe = 57,
        MDFe = 58,
        SAT = 59,
        NFCe = 65,
        NFSe = 75,
    }
}
