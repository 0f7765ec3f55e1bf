/*
 * Extends ProcessorVO with an alternative FormConnectionVO, null until assigned, and a DCSManager
 * created per instance.
 */
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Util;

namespace JalvaTec.Services.Business.Processor.Core
{
    public class FormsProcessorVO : ProcessorVO
    {
        public FormConnectionVO AlternativeFormsConnection;
        public DCSManager DCSManager = new DCSManager();
    }
}
