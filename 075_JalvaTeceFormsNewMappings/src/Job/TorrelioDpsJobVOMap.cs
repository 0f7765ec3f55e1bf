/*
 * Registers the DPS job subclass in the shared job table, recognised only by its TypeJob
 * discriminator value.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Mappings.Abstract;

namespace JalvaTec.eForms.New.Mappings.Job
{
    internal class TorrelioDPSJobVOMap : AbstractSubclassMap<TorrelioDPSJobVO>
    {
        public TorrelioDPSJobVOMap()
            : base()
        {
            DiscriminatorValue((int)TypeJob.DPS);
        }
    }
}
