/*
 * Maps ParametersADeVO with ParametersADeXmlConfigVO through AbstractParametersMap and tags its
 * rows with discriminator value 19, which is unique among these parameter maps.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Parameters
{
    public class ParametersADeVOMap : AbstractParametersMap<ParametersADeVO, ParametersADeXmlConfigVO>
    {
        public ParametersADeVOMap()
        {
            DiscriminatorValue(19);
        }
    }
}
