using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Integration
{
    /// <summary>
    /// This class defines the mapping for the DatabaseIntegrationVO Class
    /// </summary>
    public class DatabaseIntegrationVOMap : SubclassMap<DatabaseIntegrationVO>
    {
        /// <summary>
        /// Rows of TBINTEGRATION whose INTEGRATIONTYPE is 1 load as this subclass.
        /// </summary>
        public DatabaseIntegrationVOMap()
        {
            this.DiscriminatorValue(1);
            
			this.Map(x => x.XmlData);
        }
    }
}
