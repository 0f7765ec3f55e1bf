/*
 * Maps ParametersContingencyVO and ParametersContingencyXmlConfigVO through AbstractParametersMap,
 * adding only a discriminator value.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Parameters
{
    public class ParametersContingencyVOMap : AbstractParametersMap<ParametersContingencyVO, ParametersContingencyXmlConfigVO>
    {
        public ParametersContingencyVOMap()
        {
            // Rows with discriminator 4 load as ParametersContingencyVO.
            DiscriminatorValue(4);
        }
    }
}
