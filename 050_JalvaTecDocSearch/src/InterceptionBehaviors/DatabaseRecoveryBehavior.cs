using Microsoft.Practices.Unity.InterceptionExtension;
using JalvaTec.DocSearch.Domain.Helpers;
using JalvaTec.DocSearch.Domain.Service;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.DocSearch.InterceptionBehaviors
{
    /// <summary>
    /// Intercepta todos os métodos dos objetos com esse comportamento, e faz a recuperação do banco em caso de falha.
    /// </summary>
    public class DatabaseRecoveryBehavior : IInterceptionBehavior
    {
        /// <summary>
        /// Pega as interfaces que esse comportamento vai ignorar (aceitar chamadas - retornar sempre true em WillExecute)
        /// </summary>
        public IEnumerable<Type> GetRequiredInterfaces()
        {
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Intercepta todos os métodos dos objetos com esse comportamento, e faz a recuperação do banco em caso de falha.
        /// </summary>
        public IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext)
        {
            IMethodReturn result = null;

            do
            {
                // The call is retried with no limit as long as it fails with
                // DatabaseConnectionException, waiting on the repository for the connection
                // between attempts.
                result = getNext().Invoke(input, getNext);
                if (result.Exception is DatabaseConnectionException)
                {
                    (input.Target as DocSearchAbstractService).Repository.WaitConnection();
                }
            }
            while (result.Exception is DatabaseConnectionException);

            // Any other exception is returned unchanged for the outer behaviors and the caller to
            // handle.
            return result;
        }

        /// <summary>
        /// Sempre executa esse comportamento
        /// </summary>
        public bool WillExecute
        {
            get { return true; }
        }
    }
}
