/*
 * Registers the Entry job as a subclass with no columns of its own. NHibernate builds this type
 * when a job row's discriminator holds the TypeJob.Entry value.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Job
{
    /// <summary>
    /// Mapeamento da entidade <see cref="TorrelioEntryJobVO"/>
    /// </summary>
    internal class TorrelioEntryJobVOMap : AbstractSubclassMap<TorrelioEntryJobVO>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public TorrelioEntryJobVOMap()
            : base()
        {
            DiscriminatorValue((int)TypeJob.Entry);
        }
    }
}
