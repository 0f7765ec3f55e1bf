/*
 * Maps ColdInstanceVO to TBCOLDINSTANCE; only Name is required.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Cold
{
    /// <summary>Cold service instance (TBCOLDINSTANCE), which entry executors point at.</summary>
    public class ColdInstanceVOMap : AbstractMap<ColdInstanceVO>
    {
        public ColdInstanceVOMap()
        {
            Table("TBCOLDINSTANCE");
            // No explicit column is given, so the id column name comes from the naming convention.
            // The value comes from the native generator, which uses TBCOLDINSTANCE_SEQ where
            // sequences exist.
            Id(x => x.Id).GeneratedBy.Native("TBCOLDINSTANCE_SEQ");
            Map(x => x.Name).Not.Nullable();
            Map(x => x.WorkPath).Nullable();
            Map(x => x.ServiceName).Nullable();
            Map(x => x.Registered).Nullable();
            Map(x => x.ControlId).Nullable();
        }
    }
}
