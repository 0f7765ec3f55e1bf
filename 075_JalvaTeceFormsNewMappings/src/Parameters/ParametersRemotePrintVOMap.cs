/*
 * Maps ParametersRemotePrintVO with ParametersRemotePrintXmlConfigVO through AbstractParametersMap
 * and tags its rows with discriminator value 21, which is unique among these parameter maps.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Parameters
{ 
    public class ParametersRemotePrintVOMap : AbstractParametersMap<ParametersRemotePrintVO, ParametersRemotePrintXmlConfigVO>
    {
        public ParametersRemotePrintVOMap()
        {
            DiscriminatorValue(21);
        }
    }
}
