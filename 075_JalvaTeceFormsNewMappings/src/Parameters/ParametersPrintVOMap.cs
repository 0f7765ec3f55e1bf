/*
 * Maps ParametersPrintVO with ParametersPrintXmlConfigVO through AbstractParametersMap and tags
 * its rows with discriminator value 13, which is unique among these parameter maps.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Parameters
{
    public class ParametersPrintVOMap : AbstractParametersMap<ParametersPrintVO, ParametersPrintXmlConfigVO>
    {
        public ParametersPrintVOMap()
        {
            DiscriminatorValue(13);
        }
    }
}
