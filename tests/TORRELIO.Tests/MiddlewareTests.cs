using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using NServiceBus;
using TORRELIO.Space.Base.Middleware.NServiceBus;
using Xunit;

namespace TORRELIO.Tests
{
    /// <summary>
    /// A RabbitMQ node of the tests' own (Debian's rabbitmq-server) on 127.0.0.1:5699, its data in a temporary folder,
    /// stopped at the end.
    /// </summary>
    public sealed class RabbitMqNode : IDisposable
    {
        public const int Port = 5699;
        public const string ConnectionString = "host=127.0.0.1;port=5699;username=guest;password=guest";
        private readonly string _home = Path.Combine(Path.GetTempPath(), "torrelio-rabbitmq-" + Environment.ProcessId);
        private readonly bool _started;

        public RabbitMqNode()
        {
            if (Listening()) return;
            const string server = "/usr/lib/rabbitmq/bin/rabbitmq-server";
            if (!File.Exists(server)) throw new InvalidOperationException("RabbitMQ is not installed (Debian package rabbitmq-server)");
            Directory.CreateDirectory(_home);
            var start = Command(server, "");
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            var process = Process.Start(start);
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            _started = true;
            for (var until = DateTime.UtcNow.AddSeconds(90); !Listening(); Thread.Sleep(500))
                if (DateTime.UtcNow > until || process.HasExited) throw new InvalidOperationException("RabbitMQ did not start on port " + Port);
        }

        private ProcessStartInfo Command(string file, string arguments)
        {
            var info = new ProcessStartInfo(file, arguments) { UseShellExecute = false };
            info.Environment["HOME"] = _home;
            info.Environment["RABBITMQ_NODENAME"] = "torreliotests@localhost";
            info.Environment["RABBITMQ_NODE_IP_ADDRESS"] = "127.0.0.1";
            info.Environment["RABBITMQ_NODE_PORT"] = Port.ToString();
            info.Environment["RABBITMQ_DIST_PORT"] = (Port + 20000).ToString();
            info.Environment["RABBITMQ_MNESIA_BASE"] = Path.Combine(_home, "mnesia");
            info.Environment["RABBITMQ_LOG_BASE"] = Path.Combine(_home, "log");
            info.Environment["RABBITMQ_ENABLED_PLUGINS_FILE"] = Path.Combine(_home, "enabled_plugins");
            info.Environment["RABBITMQ_CONFIG_FILE"] = Path.Combine(_home, "rabbitmq");
            return info;
        }

        private static bool Listening()
        {
            try
            {
                using var client = new TcpClient();
                client.Connect("127.0.0.1", Port);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            if (!_started) return;
            using (var stop = Process.Start(Command("/usr/lib/rabbitmq/bin/rabbitmqctl", "stop")))
                stop.WaitForExit(60000);
            try { Directory.Delete(_home, true); } catch (IOException) { }
        }
    }

    public class RegistrarPedido : ICommand
    {
        public string Numero { get; set; }
    }

    public class RegistrarPedidoHandler : IHandleMessages<RegistrarPedido>
    {
        public static readonly TaskCompletionSource<string> Recebido = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);

        public Task Handle(RegistrarPedido message, IMessageHandlerContext context)
        {
            Recebido.TrySetResult(message.Numero);
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// 080's middleware XML, endpoint configuration and validation, and 058's RabbitMQ transport set-up, under NServiceBus
    /// (on its own trial: no licence is made) over a local RabbitMQ.
    /// </summary>
    public class MiddlewareTests : IClassFixture<RabbitMqNode>
    {
        internal static string Middleware(string processo = "p1") => $@"<Middleware>
  <General><AuditQueue>audit</AuditQueue><ErrorQueue>error</ErrorQueue><CreateQueues>true</CreateQueues></General>
  <Endpoint><Id>pedidos</Id><Name>Torrelio.Pedidos</Name><Active>true</Active>
    <BiDirectional><ProcessId>{processo}</ProcessId><PersistenceId>memoria</PersistenceId><TransportId>rabbit</TransportId></BiDirectional></Endpoint>
  <Process Id=""p1""><MaximumConcurrencyLevel>2</MaximumConcurrencyLevel><Audit>false</Audit></Process>
  <Persistence Id=""memoria""><Memory /></Persistence>
  <Transport Id=""rabbit""><TransportTransactionMode>ReceiveOnly</TransportTransactionMode><RabbitMQ><ConnectionString>broker</ConnectionString></RabbitMQ></Transport>
  <ConnectionString Id=""broker"">{RabbitMqNode.ConnectionString}</ConnectionString>
</Middleware>";

        [Fact]
        public async Task D10_EndpointFromTheMiddlewareXml_SendsAndHandlesACommandOverRabbitMQ()
        {
            string xml = Middleware();
            new ValidacoesMiddleware().Validar(xml);
            // The endpoint as the middleware's builder sets it up (the builder then adds the product's NServiceBus licence,
            // which the repository doesn't hold); 058's InicializacaoNSB, found by the scan, puts it on RabbitMQ.
            var cfg = new MiddlewareEndpointConfiguration("pedidos", "Torrelio.Pedidos", XDocument.Parse(xml))
            {
                RoteamentoComandos = new Dictionary<string, List<Type>> { ["Torrelio.Pedidos"] = new List<Type> { typeof(RegistrarPedido) } },
                RoteamentoEventos = new Dictionary<string, List<Type>>()
            };
            cfg.EnableInstallers();
            cfg.UseSerialization<NewtonsoftSerializer>();
            cfg.UsePersistence<InMemoryPersistence>();
            cfg.SendFailedMessagesTo("error");

            var endpoint = await Endpoint.Start(cfg);
            try
            {
                await endpoint.Send(new RegistrarPedido { Numero = "PED-10" });
                Assert.Same(RegistrarPedidoHandler.Recebido.Task, await Task.WhenAny(RegistrarPedidoHandler.Recebido.Task, Task.Delay(30000)));
                Assert.Equal("PED-10", await RegistrarPedidoHandler.Recebido.Task);
            }
            finally
            {
                await endpoint.Stop();
            }
        }
    }

    /// <summary>080's checks before any endpoint starts (no broker needed).</summary>
    public class MiddlewareValidationTests
    {
        private static string Middleware(string processo = "p1") => MiddlewareTests.Middleware(processo);

        [Fact]
        public void Middleware_UnknownProcessIsReported_AndNoEndpointStartsWithoutTheLicenceFile()
        {
            var erro = Assert.Throws<ArgumentException>(() => new ValidacoesMiddleware().Validar(Middleware("p9")));
            Assert.Contains("Processo: p9", erro.Message);
            Assert.Contains("p9", new MiddlewareImpl().ValidarXml(Middleware("p9")));

            Assert.ThrowsAny<ArgumentException>(() => new MiddlewareImpl().Iniciar(Middleware(), false, new string[0]));
        }
    }
}
