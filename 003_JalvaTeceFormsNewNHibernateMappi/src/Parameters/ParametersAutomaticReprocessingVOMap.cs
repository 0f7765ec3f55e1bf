/*
 * Maps ParametersAutomaticReprocessingVO and its XML config type through AbstractParametersMap,
 * adding only a discriminator value.
 */
using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Parameters
{
    public class ParametersAutomaticReprocessingVOMap : AbstractParametersMap<ParametersAutomaticReprocessingVO, ParametersAutomaticReprocessingXmlConfigVO>
    {
        public ParametersAutomaticReprocessingVOMap()
        {
            // 7 picks out this parameter kind and must stay distinct from the values the other
            // parameter maps use.
            DiscriminatorValue(7);
        }
    }
}
