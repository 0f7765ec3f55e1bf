/*
 * Maps the Nfe job subclass onto the electronic-job base mappings, distinguished only by its
 * discriminator value.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

namespace JalvaTec.eForms.New.Mappings.Job
{
    internal class TorrelioNfeJobVOMap : TorrelioEletronicJobVOMap<TorrelioNfeJobVO>
    {
        public TorrelioNfeJobVOMap()
            : base()
        {
            DiscriminatorValue((int)TypeJob.Nfe);
        }
    }
}
