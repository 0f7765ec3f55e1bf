using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Integration
{
    /// <summary>
    /// This class defines the mapping for the DefaultIntegrationVO Class
    /// </summary>
    public class DefaultIntegrationVOMap : SubclassMap<DefaultIntegrationVO>
    {
        /// <summary>
        /// Rows whose INTEGRATIONTYPE is 0 load as this subclass.
        /// </summary>
        public DefaultIntegrationVOMap()
        {
            this.DiscriminatorValue(0);

            this.Map(x => x.XmlData);
        }
    }
}
