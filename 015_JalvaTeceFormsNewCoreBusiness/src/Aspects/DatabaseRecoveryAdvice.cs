/*
 * Wraps an intercepted method call in a retry loop that only a normal return ends, returning the
 * call's result. On DatabaseConnectionCoreException the failure is logged to the management log. A
 * new AutoResetEvent is then registered with DatabaseFailManager, and the thread blocks on it
 * before calling again. Any other exception is logged and rethrown.
 */
using AopAlliance.Intercept;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.DatabaseFailManager;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Util.Log;
using System;
using System.Threading;

namespace JalvaTec.eForms.New.Core.Business.Aspects
{
    public class DatabaseRecoveryAdvice : IMethodInterceptor
    {
        public object Invoke(IMethodInvocation invocation)
        {
            Object returnMethod = null;
            while (true)
            {
                try
                {
                    returnMethod = invocation.Proceed();
                    // Only a call that completes leaves the loop, carrying its result out.
                    break;
                }
                catch (DatabaseConnectionCoreException e)
                {
                    Thread.Sleep(50);
                    var logger = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
                    ExceptionHelper.LogAllInnerException(e, logger, false);

                    // Starting unsignaled makes WaitOne block, and a new event per failure gives
                    // each retry its own signal.
                    var autoResetEvent = new AutoResetEvent(false);

                    DatabaseFailManager.Instance.AddResetEvent(autoResetEvent);

                    //Trava a thread até o evento ser liberado
                    autoResetEvent.WaitOne();

                    //Tenta executar a tarefa novamente
                }
                catch (Exception ex)
                {
                    Thread.Sleep(50);
                    var logger = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
                    ExceptionHelper.LogAllInnerException(ex, logger, false);

                    throw ex;
                }
            }
            return returnMethod;
        }
    }
}
