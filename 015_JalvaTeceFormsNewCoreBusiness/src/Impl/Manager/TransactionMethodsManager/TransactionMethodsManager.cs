/*
 * Queues actions and runs them inside one Spring-managed transaction when Invoke is called.
 * Actions run in list order, and AddMethodOnTop places an action ahead of all those already
 * queued.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using log4net;
using JalvaTec.Util.Log;
using Spring.Transaction.Interceptor;
using NHibernate;
using Spring.Transaction;
using JalvaTec.eForms.New.Core.Business.Impl.Util;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.TransactionMethodsManager
{
    public class TransactionMethodsManager : ITransactionMethodsManager
    {
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
        List<Action> _transactionMethods = new List<Action>();


        /// <summary>
        /// Required joins an open transaction or starts one around this call.
        /// </summary>
        [Transaction(TransactionPropagation.Required)]
        public void Invoke(FlushMode flushmode = FlushMode.Auto)
        {
            // The session flush mode changes only for values other than Auto.
            if (flushmode != FlushMode.Auto)
                SessionHelper.GetCurrentSession().FlushMode = flushmode;

            var counter = 0;

            foreach (Action method in _transactionMethods)
            {
                method();

                counter++;
            }

            // The transaction commits: what the actions changed or deleted in the session is written.
            SessionHelper.GetCurrentSession().Flush();

            // Clearing happens only after every action and the flush succeed. If one throws, the
            // queue keeps all actions, including those already run, for the next Invoke.
            _transactionMethods.Clear();
        }

        public void AddMethod(Action action)
        {
            _transactionMethods.Add(action);
        }

        public void AddMethodOnTop(Action action)
        {
            _transactionMethods.Insert(0, action);
        }
    }
}
