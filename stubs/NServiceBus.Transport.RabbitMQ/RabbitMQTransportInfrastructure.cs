// Stand-in for NServiceBus.RabbitMQ's transport infrastructure: connection string, topology, queue creation, sending,
// receiving and subscriptions, each handed on to RabbitMQ.Client.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using NServiceBus.Extensibility;
using NServiceBus.Routing;
using NServiceBus.Settings;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;

namespace NServiceBus.Transport.RabbitMQ
{
    sealed class RabbitMQTransportInfrastructure : TransportInfrastructure
    {
        private readonly SettingsHolder _settings;
        private readonly ConnectionFactory _factory;
        private readonly Topology _topology;
        private readonly Lazy<MessageDispatcher> _dispatcher;

        public RabbitMQTransportInfrastructure(SettingsHolder settings, string connectionString)
        {
            _settings = settings;
            _factory = ConnectionFactoryFor(connectionString);
            _topology = new Topology(
                settings.GetOrDefault<bool>(RabbitMQTransportSettingsExtensions.DirectTopologyKey),
                settings.GetOrDefault<QueueType>(RabbitMQTransportSettingsExtensions.QueueTypeKey),
                !settings.HasSetting(RabbitMQTransportSettingsExtensions.DurableKey) || settings.Get<bool>(RabbitMQTransportSettingsExtensions.DurableKey));
            _dispatcher = new Lazy<MessageDispatcher>(() => new MessageDispatcher(_factory, _topology));
        }

        /// <summary>host=...;port=...;virtualhost=...;username=...;password=... or an amqp:// address.</summary>
        internal static ConnectionFactory ConnectionFactoryFor(string connectionString)
        {
            var factory = new ConnectionFactory { HostName = "localhost" };
            if (connectionString.StartsWith("amqp", StringComparison.OrdinalIgnoreCase))
            {
                factory.Uri = new Uri(connectionString);
                return factory;
            }
            // Only host, port, virtualhost, username or user, and password are accepted, and any
            // other key throws. The library also accepts keys such as requestedHeartbeat and
            // useTls.
            foreach (var part in connectionString.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var pair = part.Split(new[] { '=' }, 2);
                if (pair.Length != 2) throw new ArgumentException("Invalid RabbitMQ connection string part: " + part);
                var value = pair[1].Trim();
                switch (pair[0].Trim().ToLowerInvariant())
                {
                    case "host": factory.HostName = value; break;
                    case "port": factory.Port = int.Parse(value); break;
                    case "virtualhost": factory.VirtualHost = value; break;
                    case "username": case "user": factory.UserName = value; break;
                    case "password": factory.Password = value; break;
                    default: throw new ArgumentException("Unknown RabbitMQ connection string key: " + pair[0]);
                }
            }
            return factory;
        }

        /// <summary>
        /// No delivery constraints are declared, and no delay exchanges are created, so delayed
        /// delivery and time-to-be-received are not offered natively here. The library supports
        /// both natively.
        /// </summary>
        public override IEnumerable<Type> DeliveryConstraints => Enumerable.Empty<Type>();

        public override TransportTransactionMode TransactionMode => TransportTransactionMode.ReceiveOnly;

        public override OutboundRoutingPolicy OutboundRoutingPolicy =>
            new OutboundRoutingPolicy(OutboundRoutingType.Unicast, OutboundRoutingType.Multicast, OutboundRoutingType.Unicast);

        public override TransportReceiveInfrastructure ConfigureReceiveInfrastructure()
        {
            return new TransportReceiveInfrastructure(
                () => new MessagePump(_factory),
                () => new QueueCreator(_factory, _topology),
                () => Task.FromResult(StartupCheckResult.Success));
        }

        public override TransportSendInfrastructure ConfigureSendInfrastructure()
        {
            return new TransportSendInfrastructure(() => _dispatcher.Value, () => Task.FromResult(StartupCheckResult.Success));
        }

        public override TransportSubscriptionInfrastructure ConfigureSubscriptionInfrastructure()
        {
            return new TransportSubscriptionInfrastructure(() => new SubscriptionManager(_factory, _topology, _settings.LocalAddress()));
        }

