/*
 * Maps ParametersColdVO with ParametersColdXmlConfigVO through AbstractParametersMap and tags its
 * rows with discriminator value 2, which is unique among these parameter maps.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Parameters
{
    public class ParametersColdVOMap : AbstractParametersMap<ParametersColdVO, ParametersColdXmlConfigVO>
    {
        public ParametersColdVOMap()
        {
            DiscriminatorValue(2);
        }
    }
}
