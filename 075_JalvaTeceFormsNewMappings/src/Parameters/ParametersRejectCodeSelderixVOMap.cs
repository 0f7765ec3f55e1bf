/*
 * Maps ParametersRejectCodeSelderixVO with ParametersRejectCodeSelderixXmlConfigVO through
 * AbstractParametersMap and tags its rows with discriminator value 17, which is unique among these
 * parameter maps.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Parameters
{
    public class ParametersRejectCodeSelderixVOMap : AbstractParametersMap<ParametersRejectCodeSelderixVO, ParametersRejectCodeSelderixXmlConfigVO>
    {
        public ParametersRejectCodeSelderixVOMap()
        {
            DiscriminatorValue(17);
        }
    }
}
