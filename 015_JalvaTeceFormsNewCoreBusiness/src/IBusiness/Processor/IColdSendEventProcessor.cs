/*
 * Extends IProcessor with a method that returns an event XML string for a given ProcessVO and a
 * getter for a ColdInstanceVO. Name, Process and Recovery repeat members already inherited from
 * IProcessor.
 */
using System;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Cold Send Event Processor, as AbstractColdSendEventProcessor (015) implements it.
    /// </summary>
    public interface IColdSendEventProcessor : IProcessor
    {
        string GetXmlEventB2B(ProcessVO process);
        ColdInstanceVO GetColdProcessorInstance();
        string Name { get; }
        void Process();
        void Recovery(Exception ex);
    }
}
