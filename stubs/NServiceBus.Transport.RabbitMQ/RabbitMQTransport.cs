// Stand-in for NServiceBus.RabbitMQ's RabbitMQTransport, QueueType and its configuration extensions (the members 058 calls).
using System;
using NServiceBus.Configuration.AdvancedExtensibility;
using NServiceBus.Settings;
using NServiceBus.Transport;
using NServiceBus.Transport.RabbitMQ;

namespace NServiceBus
{
    public enum QueueType
    {
        Classic,
        Quorum
    }

    public class RabbitMQTransport : TransportDefinition
    {
        public override string ExampleConnectionStringForErrorMessage => "host=localhost;username=guest;password=guest";

        public override TransportInfrastructure Initialize(SettingsHolder settings, string connectionString)
        {
            return new RabbitMQTransportInfrastructure(settings, connectionString);
        }
    }

    public static class RabbitMQTransportSettingsExtensions
    {
        internal const string DirectTopologyKey = "RabbitMQ.DirectRoutingTopology";
        internal const string QueueTypeKey = "RabbitMQ.QueueType";
        internal const string DurableKey = "RabbitMQ.DurableExchangesAndQueues";

        /// <summary>A fanout exchange per endpoint and per message type, the type exchanges bound along the type's hierarchy.</summary>
        public static TransportExtensions<RabbitMQTransport> UseConventionalRoutingTopology(this TransportExtensions<RabbitMQTransport> transport, QueueType queueType)
        {
            transport.GetSettings().Set(DirectTopologyKey, false);
            transport.GetSettings().Set(QueueTypeKey, queueType);
            return transport;
        }

        /// <summary>Sends straight to the destination queue; events go through one topic exchange keyed by the event type.</summary>
        public static TransportExtensions<RabbitMQTransport> UseDirectRoutingTopology(this TransportExtensions<RabbitMQTransport> transport, QueueType queueType)
        {
            transport.GetSettings().Set(DirectTopologyKey, true);
            transport.GetSettings().Set(QueueTypeKey, queueType);
            return transport;
        }

        public static TransportExtensions<RabbitMQTransport> DisableDurableExchangesAndQueues(this TransportExtensions<RabbitMQTransport> transport)
        {
            transport.GetSettings().Set(DurableKey, false);
            return transport;
        }
    }
}
