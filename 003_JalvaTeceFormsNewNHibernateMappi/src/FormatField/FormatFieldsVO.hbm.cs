/*
 * Maps FormatFieldsVO to TBFORMATFIELDS and puts its entities in the read-write second-level cache
 * region Configuration, the same region the formulary and integration maps use.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.FormatField;
using FluentNHibernate.Mapping;
namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.FormatField
{
    /// <summary>
    /// This class defines the mapping for the FormatFieldsVO Class
    /// </summary>
    internal class FormatFieldsVOMap : ClassMap<FormatFieldsVO>
    {
        public FormatFieldsVOMap()
        {
            this.Table("TBFORMATFIELDS");
            this.Id(x => x.Id).GeneratedBy.Native("TBFORMATFIELDS_SEQ");

            this.Map(x => x.Name)
                .Length(50);

            this.Map(x => x.Type);

            this.Map(x => x.Xml);

            // IncludeAll also caches any lazy properties of the entity.
            this.Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
