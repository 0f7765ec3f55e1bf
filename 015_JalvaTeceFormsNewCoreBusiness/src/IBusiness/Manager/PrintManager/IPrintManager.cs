using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.PrintManager
{
    /// <summary>
    /// Print Manager, as AbstractPrintManager (015) implements it; a thread of ConnectorServiceThreadManager.
    /// </summary>
    public interface IPrintManager : IThreadManager
    {
        void AddPrintProcessor(IProcessorDTO processor);
        bool HasPrintProcessor(String documentKey);
    }
}
