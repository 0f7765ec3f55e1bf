/*
 * Extends IProcessor with the cold-queue and completion steps of a cancel-or-Inut processor.
 * CancelOrInut returns a bool. Completion is split into two methods: FinishProcess takes an int
 * cStat, and FinishProcessWithErrors takes nothing.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Cancel Or Inut Processor, as AbstractCancelOrInutProcessor (015) implements it.
    /// </summary>
    public interface ICancelOrInutProcessor : IProcessor
    {
        void EnqueueColdProcess(IDictionary<IProcessorDTO, ProcessVO> coldProcessDic);
        /// <summary>
        /// Both cold methods take the same IDictionary keyed by IProcessorDTO with ProcessVO
        /// values. A map filled here can therefore be handed to EnqueueColdProcess unchanged.
        /// </summary>
        void CreateColdAuthProcess(string autXml, ColdConnectionVO connectionCold, IDictionary<IProcessorDTO, ProcessVO> coldProcessDic, ProcessVO sendProcess);
        bool CancelOrInut();
        void FinishProcess(int cStat);
        void FinishProcessWithErrors();
        void Process();
        void Recovery(Exception ex);
    }
}