        public override EndpointInstance BindToLocalEndpoint(EndpointInstance instance) => instance;

        /// <summary>The endpoint name, "-discriminator" for an individualized address and ".qualifier" for a satellite queue.</summary>
        public override string ToTransportAddress(LogicalAddress logicalAddress)
        {
            var queue = new StringBuilder(logicalAddress.EndpointInstance.Endpoint);
            if (logicalAddress.EndpointInstance.Discriminator != null)
                queue.Append("-").Append(logicalAddress.EndpointInstance.Discriminator);
            if (logicalAddress.Qualifier != null)
                queue.Append(".").Append(logicalAddress.Qualifier);
            return queue.ToString();
        }

        public override Task Stop()
        {
            if (_dispatcher.IsValueCreated) _dispatcher.Value.Dispose();
            return Task.CompletedTask;
        }
    }

    /// <summary>Where queues, sends, events and subscriptions go in the conventional or the direct routing topology.</summary>
    sealed class Topology
    {
        private const string DirectEventExchange = "amq.topic";
        private readonly bool _direct;
        private readonly QueueType _queueType;

        public Topology(bool direct, QueueType queueType, bool durable)
        {
            _direct = direct;
            _queueType = queueType;
            Durable = durable;
        }

        public bool Durable { get; }

        public void DeclareQueue(IModel channel, string queue)
        {
            var arguments = _queueType == QueueType.Quorum ? new Dictionary<string, object> { { "x-queue-type", "quorum" } } : null;
            channel.QueueDeclare(queue, Durable || _queueType == QueueType.Quorum, false, false, arguments);
            if (_direct) return;
            channel.ExchangeDeclare(queue, ExchangeType.Fanout, Durable);
            channel.QueueBind(queue, queue, string.Empty);
        }

        public void Send(IModel channel, string destination, IBasicProperties properties, byte[] body)
        {
            if (_direct) channel.BasicPublish(string.Empty, destination, false, properties, body);
            else channel.BasicPublish(destination, string.Empty, false, properties, body);
        }

        public void Publish(IModel channel, Type eventType, IBasicProperties properties, byte[] body)
        {
            if (_direct)
            {
                channel.BasicPublish(DirectEventExchange, eventType.FullName, false, properties, body);
                return;
            }
            DeclareTypeHierarchy(channel, eventType);
            channel.BasicPublish(ExchangeName(eventType), string.Empty, false, properties, body);
        }

        public void Subscribe(IModel channel, Type eventType, string queue)
        {
            if (_direct)
            {
                channel.QueueBind(queue, DirectEventExchange, eventType.FullName);
                return;
            }
            DeclareTypeHierarchy(channel, eventType);
            channel.ExchangeBind(queue, ExchangeName(eventType), string.Empty);
        }

        public void Unsubscribe(IModel channel, Type eventType, string queue)
        {
            if (_direct) channel.QueueUnbind(queue, DirectEventExchange, eventType.FullName, null);
            else channel.ExchangeUnbind(queue, ExchangeName(eventType), string.Empty);
        }

        private static string ExchangeName(Type type) => type.Namespace + ":" + type.Name;

        // An event reaches the subscribers of each of its base types and interfaces: the type's exchange is bound to theirs.
        private void DeclareTypeHierarchy(IModel channel, Type type)
        {
            channel.ExchangeDeclare(ExchangeName(type), ExchangeType.Fanout, Durable);
            var parents = type.GetInterfaces().Where(i => !type.BaseType?.GetInterfaces().Contains(i) ?? true).ToList();
            if (type.BaseType != null && type.BaseType != typeof(object)) parents.Add(type.BaseType);
            foreach (var parent in parents)
            {
                DeclareTypeHierarchy(channel, parent);
                channel.ExchangeBind(ExchangeName(parent), ExchangeName(type), string.Empty);
            }
        }
    }

    sealed class QueueCreator : ICreateQueues
    {
        private readonly ConnectionFactory _factory;
        private readonly Topology _topology;

        public QueueCreator(ConnectionFactory factory, Topology topology)
        {
            _factory = factory;
            _topology = topology;
        }

