/*
 * Configures an NServiceBus endpoint to use RabbitMQ from an XML transport section held by a
 * MiddlewareEndpointConfiguration. Customize reads the "RabbitMQ" element for the connection
 * string, routing topology and durability, and reads queue type from the middleware "General"
 * section. It then registers command routes and, through DeterminarTransacao, the transaction
 * mode. Customize sets _transporteBase, which DeterminarTransacao reads, so the helper must only
 * run after it.
 */
using TORRELIO.Space.Base.Middleware.NServiceBus;
using TORRELIO.Space.Base.NServiceBus.Transporte;
using TORRELIO.Space.Base.Extensions;
using NServiceBus;
using NServiceBus.Logging;
using System.Linq;
using System;

namespace TORRELIO.Space.Base.NServiceBus.Transporte.RabbitMq
{
    public class InicializacaoNSB : INeedInitialization
    {
        /// <summary>
        /// Replaced on every Customize call and read only by DeterminarTransacao.
        /// </summary>
        private TransporteNSB _transporteBase;

        private static readonly ILog _logger = LogManager.GetLogger("Transporte.RabbitMQ");

        public void Customize(EndpointConfiguration configuration)
        {
            _transporteBase = new TransporteNSB();

            // Only the middleware configuration carries the XML sections and routes, so any other
            // configuration type is rejected rather than ignored.
            MiddlewareEndpointConfiguration? middlewareConfiguration = configuration as MiddlewareEndpointConfiguration;
            if (middlewareConfiguration == null)
                throw new ArgumentException("Não é possivel habilitar o transporte RabbitMQ pois o configurador não é do tipo 'MiddlewareEndpointConfiguration'");

            var transporte = middlewareConfiguration.ConfiguracaoTransporte;
            var transporteMsSql = transporte.EncontrarElementoPorNome("RabbitMQ");
            // With no "RabbitMQ" element the method returns without selecting any transport.
            if ((transporte is null) || (transporteMsSql is null))
                return;

            _logger.DebugFormat("Iniciando configurações de transporte RabbitMQ. Fila: {0} - {1}", middlewareConfiguration.IdentificadorFila, middlewareConfiguration.NomeFila);

            var transporteNSB = configuration.UseTransport<RabbitMQTransport>();
            var connectionString = middlewareConfiguration.RetornarConnectionString(transporteMsSql.EncontrarElementoPorNome("ConnectionString").Value);
            var topology = transporteMsSql.EncontrarElementoPorNome("RoutingTopology")?.Value ?? string.Empty;
            var disableDurableMessages = transporteMsSql.EncontrarElementoPorNome("DisableDurableMessages")?.Value ?? string.Empty;
            var publisherConfirm = transporteMsSql.EncontrarElementoPorNome("PublisherConfirm")?.Value ?? string.Empty;
            var sTypeQueue = middlewareConfiguration.Middleware.EncontrarElementoPorNome("General")?.EncontrarElementoPorNome("QueueType")?.Value ?? string.Empty;
            QueueType typeQueue = QueueType.Classic;

            // Only the exact, case-sensitive text "Quorum" selects quorum queues; empty, missing
            // or any other value keeps Classic.
            if (sTypeQueue == "Quorum")
                typeQueue = QueueType.Quorum;

            transporteNSB.ConnectionString(connectionString);

            // Any non-empty value other than "Conventional", such as "Direct", selects the direct
            // topology.
            if (string.IsNullOrEmpty(topology) || topology == "Conventional")
                transporteNSB.UseConventionalRoutingTopology(typeQueue);
            else
                transporteNSB.UseDirectRoutingTopology(typeQueue);

            // bool.Parse accepts "true" or "false" in any case; other text such as "yes" throws
            // FormatException.
            if (!string.IsNullOrEmpty(disableDurableMessages) && bool.Parse(disableDurableMessages))
            {
                configuration.DisableDurableMessages();
                transporteNSB.DisableDurableExchangesAndQueues();
            }

            var roteamento = transporteNSB.Routing();
            var roteamentoComandos = middlewareConfiguration?.RoteamentoComandos;

            // Flattens each endpoint's command list into pairs; an endpoint "A" with two commands
            // yields two RouteToEndpoint calls.
            var lista = roteamentoComandos?.SelectMany((kv) => kv.Value, ( kv, comando) => new
            {
                Comando = comando,
                Endpoint = kv.Key
            });

            lista?.ToList()?.ForEach(item => roteamento.RouteToEndpoint(item.Comando, item.Endpoint));

            DeterminarTransacao(transporte, transporteNSB);

            _logger.DebugFormat("Finalizando configurações de transporte RabbitMQ. Fila: {0} - {1}", middlewareConfiguration.IdentificadorFila, middlewareConfiguration.NomeFila);
        }

        private void DeterminarTransacao(System.Xml.Linq.XElement transporte, TransportExtensions<RabbitMQTransport> transporteNSB)
        {
            // Reads the mode from the outer transport element, not from the "RabbitMQ" child.
            TransportTransactionMode tipoTransacao = _transporteBase.RetornarTipoTransacao(transporte.EncontrarElementoPorNome("TransportTransactionMode").Value);
            // Any mode other than None or ReceiveOnly stops configuration with an exception.
            if (tipoTransacao is TransportTransactionMode.None or TransportTransactionMode.ReceiveOnly)
                transporteNSB.Transactions(tipoTransacao);
            else
                throw new ArgumentException("Tipo de transação pode ser somente None e ReceiveOnly");
        }
    }
}
