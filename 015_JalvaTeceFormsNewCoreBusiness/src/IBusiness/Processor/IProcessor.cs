/*
 * Defines the base contract for processors. Each of the other processor interfaces listed
 * alongside derives from it, so any of them can be handled as an IProcessor through Process,
 * Recovery, Name, ProcessorData and VerifyLicense.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using JalvaTec.License.VO.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Processor, as AbstractProcessor (015) implements it.
    /// </summary>
    public interface IProcessor
    {
        void Process();
        IProcessorDTO ProcessorData { get; }
        void Recovery(Exception ex);
        string Name { get; }
        /// <summary>
        /// Takes the ProcessVO, a cnpj string and a ProductCode from the license library, and
        /// returns a bool.
        /// </summary>
        bool VerifyLicense(ProcessVO process, string cnpj, ProductCode product);
    }
}
