/*
 * Checks the NServiceBus middleware's validation before any endpoint starts, using a generated
 * configuration whose endpoint names a process Id passed in. An unknown process is reported both
 * by the validator, as an exception, and by ValidarXml, as returned text.
 */
using System;
using TORRELIO.Space.Base.Middleware.NServiceBus;
using Xunit;

namespace TORRELIO.Tests
{
    /// <summary>080's checks before any endpoint starts (no broker needed). The product's NServiceBus licence file isn't
    /// in the repository and none is made: the middleware starts no endpoint without it.</summary>
    public class MiddlewareValidationTests
    {
        /// <summary>
        /// Only the endpoint's ProcessId varies, and only process p1 is declared, so any other
        /// value refers to a process that does not exist.
        /// </summary>
        private static string Middleware(string processo = "p1") => $@"<Middleware>
  <General><AuditQueue>audit</AuditQueue><ErrorQueue>error</ErrorQueue><CreateQueues>true</CreateQueues></General>
  <Endpoint><Id>pedidos</Id><Name>Torrelio.Pedidos</Name><Active>true</Active>
    <BiDirectional><ProcessId>{processo}</ProcessId><PersistenceId>memoria</PersistenceId><TransportId>rabbit</TransportId></BiDirectional></Endpoint>
  <Process Id=""p1""><MaximumConcurrencyLevel>2</MaximumConcurrencyLevel><Audit>false</Audit></Process>
  <Persistence Id=""memoria""><Memory /></Persistence>
  <Transport Id=""rabbit""><TransportTransactionMode>ReceiveOnly</TransportTransactionMode><RabbitMQ><ConnectionString>broker</ConnectionString></RabbitMQ></Transport>
  <ConnectionString Id=""broker"">host=127.0.0.1;port=5699;username=guest;password=guest</ConnectionString>
</Middleware>";

        [Fact]
        public void D10_UnknownProcessIsReported_AndNoEndpointStartsWithoutTheLicenceFile()
        {
            var erro = Assert.Throws<ArgumentException>(() => new ValidacoesMiddleware().Validar(Middleware("p9")));
            Assert.Contains("Processo: p9", erro.Message);
            // ValidarXml returns its findings as text instead of throwing.
            Assert.Contains("p9", new MiddlewareImpl().ValidarXml(Middleware("p9")));

            // Uses the default p1 configuration, so this failure cannot come from the process
            // check.
            Assert.ThrowsAny<ArgumentException>(() => new MiddlewareImpl().Iniciar(Middleware(), false, new string[0]));
        }
    }
}
