/*
 * Maps the MDFE job subclass onto the electronic-job base mappings, adding only its discriminator
 * value.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

namespace JalvaTec.eForms.New.Mappings.Job
{
    internal class TorrelioMdfeJobVOMap : TorrelioEletronicJobVOMap<TorrelioMdfeJobVO>
    {
        public TorrelioMdfeJobVOMap()
            : base()
        {
            DiscriminatorValue((int)TypeJob.MDFE);
        }
    }
}
