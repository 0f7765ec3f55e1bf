/*
 * Contracts for a component that builds message endpoints from middleware XML and later stops
 * them, and for a watcher that hands reloaded XML text back to that component.
 */
using System;
using NServiceBus;

namespace TORRELIO.Space.Base.Middleware.NServiceBus
{
    public interface IMiddleware
    {
        IMessageSession RetornarInstanciaNSB(string endpointId);
        void Iniciar(string middlewareXml, bool emParalelo, string[] handlerAssemblyNames, Action<MiddlewareEndpointConfiguration> action = null);

        void Criar(string middlewareXml, bool emParalelo, string[] handlerAssemblyNames, Action<MiddlewareEndpointConfiguration> action = null);


		/// <summary>
		/// Returns null for valid XML; otherwise the validation error message.
		/// </summary>
		string ValidarXml(string xml);
		void Finalizar();
    }

    public interface IMiddlewareFileWatcher
    {
        void Inicializar(string arquivoMiddlewareXml, Action<IMiddleware, string> alterarMiddlewareXml);

        void Finalizar();
    }
}
