/*
 * Maps dynamic fields to TBDYNAMICFIELD. Each has a sequence id, an optional name of up to 50
 * characters in NAME, and optional XML, and entries are cached read-write in the Configuration
 * region.
 */
using Domain = JalvaTec.eForms.New.Core.Business.Model.VO.FormatField;

namespace JalvaTec.eForms.New.Mappings.FormatField
{
    public class DynamicFieldVOMap : Abstract.AbstractMap<Domain.DynamicFieldVO>
    {
        public DynamicFieldVOMap()
        {
            Table("TBDYNAMICFIELD");

            Id(x => x.Id)
               .GeneratedBy.Native("TBDYNAMICFIELD_SEQ");

            Map(x => x.Name)
               .Column("NAME")
               .Length(50)
               .Nullable();

            Map(x => x.Xml).Nullable();

			Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
