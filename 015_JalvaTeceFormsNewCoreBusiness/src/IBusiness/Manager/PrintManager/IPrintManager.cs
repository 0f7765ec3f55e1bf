using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.PrintManager
{
    /// <summary>
    /// Print Manager, as AbstractPrintManager (015) implements it.
    /// </summary>
    public interface IPrintManager
    {
        void Start();
        void AddPrintProcessor(IProcessorDTO processor);
        bool HasPrintProcessor(String documentKey);
    }
}
