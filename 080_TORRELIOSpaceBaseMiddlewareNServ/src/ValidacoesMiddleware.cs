/*
 * Validates a middleware XML document in two stages. The first checks it against an XSD embedded
 * in the assembly. The second checks ProcessId, PersistenceId, TransportId and EndpointId
 * references against the declared Ids and checks that connection strings are well formed. Each
 * stage gathers its problems into one message and throws ArgumentException, and the second stage
 * runs only when the schema passes.
 */
using TORRELIO.Space.Base.Extensions;
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Microsoft.Data.SqlClient;

namespace TORRELIO.Space.Base.Middleware.NServiceBus
{
    public class ValidacoesMiddleware
    {
        public void Validar(string xml)
        {
            ValidarSchemaXml(xml);
            ValidarEstruturaInternaXml(xml);
        }

        private void ValidarEstruturaInternaXml(string xml)
        {
            var documento = XDocument.Parse(xml);

            // Endpoint Ids come from an Id child element, while Process, Persistence and Transport
            // Ids come from an Id attribute, which matches how MiddlewareEndpointConfiguration
            // resolves them.
            var filas = documento.Root.EncontrarElementosIrmãosPorNome("Endpoint").Select(p => p.EncontrarElementoPorNome("Id").Value);
            var processos = documento.Root.EncontrarElementosIrmãosPorNome("Process").Select(p => p.EncontrarAtributoPorNome("Id").Value);
            var persistencias = documento.Root.EncontrarElementosIrmãosPorNome("Persistence").Select(p => p.EncontrarAtributoPorNome("Id").Value);
            var transportes = documento.Root.EncontrarElementosIrmãosPorNome("Transport").Select(p => p.EncontrarAtributoPorNome("Id").Value);

            var builder = new StringBuilder();

            ValidarIdentificadores(documento, "ProcessId", (id) =>
            {
                // SingleOrDefault yields null when the Id is undeclared. It throws
                // InvalidOperationException if two declarations share that Id, so a duplicate
                // aborts validation instead of being reported.
                if (processos.SingleOrDefault(p => p == id) == null)
                    builder.AppendLine($"Processo: {id} não foi encontrado na lista de processos parametrizados");
            });

            ValidarIdentificadores(documento, "PersistenceId", (id) =>
            {
                if (persistencias.SingleOrDefault(p => p == id) == null)
                    builder.AppendLine($"Persistencia: {id} não foi encontrado na lista de persistencias parametrizados");
            });

            ValidarIdentificadores(documento, "TransportId", (id) =>
            {
                if (transportes.SingleOrDefault(p => p == id) == null)
                    builder.AppendLine($"Transporte: {id} não foi encontrado na lista de transportes parametrizados");
            });

            ValidarIdentificadores(documento, "EndpointId", (id) =>
            {
                if (filas.SingleOrDefault(p => p == id) == null)
                    builder.AppendLine($"Fila: {id} não foi encontrada na lista de filas parametrizados");
            });

            ValidarConnectionStrings(documento, builder);

            // All reference and connection string problems are reported together in one exception.
            if (builder.Length > 0)
                throw new ArgumentException($"Xml do Middleware com definições incorretas nos seus identificadores. Erros: {builder.ToString()}");
        }

        private void ValidarConnectionStrings(XDocument documento, StringBuilder builder)
        {
            ValidarIdentificadoresDeConexao(documento, builder);
            ValidarConexoesMSSqlServer(documento, builder);
        }

        private void ValidarConexoesMSSqlServer(XDocument documento, StringBuilder builder)
        {
            // Only ConnectionString elements whose MSSqlServer attribute parses as true are
            // checked; a missing or non-boolean attribute skips the element.
            Array.ForEach(documento
               .Root
               .EncontrarElementosIrmãosPorNome("ConnectionString")
               .Where(item => bool.TryParse(item.EncontrarAtributoPorNome("MSSqlServer")?.Value, out var isMsSqlServer) && isMsSqlServer)
               .ToArray(),
               item => {

                   var conexao = item.EncontrarElementoPorNome("Connection")?.Value;

                   // The message lambda runs only when parsing fails, and it combines the element
                   // Id, the raw text and the parser's error.
                   ValidarConnectionStringBuilder(conexao, builder, (excp) => $"ConnectionString: { item.EncontrarAtributoPorNome("Id")?.Value } - { conexao } não esta no formato correto. Erro:" + excp.Message);
               });
        }

        private void ValidarConnectionStringBuilder(string conexao, StringBuilder builder, Func<Exception, string> mensagemErro)
        {
            try
            {
                // SqlConnectionStringBuilder throws on malformed text. The instance is discarded,
                // so this only checks format and opens no connection.
                new SqlConnectionStringBuilder(conexao);
            }
            catch (Exception ex)
            {
                builder.AppendLine(mensagemErro(ex));
            }
        }

        private void ValidarIdentificadoresDeConexao(XDocument documento, StringBuilder builder)
        {
            // ConnectionString elements without an Id attribute are treated as references, and
            // only those whose parent is named Sql are checked.
            var connectionsStringsComErros = documento
                .Root
                .EncontrarElementosPorNome("ConnectionString")
                .Where(item => item.EncontrarAtributoPorNome("Id") == null)
                .ToArray();

            // Declared Ids; this lazy query is enumerated again for each reference checked.
            var conexoesInformadas = documento
                .Root
                .EncontrarElementosIrmãosPorNome("ConnectionString")
                .Select(item => item.EncontrarAtributoPorNome("Id").Value);

            Array.ForEach(connectionsStringsComErros,
                item => {
                    if (item?.Parent?.Name.LocalName != "Sql") return;

                    var connId = item.Value;
                    // A reference that matches a declared Id passes. Otherwise its text must
                    // itself parse as a SQL connection string: an inline "Server=x;Database=y"
                    // passes, while an unknown name like "Principal" is reported.
                    if (!conexoesInformadas.Any(ci => ci == connId))
                        ValidarConnectionStringBuilder(connId, builder, (excp) => $"ConnectionString: { connId } não foi encontrada na lista de conexões parametrizados ou não esta no formato correto. Erro:" + excp.Message);
                }
            );
        }

        private void ValidarIdentificadores(XDocument documento, string nomeTag, Action<string> action)
        {
            var elementos = documento.EncontrarElementosPorNome(nomeTag).Select(p => p.Value);
            if (elementos.Any())
            {
                foreach (var id in elementos)
                {
                    action(id);
                }
            }
        }

        private void ValidarSchemaXml(string middlewareXml)
        {
            // The XSD is read from this assembly's embedded resources under this exact manifest
            // name.
            var schema = Assembly.GetExecutingAssembly().RetornarRecursoComoCadeiaDeCaracteres("TORRELIO.Space.Base.NServiceBus.Middleware.middleware.xsd");
            var schemaValidation = new SchemaValidation();
            schemaValidation.Validate(middlewareXml, schema);

            var errors = schemaValidation.Errors;
            // Any error-severity schema message aborts here with all messages listed one per line,
            // before the reference checks run.
            if (errors.Length != 0)
            {
                var message = new StringBuilder("Middleware validation error.").AppendLine();
                foreach (var error in errors)
                    message.AppendLine(error);
                throw new ArgumentException(message.ToString());
            }
        }
    }
}
