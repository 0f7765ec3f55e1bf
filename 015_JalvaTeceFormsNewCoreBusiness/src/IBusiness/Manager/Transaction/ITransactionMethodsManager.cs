/*
 * Collects actions with AddMethod or AddMethodOnTop, then runs them through Invoke under an
 * NHibernate flush mode that defaults to Auto; IDatabaseAccessFacade.InvokeTransactionMethods
 * accepts one of these managers.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using Spring.Transaction;
using Spring.Transaction.Interceptor;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction
{
    /// <summary>
    /// Transaction Methods Manager, as TransactionMethodsManager (015) implements it.
    /// </summary>
    public interface ITransactionMethodsManager
    {
        void Invoke(FlushMode flushmode = FlushMode.Auto);
        void AddMethod(Action action);
        void AddMethodOnTop(Action action);
    }
}
