using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Batch
{
    /// <summary>
    /// Maps an event batch to TBLOTS (the lots TBPROCESSLOTS joins to processes).
    /// </summary>
    public class EventBatchVOMap : AbstractMap<EventBatchVO>
    {
        public EventBatchVOMap()
        {
            Table("TBLOTS");
            Id(x => x.Id).Column("LOTID").GeneratedBy.Native("TBLOTS_SEQ");
            Map(x => x.CreateDate).Not.Nullable();
            Map(x => x.BatchStatus).Column("LOTSTATUS").Not.Nullable();
            Map(x => x.ReturnDate).Nullable();
            References(x => x.Job).Column("JOBID").Cascade.None().Not.Nullable();
        }
    }
}
