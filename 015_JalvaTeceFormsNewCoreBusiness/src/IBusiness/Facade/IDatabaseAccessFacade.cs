/*
 * Runs database work either as a batch queued in an ITransactionMethodsManager or as a single
 * delegate; the generic form returns the delegate's result.
 */
using System;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using NHibernate;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade
{
    /// <summary>
    /// Database Access Facade, as DatabaseAccessFacade (015) implements it.
    /// </summary>
    public interface IDatabaseAccessFacade
    {
        void InvokeTransactionMethods(ITransactionMethodsManager transactinMethodsManager, FlushMode flushmode = FlushMode.Auto);
        void InvokeSingleMethod(Action action);
        T InvokeSingleMethod<T>(Func<T> func);
    }
}
