/*
 * Runs print control as a started service that accepts print jobs and issues print calls for a
 * receive-print request against its base process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.PrintManager
{
    /// <summary>
    /// Print Control Manager, as PrintControlManager (015) implements it.
    /// </summary>
    public interface IPrintControlManager
    {
        void Start();
        /// <summary>
        /// transactionManager defaults to null, so callers may omit it.
        /// </summary>
        void CallPrint(IReceivePrintProcessDTO pp, bool printed, ProcessVO baseProcess, ITransactionMethodsManager transactionManager = null);
        void AddPrintJob(IReceivePrintProcessDTO printProcess);
    }
}
