using System;
using System.Collections.Concurrent;
using System.IO;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Microsoft.Win32;
using JalvaTec.DocSearch.Domain.Configuration;
using JalvaTec.DocSearch.Domain.Helpers;
using JalvaTec.DocSearch.Domain.NHibernate.Repository;
using JalvaTec.DocSearch.Domain.Processors;
using JalvaTec.DocSearch.Domain.Repository;
using JalvaTec.DocSearch.Domain.Service;
using JalvaTec.DocSearch.Domain.Util;
using JalvaTec.DocSearch.Domain.VO;
using JalvaTec.Security;

namespace JalvaTec.DocSearch
{
    /// <summary>
    /// Classe para controle das requisições de consulta.
    /// </summary>
    public class DocSearchManager
    {
        private const string REGISTRY = @"SYSTEM\CurrentControlSet\services\";
        private const string SERVICE_NAME = "JalvaTecDocSearchService";
        private const string VALUE_NAME = "ImagePath";
        private const string FILE_NAME = "JalvaTec.DocSearch.config";

        private DocSearchLogFactory _log;

        /// <summary>
        /// Retorna o manipulador do consulta.
        /// </summary>
        public DocSearchExecutor Executor { get; set; }

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        public DocSearchManager(CertificatesConfigVO certsConfig)
        {
            // The config file is looked up next to the Windows service executable, so client and
            // service share one configuration file.
            string configPath = GetConfigurationPath(SERVICE_NAME);
            DocSearchConfiguration.Instance.CertificatesConfiguration = certsConfig;
            DocSearchConfiguration.Instance.LoadConfiguration(configPath);
            // The client works in a sibling folder of the configured one with "_Client" appended,
            // e.g. "C:\\Work\\Data" becomes "C:\\Work_Client".
            DocSearchConfiguration.Instance.WorkFolder = Path.GetDirectoryName(DocSearchConfiguration.Instance.WorkFolder) + "_Client";
            // The log factory is disposed before the executor is built, so the executor and this
            // manager both pick up the instance created after the new configuration was loaded.
            DocSearchLogFactory.Instance.Dispose();
            Executor = new DocSearchExecutor();
            _log = DocSearchLogFactory.Instance;
        }

        /// <summary>
        /// Adiciona uma nova requisição ao processador, apenas identifica o WebService e formato, apenas para o VO.
        /// </summary>
        /// <param name="groupId">Codigo do grupo gerencial</param>
        /// <param name="identify">Identificação da requisição.</param>
        /// <param name="header">WebService do objeto.</param>
        /// <param name="message">Parametros como uma string soap no formato Vo</param>
        /// <returns>Objeto protocolo do Docsearch</returns>
        public virtual string AddRequest(int groupId, string identify, object header, string message)
        {
            try
            {
                _log.DebugFormat("Adicionando requisição (groupId: {0}, identify: {1})", groupId, identify);

                if (string.IsNullOrEmpty(identify))
                    throw new ArgumentNullException("identify", "O valor identify é obrigatório");
                if (header == null)
                    throw new ArgumentNullException("header", "Objeto proxy de referencia ao WebService não pode ser vazio.");

                string type = string.Empty;
                // Generated SOAP proxies are identified by their class name, which must match a
                // configured SupportedType; any other header object is handled as "WSParam".
                if (header is System.Web.Services.Protocols.SoapHttpClientProtocol)
                {
                    type = header.GetType().Name;
                }
                else
                {
                    type = "WSParam";
                }

                // Carregando o serviço especifico o tipo informado
                DocSearchAbstractService service = GetSpecificService(type);

                // Criando a requisição                  
                var request = new DocSearchRequest();

                request.GroupID = groupId;
                request.Identify = identify;
                // Identificando o serializador de cabeçalho a partir do serviço criado
                using (DocSearchAbstractProcessor processor = service.LoadProcessor())
                {
                    // A WSParam header is stored as its ToString text, while proxy headers go
                    // through the processor's serializer.
                    if (type == "WSParam") { request.HeaderIn = header.ToString(); }
                    else
                    {
                        request.HeaderIn = processor.SerializeHeader(header);
                    }
                }
                request.MessageIn = message;

                // Salvando na base de dados
                service.SaveRequest(request);

                // Retornando o identificado (protocolo) do documento
                var protocol = new DocSearchProtocolVO
                {
                    ProtocolID = request.ProtocolID,
                    SupportedType = type
                };

                _log.DebugFormat("Requisição inserida com sucesso. Protocolo: {0}", protocol);
                // The protocol string carries both the ID and the type so that GetResponse can
                // find the same service again.
                return protocol.ToString();
            }
            catch (Exception ex)
            {
                // Every failure, including the argument checks above, is logged and reported to
                // the caller as an empty string instead of an exception.
                _log.ErrorFormat("Erro inserindo a requisição de consulta. Detalhes: {0}", ex.FormatException());
                return string.Empty;
            }
        }

