/*
 * Drops the large XML and document payloads that processors hold so they can be garbage collected,
 * but only when the registry configuration's ShortMemory flag is on. Four public overloads accept
 * one or many processors, either as DTOs or as IProcessor wrappers whose ProcessorData is cleared.
 * Each overload checks the flag before handing off to the one private clearing routine.
 */
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    public class MemoryHelper
    {
        /// <summary>
        /// After this runs, these four properties read null, so call it only once the processor's
        /// XML is no longer needed.
        /// </summary>
        private static void FreeMemory(IProcessorDTO proc)
        {
            proc.ExtraDoc = null;
            proc.eXml = null;
            proc.eAutXml = null;
            proc.XmlData = null;
        }

        public static void FreeMemoryOfProcessors(List<IProcessorDTO> processors)
        {
            if (!RegistryConfiguration.Instance.ShortMemory)
                return;

            foreach (IProcessorDTO p in processors)
            {
                FreeMemory(p);
            }
        }

        public static void FreeMemoryOfProcessors(List<IProcessor> processors)
        {
            if (!RegistryConfiguration.Instance.ShortMemory)
                return;

            foreach (IProcessor p in processors)
            {
                FreeMemory(p.ProcessorData);
            }
        }

        public static void FreeMemoryOfProcessors(IProcessorDTO processors)
        {
            if (!RegistryConfiguration.Instance.ShortMemory)
                return;

            FreeMemory(processors);
        }

        public static void FreeMemoryOfProcessors(IProcessor processors)
        {
            if (!RegistryConfiguration.Instance.ShortMemory)
                return;

            FreeMemory(processors.ProcessorData);
        }

    }
}
