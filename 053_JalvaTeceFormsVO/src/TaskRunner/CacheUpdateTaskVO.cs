/*
 * Task settings whose type is fixed to cache update on construction.
 */
namespace JalvaTec.eForms.VO.TaskRunner
{
    public class CacheUpdateTaskVO : TaskVO
    {
        public CacheUpdateTaskVO()
        {
            this.Type = TaskRunnerTypeEnum.CacheUpdate;
        }
    }
}
