/*
 * Extends IProcessor with a string Code, a CCeEvent step, and a lookup that returns a
 * FormConnectionVO for any IProcessor passed in.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using log4net;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// C Ce Event Processor, as AbstractCCeEventProcessor (015) implements it.
    /// </summary>
    public interface ICCeEventProcessor : IProcessor
    {
        string Code { get; }
        /// <summary>
        /// Process and Recovery redeclare IProcessor members, so one public method in an
        /// implementing class satisfies both interfaces.
        /// </summary>
        void Process();
        void Recovery(Exception ex);
        void CCeEvent();
        FormConnectionVO GetFormsConnection(IProcessor processor);
    }
}
