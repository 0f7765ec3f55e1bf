/*
 * Declares three ways to create a B2B process from a base ProcessVO: from document and
 * additional-data XML strings, the same with an events flag, or from a ProcessorEnum type with no
 * XML. Every overload needs an ILog, and the transaction manager is optional, defaulting to null.
 */
using System;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util
{
    /// <summary>
    /// B2B Helper, as B2BHelper (015) implements it.
    /// </summary>
    public interface IB2BHelper
    {
        void CreateB2BProcess(string documentXml, string additionalDataXml, ProcessVO baseProcess, ILog log, ITransactionMethodsManager transactionManager = null);
        void CreateB2BProcess(string documentXml, string additionalDataXml, ProcessVO baseProcess, bool events, ILog log, ITransactionMethodsManager transactionManager = null);
        void CreateB2BProcess(ProcessVO baseProcess, ProcessorEnum processType, ILog log, ITransactionMethodsManager transactionManager = null);
    }
}
