/*
 * Maps AutomateVO to TBAUTOMATE with a sequence-backed id, a required instance reference and
 * nullable document fields.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Automate;
using JalvaTec.eForms.New.Core.Business.Model.VO.Instance;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Automate
{
    /// <summary>
    /// Automated actions (TBAUTOMATE) queued for a process data of an instance.
    /// </summary>
    public class AutomateVOMap : AbstractMap<AutomateVO>
    {
        public AutomateVOMap()
        {
            Table("TBAUTOMATE");
            Id(x => x.Id).Column("ID").GeneratedBy.Native("TBAUTOMATE_SEQ");

            // With Cascade.None, saving or deleting an automate never saves the instance, so the
            // instance must already be persisted.
            References<InstanceVO>(x => x.Instance).Column("INSTANCEID").Cascade.None().Not.Nullable();
            Map(x => x.ProcessDataId).Column("PROCESSDATAID").Not.Nullable();
            // Properties without Column(...) take their column name from FluentNHibernate's naming
            // convention.
            Map(x => x.KeepNumericValues).Nullable();
            Map(x => x.DocumentNumber).Nullable();
            Map(x => x.Serie).Nullable();
            Map(x => x.Type).Column("TYPE").Nullable();
            Map(x => x.xJust).Column("XJUST").Length(255).Nullable();
        }
    }
}
