/*
 * Extends EletronicSendVO with MdfeControl, an auto-property holding an MDFeControlVO that stays
 * null until set.
 */
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO.MDFeControl;

namespace JalvaTec.Services.Business.Processor.Core
{
    public class MDFeProcessorVO : EletronicSendVO
    {
        public MDFeControlVO MdfeControl
        {
            get;
            set;
        }
    }
}
