/*
 * Maps the database integration subclass, the TBINTEGRATION rows whose INTEGRATIONTYPE is 1, with
 * its XmlData column.
 */
using Domain = JalvaTec.eForms.New.Core.Business.Model.VO.Integration;

namespace JalvaTec.eForms.New.Mappings.Integration
{
    public class DatabaseIntegrationVOMap : Abstract.AbstractSubclassMap<Domain.DatabaseIntegrationVO>
    {
        public DatabaseIntegrationVOMap()
        {
            DiscriminatorValue(1);

            Map(x => x.XmlData);
        }
    }
}
