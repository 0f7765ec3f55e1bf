/*
 * Maps ParametersAutomaticReprocessingVO with ParametersAutomaticReprocessingXmlConfigVO through
 * AbstractParametersMap and tags its rows with discriminator value 7, which is unique among these
 * parameter maps.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Parameters
{
    public class ParametersAutomaticReprocessingVOMap : AbstractParametersMap<ParametersAutomaticReprocessingVO, ParametersAutomaticReprocessingXmlConfigVO>
    {
        public ParametersAutomaticReprocessingVOMap()
        {
            DiscriminatorValue(7);
        }
    }
}
