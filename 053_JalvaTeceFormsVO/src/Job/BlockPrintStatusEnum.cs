/*
 * Print blocking state; 0 allows printing, so a default value means allowed.
 */
namespace JalvaTec.eForms.VO.Job
{
    public enum BlockPrintStatusEnum
    {
        PrintAllowed = 0,
        PrintBlocked = 1
    }
}
