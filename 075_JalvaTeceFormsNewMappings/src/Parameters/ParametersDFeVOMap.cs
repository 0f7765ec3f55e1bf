/*
 * Maps ParametersDFeVO with ParametersDFeXmlConfigVO through AbstractParametersMap and tags its
 * rows with discriminator value 22, which is unique among these parameter maps.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Parameters
{
    public class ParametersDFeVOMap : AbstractParametersMap<ParametersDFeVO, ParametersDFeXmlConfigVO>
    {
        public ParametersDFeVOMap()
        {
            DiscriminatorValue(22);
        }
    }
}