        public Task CreateQueueIfNecessary(QueueBindings queueBindings, string identity)
        {
            using (var connection = _factory.CreateConnection("NServiceBus queue creation"))
            using (var channel = connection.CreateModel())
                foreach (var queue in queueBindings.ReceivingAddresses.Concat(queueBindings.SendingAddresses).Distinct())
                    _topology.DeclareQueue(channel, queue);
            return Task.CompletedTask;
        }
    }

    sealed class MessageDispatcher : IDispatchMessages, IDisposable
    {
        private readonly ConnectionFactory _factory;
        private readonly Topology _topology;
        private readonly object _gate = new object();
        private IConnection _connection;
        private IModel _channel;

        public MessageDispatcher(ConnectionFactory factory, Topology topology)
        {
            _factory = factory;
            _topology = topology;
        }

        /// <summary>
        /// Sends go out on one shared channel without publisher confirms, and the method returns as
        /// soon as BasicPublish has been called. The library by default waits for the broker to
        /// confirm each send.
        /// </summary>
        public Task Dispatch(TransportOperations outgoingMessages, TransportTransaction transaction, ContextBag context)
        {
            // One channel for all sends, used by one caller at a time.
            lock (_gate)
            {
                if (_channel == null || _channel.IsClosed)
                {
                    _connection?.Dispose();
                    _connection = _factory.CreateConnection("NServiceBus dispatcher");
                    _channel = _connection.CreateModel();
                }
                foreach (var operation in outgoingMessages.UnicastTransportOperations)
                    _topology.Send(_channel, operation.Destination, Properties(operation.Message), operation.Message.Body);
                foreach (var operation in outgoingMessages.MulticastTransportOperations)
                    _topology.Publish(_channel, operation.MessageType, Properties(operation.Message), operation.Message.Body);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Only MessageId, Persistent and Headers are set. The library also fills in properties
        /// such as correlation id, reply-to, content type and message type from the NServiceBus
        /// headers.
        /// </summary>
        private IBasicProperties Properties(OutgoingMessage message)
        {
            var properties = _channel.CreateBasicProperties();
            properties.MessageId = message.MessageId;
            properties.Persistent = _topology.Durable && !message.Headers.ContainsKey(Headers.NonDurableMessage);
            properties.Headers = message.Headers.ToDictionary(h => h.Key, h => (object)h.Value);
            return properties;
        }

        public void Dispose()
        {
            lock (_gate)
            {
                _channel?.Dispose();
                _connection?.Dispose();
                _channel = null;
                _connection = null;
            }
        }
    }

    sealed class MessagePump : IPushMessages
    {
        private readonly ConnectionFactory _factory;
        private readonly ConcurrentDictionary<string, int> _failures = new ConcurrentDictionary<string, int>();
        private Func<MessageContext, Task> _onMessage;
        private Func<ErrorContext, Task<ErrorHandleResult>> _onError;
        private CriticalError _criticalError;
        private PushSettings _settings;
        private IConnection _connection;
        private IModel _channel;
        private string _consumerTag;
        private bool _autoAck;

        public MessagePump(ConnectionFactory factory)
        {
            _factory = factory;
        }

        public Task Init(Func<MessageContext, Task> onMessage, Func<ErrorContext, Task<ErrorHandleResult>> onError, CriticalError criticalError, PushSettings settings)
        {
            _onMessage = onMessage;
            _onError = onError;
            _criticalError = criticalError;
            _settings = settings;
            if (settings.PurgeOnStartup)
                using (var connection = _factory.CreateConnection("NServiceBus purge"))
                using (var channel = connection.CreateModel())
                    channel.QueuePurge(settings.InputQueue);
            return Task.CompletedTask;
        }

        public void Start(PushRuntimeSettings limitations)
        {
            var factory = new ConnectionFactory
            {
                Endpoint = _factory.Endpoint, VirtualHost = _factory.VirtualHost, UserName = _factory.UserName, Password = _factory.Password,
                DispatchConsumersAsync = true, ConsumerDispatchConcurrency = Math.Max(1, limitations.MaxConcurrency)
            };
            _connection = factory.CreateConnection("NServiceBus message pump " + _settings.InputQueue);
            _channel = _connection.CreateModel();
            // The stub prefetches twice the maximum concurrency, so a limit of 10 gives 20. The
            // library's default prefetch is three times the maximum concurrency.
            _channel.BasicQos(0, (ushort)Math.Min(ushort.MaxValue, Math.Max(1, limitations.MaxConcurrency) * 2), false);
            _autoAck = _settings.RequiredTransactionMode == TransportTransactionMode.None;
            var consumer = new AsyncEventingBasicConsumer(_channel);
            consumer.Received += OnReceived;
            _consumerTag = _channel.BasicConsume(_settings.InputQueue, _autoAck, consumer);
        }

        private async Task OnReceived(object sender, BasicDeliverEventArgs delivery)
        {
            var body = delivery.Body.ToArray();
            var headers = (delivery.BasicProperties.Headers ?? new Dictionary<string, object>())
                .ToDictionary(h => h.Key, h => h.Value is byte[] bytes ? Encoding.UTF8.GetString(bytes) : h.Value?.ToString());
            var messageId = delivery.BasicProperties.MessageId
                ?? (headers.TryGetValue(Headers.MessageId, out var id) ? id : delivery.DeliveryTag.ToString());
            bool acknowledge = true;
            try
            {
                using (var cancellation = new CancellationTokenSource())
                {
                    await _onMessage(new MessageContext(messageId, headers, body, new TransportTransaction(), cancellation, new ContextBag())).ConfigureAwait(false);
                    // A handler that aborts the receive has the message delivered again.
                    acknowledge = !cancellation.IsCancellationRequested;
                }
                _failures.TryRemove(messageId, out _);
            }
            catch (Exception ex)
            {
                int attempts = _failures.AddOrUpdate(messageId, 1, (key, count) => count + 1);
                ErrorHandleResult result;
                try
                {
                    result = await _onError(new ErrorContext(ex, headers, messageId, body, new TransportTransaction(), attempts)).ConfigureAwait(false);
                }
                catch (Exception recoverabilityException)
                {
                    _criticalError.Raise("Failed to execute recoverability policy for message with native ID: `" + messageId + "`", recoverabilityException);
                    result = ErrorHandleResult.RetryRequired;
                }
                acknowledge = result == ErrorHandleResult.Handled;
                if (acknowledge) _failures.TryRemove(messageId, out _);
            }
            if (_autoAck) return;
            if (acknowledge) _channel.BasicAck(delivery.DeliveryTag, false);
            else _channel.BasicReject(delivery.DeliveryTag, true);
        }

        /// <summary>
        /// The consumer is cancelled and the channel and connection are closed at once, without
        /// waiting for messages still in handlers. The library waits for in-flight messages to
        /// finish before it closes the connection.
        /// </summary>
        public Task Stop()
        {
            if (_channel != null && _channel.IsOpen && _consumerTag != null) _channel.BasicCancel(_consumerTag);
            _channel?.Dispose();
            _connection?.Dispose();
            return Task.CompletedTask;
        }
    }

    sealed class SubscriptionManager : IManageSubscriptions
    {
        private readonly ConnectionFactory _factory;
        private readonly Topology _topology;
        private readonly string _localQueue;

        public SubscriptionManager(ConnectionFactory factory, Topology topology, string localQueue)
        {
            _factory = factory;
            _topology = topology;
            _localQueue = localQueue;
        }

        public Task Subscribe(Type eventType, ContextBag context)
        {
            using (var connection = _factory.CreateConnection("NServiceBus subscription"))
            using (var channel = connection.CreateModel())
                _topology.Subscribe(channel, eventType, _localQueue);
            return Task.CompletedTask;
        }

        public Task Unsubscribe(Type eventType, ContextBag context)
        {
            using (var connection = _factory.CreateConnection("NServiceBus subscription"))
            using (var channel = connection.CreateModel())
                _topology.Unsubscribe(channel, eventType, _localQueue);
            return Task.CompletedTask;
        }
    }
}
