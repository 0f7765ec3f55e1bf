/*
 * Maps ParametersContingencyVO with ParametersContingencyXmlConfigVO through AbstractParametersMap
 * and tags its rows with discriminator value 4, which is unique among these parameter maps.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Parameters
{ 
    public class ParametersContingencyVOMap : AbstractParametersMap<ParametersContingencyVO, ParametersContingencyXmlConfigVO>
    {
        public ParametersContingencyVOMap()
        {
            DiscriminatorValue(4);
        }
    }
}
