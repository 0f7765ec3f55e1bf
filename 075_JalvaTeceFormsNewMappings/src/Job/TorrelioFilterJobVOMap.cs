using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Job
{
    /// <summary>
    /// Mapeamento da entidade <see cref="TorrelioFilterJobVO"/>
    /// </summary>
    internal class TorrelioFilterJobVOMap : AbstractSubclassMap<TorrelioFilterJobVO>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public TorrelioFilterJobVOMap() : base()
        {
            // Must stay unique among job subclasses, or rows load as the wrong type.
            DiscriminatorValue((int)TypeJob.Filter);
        }
    }
}
