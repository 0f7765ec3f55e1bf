/*
 * Filter input kinds under Job: Selection is 0 and Text is 1.
 */
namespace JalvaTec.eForms.VO.Job
{
    public enum FilterTypeEnum
    {
        Selection = 0,
        Text = 1
    }
}
