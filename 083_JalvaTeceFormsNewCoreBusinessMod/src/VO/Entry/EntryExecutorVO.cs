/*
 * Job executor that also points back to the entry instance it belongs to.
 */
namespace JalvaTec.eForms.New.Core.Business.Model.VO.Entry
{
    using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;

    public class EntryExecutorVO : JobExecutorVO
    {
        public virtual EntryInstanceVO EntryInstance { get; set; }
    }
}
