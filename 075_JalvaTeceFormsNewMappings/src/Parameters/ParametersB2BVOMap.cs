/*
 * Maps ParametersB2BVO with ParametersB2BXmlConfigVO through AbstractParametersMap and tags its
 * rows with discriminator value 1, which is unique among these parameter maps.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Parameters
{ 
    public class ParametersB2BVOMap : AbstractParametersMap<ParametersB2BVO, ParametersB2BXmlConfigVO>
    {
        public ParametersB2BVOMap()
        {
            DiscriminatorValue(1);
        }
    }
}
