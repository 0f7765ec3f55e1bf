/*
 * Extends IProcessorHelper with CTe steps that start from a processor DTO: creating a consult
 * IProcessor for a process, and reading the CteConnectionVO it uses.
 */
using System;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;

using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;

namespace JalvaTec.eForms.New.ICTeServices.Interfaces.Util
{
    /// <summary>
    /// Processor HelperC Te, as ProcessorHelperCTe (017) implements it.
    /// </summary>
    public interface IProcessorHelperCTe : IProcessorHelper
    {
        IProcessor CreateConsultProcess(IProcessorDTO processor, ProcessVO process, ProcessorEnum consultProcessKind, string kindConsult);
        /// <summary>
        /// Takes the same input as GetConnection below, plus a typeProcess string.
        /// </summary>
        CteConnectionVO GetConnectionForCanInu(IProcessorDTO processor, string typeProcess);
        CteConnectionVO GetConnection(IProcessorDTO processor);
    }
}
