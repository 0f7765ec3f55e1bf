/*
 * Maps the default integration subclass, the TBINTEGRATION rows whose INTEGRATIONTYPE is 0, with
 * its XmlData column.
 */
using Domain = JalvaTec.eForms.New.Core.Business.Model.VO.Integration;

namespace JalvaTec.eForms.New.Mappings.Integration
{
    public class DefaultIntegrationVOMap : Abstract.AbstractSubclassMap<Domain.DefaultIntegrationVO>
    {
        public DefaultIntegrationVOMap()
        {
            DiscriminatorValue(0);

            Map(x => x.XmlData);
        }
    }
}
