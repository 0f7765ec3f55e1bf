using Microsoft.Extensions.DependencyInjection;
using TORRELIO.MicroServico.Base.ProvedorServicos;
using System;

namespace TORRELIO.MicroServico.Base.ProvedorServico.MSDI
{
    /// <summary>
    /// Provedor de servicos para o a biblioteca MSDependecyInjection
    /// </summary>
    internal class ProvedorServicoMSDependencyInjection : IProvedorServico
    {
        /// <summary>
        /// Instancia de provedor de servicos
        /// </summary>
        private readonly IServiceProvider _provedor;

        /// <summary>
        /// Cria uma instancia de provedor de servico
        /// </summary>
        /// <param name="provedor">Provedor de servico</param>
        public ProvedorServicoMSDependencyInjection(IServiceProvider provedor)
        {
            // The container injects the provider that resolved this wrapper, so scoped services
            // come from that same scope.
            _provedor = provedor;
        }

        /// <summary>
        /// Retorna um determinado servico solicitado
        /// </summary>
        /// <typeparam name="T">Servico de retorno</typeparam>
        /// <returns>Servico desejado</returns>
        public T RetornarServico<T>()
        {

            // If T is not registered, this returns default(T), meaning null for reference types,
            // instead of throwing; callers must handle that.
            return _provedor.GetService<T>();
        }

        /// <summary>
        /// Retorna um determinado servico solicitado
        /// </summary>
        /// <param name="tipoServico">Tipo servico de retorno</param>
        /// <returns>Servico desejado</returns>
        public object RetornarServico(Type tipoServico)
        {

            // Returns null when the type is not registered, so callers must check the result
            // before casting or using it.
            return _provedor.GetService(tipoServico);
        }
    }
}
