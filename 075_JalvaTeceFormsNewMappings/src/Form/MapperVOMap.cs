/*
 * Maps mappers to TBMAPPER, each with a required name, its mapping data and a link to a form
 * through FORMID. The entity is cached in the Configuration region.
 */
using DomainForm = JalvaTec.eForms.New.Core.Business.Model.VO.Form;

namespace JalvaTec.eForms.New.Mappings.Form
{
    public class MapperVOMap : Abstract.AbstractMap<DomainForm.MapperVO>
    {
        public MapperVOMap()
        {
			Table("TBMAPPER");

            Id(x => x.Id).Column("ID")
                .GeneratedBy.Native("TBMAPPER_SEQ");

            Map(x => x.Name)
                .Length(50)
                .Not.Nullable();

            Map(x => x.MapperData);

            // No cascade is set, so saving a mapper leaves its form untouched.
            References(x => x.Form)
                .Column("FORMID")
                .Cascade.None();
            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
