/*
 * DbCleaning job kinds, with Cleaning as 0 and Adjust as 1.
 */
namespace JalvaTec.eForms.VO.DbCleaning
{
    public enum JobTypeEnum
    {
        Cleaning,
        Adjust
    }
}
