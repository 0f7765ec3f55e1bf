/*
 * Extends IProcessor with a read-write list of IProcessorDTO entries. Because the setter is
 * public, callers can assign a new list rather than only mutate the one the getter returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using DCSCLIENTCOMPONENTLib;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using NHibernate;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Forms Batch Send Processor, as FormsBatchSendProcessor (015) implements it.
    /// </summary>
    public interface IFormsBatchSendProcessor : IProcessor
    {
        List<IProcessorDTO> ProcessorsList { get; set; }
        void Process();
        void Recovery(Exception ex);
    }
}
