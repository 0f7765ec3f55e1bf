using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;

namespace JalvaTec.eForms.New.Mappings.Abstract
{
    /// <summary>
    /// A parameter set of TBPARAMETERS: its settings object is kept as XML in PARAMETERSXML; the
    /// subclass gives its TYPE with DiscriminatorValue.
    /// </summary>
    public abstract class AbstractParametersMap<T, TXml> : AbstractSubclassMap<T> where T : AbstractParametersVO<TXml>
    {
        protected AbstractParametersMap()
        {
            Map(x => x.ParametersXml).Column("PARAMETERSXML").Length(int.MaxValue).Nullable();
        }
    }
}