        /// <summary>
        /// Recupera a resposta da requisição de pesquisa.
        /// </summary>
        /// <param name="docSearchProtocol">Protocolo de acesso da requisição de pesquisa</param>
        /// <returns>Zero caso tenha algum problema no processamento do pedido</returns>
        public virtual string GetResponse(string docSearchProtocol)
        {
            string result = string.Empty;

            try
            {
                _log.DebugFormat("Recuperando requisição com o protocolo: {0}", docSearchProtocol);
                // The explicit conversion parses the protocol string; a malformed value throws and
                // is handled by the catch below.
                DocSearchProtocolVO protocol = (DocSearchProtocolVO)docSearchProtocol;

                DocSearchAbstractService service = GetSpecificService(protocol.SupportedType);

                using (DocSearchAbstractProcessor processor = service.LoadProcessor())
                {
                    // The default return is built before the lookup so that the catch can replace
                    // its "error" marker with the exception message.
                    result = processor.GetDefaultReturn(new[] { string.Empty, "000", "error" });
                }

                // Buscando na base de dados a requisição
                DocSearchRequest request = GetRequest(service, protocol.ProtocolID);
                if (request == null)
                {
                    throw new Exception("Protocolo não encontrado na base de processamento.");
                }

                _log.DebugFormat("Requisição {0} encontrada com o conteúdo: {1}", request, request.MessageOut);

                // An empty MessageOut means the request is still pending; it is returned as is and
                // the request is kept for a later call.
                result = request.MessageOut;
                if (!string.IsNullOrEmpty(request.MessageOut))
                {
                    // The request is deleted once its answer has been read, so a second call with
                    // the same protocol finds nothing.
                    DeleteRequest(service, request);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro recuperando o retorno da requisição de consulta com o protocolo: '{0}'. Detalhes: {1}",
                    docSearchProtocol,
                    ex.FormatException());
                // If the exception happened before the default return was built, result is still
                // empty and the caller gets an empty string.
                result = result.Replace("error", ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Recupera o caminho do arquivo de configuração a partir do registro do serviço.
        /// </summary>
        /// <param name="serviceName">Nome do serviço.</param>
        private string GetConfigurationPath(string serviceName)
        {
            string filePath = string.Empty;
            try
            {
                // Any registry failure, including a missing key, is swallowed and an empty path is
                // returned.
                RegistryKey data = Registry.LocalMachine.OpenSubKey(REGISTRY + serviceName);
                filePath = Convert.ToString(data.GetValue(VALUE_NAME, string.Empty));
                if (filePath.StartsWith("\""))
                    filePath = filePath.IndexOf('"', 1) > 0 ? filePath.Substring(1, filePath.IndexOf('"', 1) - 1) : filePath.Substring(1);

                // Substituindo o arquivo .config
                filePath = filePath.Substring(0, filePath.LastIndexOf("\\") + 1) + FILE_NAME;
            }
            catch { }

            return filePath;
        }

        /// <summary>
        /// Recupera o serviço de acordo do com o tipo de conexão informada, caso ele não exista é criado e configurado.
        /// </summary>
        /// <param name="supportedType">Tipo de conexão, o nome da classe q implementa DocSearchAbstractProcessor</param>
        /// <returns>Serviço criado.</returns>
        private DocSearchAbstractService GetSpecificService(string supportedType)
        {
            _log.DebugFormat("Localizando serviço especifico para o tipo {0}", supportedType);
            DocSearchAbstractService service = null;

            DocSearchConfigurationItem item = DocSearchConfiguration.GetConfigurationItem(i => i.SupportedType == supportedType);
            if (item != null)
            {
                service = Executor.LoadService(item);
                _log.DebugFormat("Serviço especifico para o tipo {0} criado com sucesso.", supportedType);
            }
            else
            {
                // Thrown both for unknown types in AddRequest and for bad protocols in
                // GetResponse.
                throw new ArgumentException("Não foi possivel identificar o serviço do protocolo informado.", "protocolID");
            }

            return service;
        }

        /// <summary>
        /// Recupera os dados da pesquisa pelo protocolo informado.
        /// </summary>        
        /// <param name="service">Serviço para recuperar a requisição.</param>
        /// <param name="protocolID">Protocolo da requisição.</param>
        /// <returns>Retorna nullo caso não encontre a requisição.</returns>
        private DocSearchRequest GetRequest(DocSearchAbstractService service, long protocolID)
        {
            DocSearchRequest result = null;
            try
            {
                result = service.GetRequest(protocolID);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro recuperando a requisição de consulta. Detalhes: {0}",
                    ex.FormatException());
            }
            return result;
        }

        /// <summary>
        /// Apaga a requisição de pesquisa do banco de dados.
        /// </summary>
        /// <param name="service">Serviço par aapgar a requisição.</param>
        /// <param name="request">Requisição a ser apagada.</param>
        private void DeleteRequest(DocSearchAbstractService service, DocSearchRequest request)
        {
            try
            {
                _log.DebugFormat("Apagando a requisição {0}", request);
                service.DeleteRequest(request);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao apagar a requisição de consulta. Detalhes: {0}",
                    ex.FormatException());
            }
        }
    }
}
