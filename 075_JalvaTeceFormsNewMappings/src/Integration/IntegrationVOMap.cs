/*
 * Maps the integration hierarchy to TBINTEGRATION. INTEGRATIONTYPE selects the subclass: 0 for the
 * default kind and 1 for the database kind.
 */
using FluentNHibernate.Mapping;
using Domain = JalvaTec.eForms.New.Core.Business.Model.VO.Integration;

namespace JalvaTec.eForms.New.Mappings.Integration
{
    public class IntegrationVOMap : Abstract.AbstractMap<Domain.IntegrationVO>
    {
        public IntegrationVOMap()
        {
            Table("TBINTEGRATION");
            DiscriminateSubClassesOnColumn("INTEGRATIONTYPE");

            Id(x => x.Id)
                .GeneratedBy.Native("TBINTEGRATION_SEQ");

            Map(x => x.Name).Length(500);
            // Type reads the discriminator column. ReadOnly stops NHibernate from writing it
            // twice, so the subclass supplies the value on insert.
            Map(x => x.Type).Column("INTEGRATIONTYPE").ReadOnly();

            Cache.ReadWrite().Region("Configuration").IncludeAll();
        }
    }
}
