using System;
using System.Collections.Generic;
using System.Threading;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager
{
    /// <summary>
    /// Forms Server Error Manager, as FormsServerErrorManager (015) implements it.
    /// </summary>
    public interface IFormsServerErrorManager
    {
        void Add(IProcessor formsProcessor);
        void Start();
    }
}
