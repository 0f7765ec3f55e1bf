/*
 * Maps ParametersDFeVO and ParametersDFeXmlConfigVO through AbstractParametersMap, adding only a
 * discriminator value.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Parameters
{
    public class ParametersDFeVOMap : AbstractParametersMap<ParametersDFeVO, ParametersDFeXmlConfigVO>
    {
        public ParametersDFeVOMap()
        {
            // Rows with discriminator 22 load as ParametersDFeVO.
            DiscriminatorValue(22);
        }
    }
}
