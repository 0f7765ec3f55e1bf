/*
 * Frequencies for DbCleaning jobs: Daily is 0 and Weekly is 1.
 */
namespace JalvaTec.eForms.VO.DbCleaning
{
    public enum FrequencyEnum
    {
        Daily,
        Weekly
    }
}
