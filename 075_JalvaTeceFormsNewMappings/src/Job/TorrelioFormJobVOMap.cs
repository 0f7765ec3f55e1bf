using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Job
{
    /// <summary>
    /// Mapeamento da entidade <see cref="TorrelioFormJobVO"/>
    /// </summary>
    internal class TorrelioFormJobVOMap : AbstractSubclassMap<TorrelioFormJobVO>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public TorrelioFormJobVOMap() : base()
        {
            // Rows with the integer value of TypeJob.Form become this type.
            DiscriminatorValue((int)TypeJob.Form);
        }
    }
}
