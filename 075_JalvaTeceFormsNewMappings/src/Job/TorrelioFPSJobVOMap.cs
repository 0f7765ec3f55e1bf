/*
 * Declares the FPS job subclass, which adds no columns and is told apart only by its
 * discriminator.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Job
{
    internal class TorrelioFPSJobVOMap : AbstractSubclassMap<TorrelioFPSJobVO>
    {
        public TorrelioFPSJobVOMap()
            : base()
        {
            DiscriminatorValue((int)TypeJob.FPS);
        }
    }
}
