/*
 * Maps ParametersCertificateVO with ParametersCertificateXmlConfigVO through AbstractParametersMap
 * and tags its rows with discriminator value 16, which is unique among these parameter maps.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Parameters
{ 
    public class ParametersCertificatesVOMap : AbstractParametersMap<ParametersCertificateVO, ParametersCertificateXmlConfigVO>
    {
        public ParametersCertificatesVOMap()
        {
            DiscriminatorValue(16);
        }
    }
}
