using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Batch
{
    /// <summary>
    /// Batch (lot) sent to SEFAZ, in TBLOT, as the eForms context reads it: the same columns as the
    /// receive context's mapping (003), job and connection kept as ids; the job also as the reference
    /// the DAO's queries go through.
    /// </summary>
    public class BatchVOMap : AbstractMap<BatchVO>
    {
        public BatchVOMap()
        {
            Table("TBLOT");
            Id(x => x.Id).Column("LOTID").GeneratedBy.Native("TBLOT_SEQ");

            Map(x => x.JobId).Column("JOBID").Not.Nullable();
            References(x => x.Job).Column("JOBID").Cascade.None().Not.Insert().Not.Update();
            Map(x => x.Reception).Length(int.MaxValue).Nullable();
            Map(x => x.BatchStatus).Column("LOTSTATUS").Not.Nullable();
            Map(x => x.ConnectionId).Column("CONNECTIONID").Not.Nullable();
            Map(x => x.ProcessIdList).Column("PROCESSIDLIST").Length(900).Nullable();
            Map(x => x.BatchDate).Column("LOTDATE").Not.Nullable();
        }
    }
}
