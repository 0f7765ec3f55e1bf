/*
 * Groups the builder pages of one print job with a PJL selector that is fixed at construction; the
 * page list starts empty and can be replaced.
 */
using JalvaTec.eForms.EPrint.Core.Utils;
using JalvaTec.eForms.Utilities.Extensions;
using System.Collections.Generic;

namespace JalvaTec.eForms.EPrint.Core.Domain.Pcls
{
    public class PclBuilderJob
    {
        public PjlSelector PjlSelector { get; private set; }

        public List<PclBuilderPage> Pages { get; set; }

        public PclBuilderJob(PjlSelector pjlSelector)
        {
            Pages = new List<PclBuilderPage>();
            PjlSelector = pjlSelector;
        }
    }
}
