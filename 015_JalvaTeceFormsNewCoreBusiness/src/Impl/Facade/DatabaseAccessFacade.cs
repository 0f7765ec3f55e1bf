/*
 * Runs work handed in by callers. The transaction overload passes the flush mode, Auto by default,
 * on to the transaction methods manager. The single-method overloads invoke the delegate and
 * return its result.
 */
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using NHibernate;
using System;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.New.Core.Business.Impl.Facade
{
	[ExcludeFromCodeCoverage]
	public class DatabaseAccessFacade : JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade.IDatabaseAccessFacade
	{
		public void InvokeTransactionMethods(ITransactionMethodsManager transactinMethodsManager, FlushMode flushmode = FlushMode.Auto)
		{
			transactinMethodsManager.Invoke(flushmode);
		}

		public void InvokeSingleMethod(Action action)
		{
			action.Invoke();
		}

		public T InvokeSingleMethod<T>(Func<T> func)
		{
			return func.Invoke();
		}
	}
}
