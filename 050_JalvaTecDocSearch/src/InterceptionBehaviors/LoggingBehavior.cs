using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Practices.Unity.InterceptionExtension;
using JalvaTec.DocSearch.Domain.Util;

namespace JalvaTec.DocSearch.InterceptionBehaviors
{
    /// <summary>
    /// Intercepta todos os métodos dos objetos com esse comportamento, e faz o log antes e depois da execução
    /// </summary>
    public class LoggingBehavior : IInterceptionBehavior
    {
        DocSearchLogFactory _log;

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public LoggingBehavior()
        {
            _log = DocSearchLogFactory.Instance;
        }

        /// <summary>
        /// Pega as interfaces que esse comportamento vai ignorar (aceitar chamadas - retornar sempre true em WillExecute)
        /// </summary>
        public IEnumerable<Type> GetRequiredInterfaces()
        {
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Intercepta todos os métodos dos objetos com esse comportamento, e faz o log antes e depois da execução
        /// </summary>
        public IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext)
        {
            // LOG das entradas do metodo
            var strParams = new StringBuilder();           
            string strInput = string.Empty;
            // Builds "name:value, " pairs and then trims the final ", ", so a call without
            // arguments logs empty parentheses.
            for (int i = 0; i < input.Arguments.Count; i++)
            {
                var parameter = input.Arguments.GetParameterInfo(i);
                strParams.AppendFormat("{0}:{1}, ", parameter.Name, input.Arguments[i]);
            }
            if (strParams.Length > 2) strInput = strParams.ToString().Remove(strParams.Length - 2, 2);

            // Every intercepted call is logged at entry and exit with its argument and return
            // values.
            _log.DebugFormat("Entrando no metodo: {0}.{1}({2})", input.MethodBase.DeclaringType.Name, input.MethodBase.Name,strInput  );

            // Chamada do proximo método do stack
            var result = getNext().Invoke(input, getNext);

            // LOG da saída do metodo
            _log.DebugFormat("Saindo do metodo: {0}.{1}. Retorno: {2}", input.MethodBase.DeclaringType.Name, input.MethodBase.Name, result.ReturnValue);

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
