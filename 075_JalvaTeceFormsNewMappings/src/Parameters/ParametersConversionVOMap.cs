/*
 * Maps ParametersConversionVO with ParametersConversionXmlConfigVO through AbstractParametersMap
 * and tags its rows with discriminator value 6, which is unique among these parameter maps.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Parameters
{ 
    public class ParametersConversionVOMap : AbstractParametersMap<ParametersConversionVO, ParametersConversionXmlConfigVO>
    {
        public ParametersConversionVOMap()
        {
            DiscriminatorValue(6);
        }
    }
}
