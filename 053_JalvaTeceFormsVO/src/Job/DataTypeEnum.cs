/*
 * Data types under Job, with fixed values: Number 0, Date 1, String 2.
 */
namespace JalvaTec.eForms.VO.Job
{
    public enum DataTypeEnum
    {
        Number = 0,
        Date = 1,
        String = 2
    }
}
