/*
 * Extends IProcessor with a method that returns a nullify XML string for a given ProcessVO and a
 * getter for a ColdInstanceVO. Process, Name and Recovery repeat inherited IProcessor members.
 */
using System;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using log4net;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Cold Send Nullify Processor, as AbstractColdSendNullifyProcessor (015) implements it.
    /// </summary>
    public interface IColdSendNullifyProcessor : IProcessor
    {
        ColdInstanceVO GetColdProcessorInstance();
        void Process();
        string Name { get; }
        void Recovery(Exception ex);
        string GetXmlNullifyB2B(ProcessVO process);
    }
}
