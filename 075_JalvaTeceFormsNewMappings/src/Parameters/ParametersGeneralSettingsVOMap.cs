/*
 * Maps ParametersGeneralSettingsVO with ParametersGeneralSettingsXmlConfigVO through
 * AbstractParametersMap and tags its rows with discriminator value 10, which is unique among these
 * parameter maps.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Parameters
{ 
    public class ParametersGeneralSettingsVOMap : AbstractParametersMap<ParametersGeneralSettingsVO, ParametersGeneralSettingsXmlConfigVO>
    {
        public ParametersGeneralSettingsVOMap()
        {
            DiscriminatorValue(10);
        }
    }
}
