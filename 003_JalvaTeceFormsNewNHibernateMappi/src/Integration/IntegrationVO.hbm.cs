/*
 * Maps the IntegrationVO hierarchy into the single table TBINTEGRATION, where INTEGRATIONTYPE
 * tells rows apart. DefaultIntegrationVO rows have the value 0 and DatabaseIntegrationVO rows have
 * 1, as set by their subclass maps.
 */
using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Integration
{
    /// <summary>
    /// This class defines the mapping for the IntegrationVO Class
    /// </summary>
    public class IntegrationVOMap : ClassMap<IntegrationVO>
    {
        public IntegrationVOMap()
        {
            this.Table("TBINTEGRATION");
            this.DiscriminateSubClassesOnColumn("INTEGRATIONTYPE");
            this.Id(x => x.Id).GeneratedBy.Native("TBINTEGRATION_SEQ");

            this.Map(x => x.Name)
                .Length(500)
                .Nullable();

            // Type reads the discriminator column; ReadOnly keeps NHibernate from writing
            // INTEGRATIONTYPE a second time, since the subclass mapping already sets it.
            this.Map(x => x.Type)
                .Column("INTEGRATIONTYPE")
                .Nullable().ReadOnly();
                            
            this.Cache
                .ReadWrite()
                .Region("Configuration")
                .IncludeAll();
        }
    }
}
