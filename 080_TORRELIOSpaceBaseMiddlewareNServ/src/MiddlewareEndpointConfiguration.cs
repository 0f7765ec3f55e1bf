/*
 * Extends the NServiceBus endpoint configuration with lookups into a middleware XML document. It
 * finds the Endpoint element whose Id child matches the identifier, then follows that endpoint's
 * SendOnly or BiDirectional settings to the Persistence and Transport elements with matching Id
 * attributes. The queue name goes to the base configuration as the endpoint name, while the
 * identifier is used only for the XML lookup. Connection strings are resolved from the document,
 * and event routing from dictionaries assigned by callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TORRELIO.Space.Base.Extensions;
using NServiceBus;
using NServiceBus.Logging;

namespace TORRELIO.Space.Base.Middleware.NServiceBus
{
    public class MiddlewareEndpointConfiguration : EndpointConfiguration
    {
        private readonly XDocument _middleware;
        private readonly string _nomeFila;
        private readonly string _identificadorFila;
        /// <summary>
        /// Cached result of ConfiguracaoFila; it is filled on first successful read and never
        /// reset.
        /// </summary>
        private XElement _fila;

        public Dictionary<string, List<Type>> RoteamentoComandos { get; set; }
        /// <summary>
        /// Keyed by queue name, since ObterRoteamentoEventosEndpoint looks up NomeFila; it must be
        /// assigned before that method runs.
        /// </summary>
        public Dictionary<string, List<Type>> RoteamentoEventos { get; set; }

        public MiddlewareEndpointConfiguration(string identificadorFila, string nomeFila, XDocument middleware) : base(nomeFila)
        {
            _middleware = middleware;
            _nomeFila = nomeFila;
            _identificadorFila = identificadorFila;
        }

        public XDocument Middleware => _middleware;
        public string NomeFila => _nomeFila;
        public string IdentificadorFila => _identificadorFila;

        public XElement ConfiguracaoFila
        {
            get
            {
                // A null result is not cached, so an unmatched identifier is searched again on
                // every read.
                if (_fila == null)
                {
                    var filas = _middleware.Root.Elements().Where(p => p.Name.LocalName == "Endpoint");
                    _fila = filas.FirstOrDefault(p => p.EncontrarElementoPorNome("Id").Value == _identificadorFila);
                }
                return _fila;
            }
        }

        public XElement ConfiguracaoPersistencia
        {
            get
            {
                var fila = ConfiguracaoFila;

                string persistenceId = null;
                // SendOnly takes precedence; BiDirectional is read only when the endpoint has no
                // SendOnly element.
                var sendOnlyCfg = fila.EncontrarElementoPorNome("SendOnly");
                if (sendOnlyCfg != null)
                    persistenceId = sendOnlyCfg.EncontrarElementoPorNome("PersistenceId").Value;
                else
                {
                    var biDirectionalCfg = fila.EncontrarElementoPorNome("BiDirectional");
                    persistenceId = biDirectionalCfg.EncontrarElementoPorNome("PersistenceId").Value;
                }

                // Null when no Persistence element carries that Id attribute.
                var persistence =
                    _middleware.Root.EncontrarElementosIrmãosPorNome("Persistence")
                        .FirstOrDefault(p => p.EncontrarAtributoPorNome("Id").Value == persistenceId);
                return persistence;
            }
        }
        
        public IEnumerable<XElement> ConfiguracaoConnectionStrings => _middleware.Root.EncontrarElementosIrmãosPorNome("ConnectionString");

        public string RetornarConnectionString(string conexaoAtual)
        {
            // The argument is first treated as a ConnectionString Id. "Principal" with a matching
            // element returns that element's text. An unknown Id, or a match with empty text,
            // returns the argument unchanged, so a literal connection string passes straight
            // through.
            var conexaoArquivo = ConfiguracaoConnectionStrings.FirstOrDefault(item => conexaoAtual == item?.EncontrarAtributoPorNome("Id")?.Value)?.Value ?? string.Empty;
            if (!string.IsNullOrEmpty(conexaoArquivo))
                return conexaoArquivo;
            
            return conexaoAtual;
        }

        public XElement ConfiguracaoTransporte
        {
            get
            {
                var fila = ConfiguracaoFila;

                string transporteId = null;
                var sendOnlyCfg = fila.EncontrarElementoPorNome("SendOnly");
                if (sendOnlyCfg != null)
                    transporteId = sendOnlyCfg.EncontrarElementoPorNome("TransportId").Value;
                else
                {
                    var biDirectionalCfg = fila.EncontrarElementoPorNome("BiDirectional");
                    transporteId = biDirectionalCfg.EncontrarElementoPorNome("TransportId").Value;
                }

                // Resolved like ConfiguracaoPersistencia, but through TransportId and Transport
                // elements; null when unmatched.
                var transporte =
                    _middleware.Root.EncontrarElementosIrmãosPorNome("Transport")
                        .FirstOrDefault(p => p.EncontrarAtributoPorNome("Id").Value == transporteId);
                return transporte;
            }
        }

        public IEnumerable<XElement> RetornarTodasFilas()
        {
            return _middleware.Root.EncontrarElementosIrmãosPorNome("Endpoint");
        }

        public List<Type> ObterRoteamentoEventosEndpoint()
        {
            // Returns null when the queue name has no entry, and throws if RoteamentoEventos was
            // never assigned.
            RoteamentoEventos.TryGetValue(_nomeFila, out var eventos);
            return eventos;
        }
    }
}
