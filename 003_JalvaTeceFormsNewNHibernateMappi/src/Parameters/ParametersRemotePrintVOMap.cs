/*
 * Maps ParametersRemotePrintVO and ParametersRemotePrintXmlConfigVO through AbstractParametersMap,
 * adding only a discriminator value.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Parameters
{
    public class ParametersRemotePrintVOMap : AbstractParametersMap<ParametersRemotePrintVO, ParametersRemotePrintXmlConfigVO>
    {
        public ParametersRemotePrintVOMap()
        {
            // Rows with discriminator 21 load as ParametersRemotePrintVO.
            DiscriminatorValue(21);
        }
    }
}
