using Microsoft.Win32;
using System;
using System.Security.Permissions;
using JalvaTec.eForms.Connector.DefaultIntegration;
using JalvaTec.Services.Business;
using System.Text;
using System.Threading;
using System.IO;
using JalvaTec.Services.Business.Integration;
using Oblato.Parser;
using JalvaTec.Util;
using JalvaTec.Core.Service;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using log4net;
using JalvaTec.Services.Business.Config;
using JalvaTec.Util.Manager;

namespace JalvaTec.NFe.DefaultIntegration
{
    /// <summary>
    /// Sends each reply from the tax authority to its own Execute* worker on the thread pool, and
    /// provides the shared key lookup, folder lookup and file writing.
    /// </summary>
    public class DefaultIntegrationImpl : IERPIntegration
    {
        private IIntegrationService _integrationService;

        private static readonly string separator = @"\";

        private ILog _log;

        public DefaultIntegrationImpl()
        {
            this._integrationService = (IIntegrationService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Integration);
            _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);

            this.SetRepositoryPath();
        }

        #region Services

        /// <summary>
        /// This lock serialises config reads across all instances; it is static, so every instance
        /// shares it.
        /// </summary>
        private static object _lockObjectConfig = new object();
        /// <summary>
        /// Busca configuração de integração no serviço de integração.
        /// Se não existir, cria configuração padrão.
        /// </summary>
        /// <param name="id">Id da empresa</param>
        /// <returns>Retorna configuração da integração</returns>
        private DefaultIntegrationVO GetIntegration(long id)
        {
            lock (_lockObjectConfig)
            {
                DefaultIntegrationVO config = (DefaultIntegrationVO)_integrationService.GetIntegration(id);

                // With no stored configuration, the defaults write txt in UTF-8 to the work
                // folder. That default sets no EPEC or DPEC file-name pattern.
                if (config == null)
                {
                    config = new DefaultIntegrationVO()
                    {
                        FilePath = PathTemp,
                        FileType = "txt",
                        Encode = Format.UTF8,
                        HaveHierarchy = false,
                        PatternFileNameEnv = "{chave}_{data}_{hora}_envi",
                        PatternFileNameCanc = "{chave}_{data}_{hora}_canc",
                        PatternFileNameInut = "{chave}_{data}_{hora}_inut",
                        PatternFileNamePrint = "{chave}_{data}_{hora}_imp"
                    };
                }

                return config;
            }
        }

        /// <summary>
        /// Seta caminho repositório a partir do caminho da máquina virtual
        /// </summary>
        private void SetRepositoryPath()
        {
            // Any registry failure is swallowed. The repository path then stays as it was (null at
            // first), and the repository copy is skipped.
            try
            {
                RegistryKey reg = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + @"\Connector", true);
                _repositoryPath = Convert.ToString(reg.GetValue("IntegrationRepository"));
            }
            catch { }
        }

        #endregion

        #region IERPIntegration Members

        /// <summary>
        /// This field is static, so the last instance to read the registry sets the repository path
        /// for all instances.
        /// </summary>
        private static string _repositoryPath;
        public string RepositoryPath
        {
            get { return _repositoryPath; }
        }

        public string PathTemp
        {
            get
            {
                // The work folder is read from the registry on every access and falls back to c:\.
                // The name is joined without a separator, so the registry value must end in a
                // backslash.
                RegistryKey reg = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + @"\Connector", true);
                return (string)reg.GetValue("PathWorkFolder", "c:\\") + "DefaultIntegration";
            }
        }

        /// <summary>
        /// The configuration is fixed when the work is queued; a later change does not affect work
        /// already queued.
        /// </summary>
        public void CallReturnSend(string xml, long integrationId)
        {
            DefaultIntegrationVO config = GetIntegration(integrationId);

            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteReturnSend(this, config).Execute), xml);
        }

        /// <summary>
        /// Integração da resposta do DPEC.
        /// </summary>
        /// <param name="xml">XML DPEC retornado pelo SEFAZ.</param>
        /// <param name="integrationId">Identificador da configuração da integração.</param>
        public void CallReturnDPEC(string xml, long integrationId)
        {
            DefaultIntegrationVO config = GetIntegration(integrationId);

            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteReturnDPEC(this, config).Execute), xml);
        }

        /// <summary>
        /// Integração da resposta do EPEC.
        /// </summary>
        /// <param name="xml">XML EPEC retornado pelo SEFAZ.</param>
        /// <param name="integrationId">Identificador da configuração da integração.</param>
        public void CallReturnEPEC(string xml, long integrationId)
        {
            DefaultIntegrationVO config = GetIntegration(integrationId);

            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteReturnEPEC(this, config).Execute), xml);
        }

        /// <summary>
        /// Integração da resposta de cancelamento.
        /// </summary>
        /// <param name="xml">XML de cancelamento retornado pelo SEFAZ.</param>
        /// <param name="integrationId">Identificador da configuração da integração.</param>
        public void CallReturnCancel(string xml, long integrationId)
        {
            DefaultIntegrationVO config = GetIntegration(integrationId);

            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteReturnCanc(this, config).Execute), xml);
        }

        /// <summary>
        /// Integração de inutilização.
        /// </summary>
        /// <param name="xml">XML de inutilização retornado pelo SEFAZ.</param>
        /// <param name="integrationId">Identificador da configuração da integração.</param>
        public void CallReturnInut(string xml, long integrationId)
        {
            DefaultIntegrationVO config = GetIntegration(integrationId);

            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteReturnInut(this, config).Execute), xml);
        }

        /// <summary>
        /// Integração de evento abortado.
        /// </summary>
        /// <param name="key">Chave do documento.</param>
        /// <param name="integrationId">Identificador da configuração da integração.</param>
        public void CallAbort(string key, long integrationId)
        {

        }

        /// <summary>
        /// Integração de conexão.
        /// </summary>
        /// <param name="integrationId">Identificador da configuração da integração.</param>
        public void CallConnection(long integrationId)
        {
        }

        /// <summary>
        /// Integração de print.
        /// </summary>
        /// <param name="key">Chave do documento.</param>
        /// <param name="integrationId">Identificador da configuração da integração.</param>
        public void CallPrint(string key, bool printed, int tpImp, int tpOp, long integrationId)
        {
            DefaultIntegrationVO config = GetIntegration(integrationId);

            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteReturnPrint(this, config).Execute), new PrintVO(key, printed, tpImp, tpOp));
        }

        /// <summary>
        /// Integração de Erros
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="integrationID"></param>
        public void CallReturnError(string txt, long integrationID)
        {
            DefaultIntegrationVO config = GetIntegration(integrationID);

            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteReturnError(this, config).Execute), txt);
        }

        /// <summary>
        /// Integração de documentos CT-e Substituição.
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="integrationID"></param>
        public void CallSubstitute(string xml, long integrationID)
        {
            DefaultIntegrationVO config = GetIntegration(integrationID);

            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteReturnRelated(this, config).Execute), xml);
        }

        /// <summary>
        /// Integração de eventos
        /// </summary>
        /// <param name="xml">XML somente com evento (sem enviEvento nem retEnvento)</param>
        /// <param name="integrationID"></param>
        public void CallReturnEvent(string xml, long integrationID)
        {
            DefaultIntegrationVO config = GetIntegration(integrationID);

            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteReturnEvent(this, config).Execute), xml);
        }

        /// <summary>
        /// Integração de evento de processo
        /// </summary>
        /// <param name="xml">XML de evento de processo</param>
        /// <param name="integrationID"></param>
        public void CallReturnProcEvent(string xml, long integrationID)
        {
            DefaultIntegrationVO config = GetIntegration(integrationID);

            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteReturnProcEvent(this, config).Execute), xml);
        }

        /// <summary>
        /// Integração de Manifesto.
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="integrationID"></param>
        public void CallReturnRejectionADe(string xml, long integrationID)
        {
            DefaultIntegrationVO config = GetIntegration(integrationID);

            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteReturnADe(this, config).Execute), xml);
        }

        /// <summary>
        /// Integração do Relatório de Auditoria.
        /// </summary>
        /// <param name="xml">XML do Relatório de Auditoria.</param>
        /// <param name="integrationID">Identificador da configuração da integração.</param>
        public void CallReturnAuditorNFe(string xml, long integrationID)
        {
            DefaultIntegrationVO config = GetIntegration(integrationID);

            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteReturnAuditorNFe(this, config).Execute), xml);
        }

        /// <summary>
        /// Integração de documentos presos.
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="integrationID"></param>
        public void CallReturnConsNotClosed(string xml, long integrationID)
        {
            DefaultIntegrationVO config = GetIntegration(integrationID);

            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteReturnConsNotClosed(this, config).Execute), xml);
        }

        /// <summary>
        /// Integração de BOL 
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="integrationID"></param>
        public void CallReturnBol(string xml, long integrationID)
        {
            DefaultIntegrationVO config = GetIntegration(integrationID);

            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteReturnBol(this, config).Execute), xml);
        }

        /// <summary>
        /// Integração de Recopi 
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="integrationID"></param>
        public void CallReturnRecopi(string xml, long integrationID)
        {
            DefaultIntegrationVO config = GetIntegration(integrationID);

            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteReturnRecopi(this, config).Execute), xml);
        }

        /// <summary>
        /// Integração de PIX
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="integrationID"></param>
        public void CallReturnPix(string xml, long integrationID)
        {
            DefaultIntegrationVO config = GetIntegration(integrationID);

            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteReturnPix(this, config).Execute), xml);
        }

        /// <summary>
        /// Busca chave do Documento
        /// </summary>
        /// <returns>Chave do documento</returns>
        public string GetKey(string xml)
        {
            // Candidate keys are checked in a fixed order. A chMDFe match is overridden by a later
            // retorno, validNFe or DocumentErrors match. After that, chCTe, chNFe, chaveOriginal
            // and chave are tried only while nothing has been found.
            XmlManipulation objManipulation = new XmlManipulation();
            string chAut = objManipulation.TagSeekWithAttribute(xml.ToString(), "chMDFe");

            if (xml.Contains("<retorno chNFe="))
            {
                chAut = objManipulation.TagSeekAttribute(uUtil.RemoveNamespaceFromXml(xml), "retorno", "chNFe");
            }

            if (xml.Contains("validNFe"))
            {
                chAut = objManipulation.TagSeekAttribute(uUtil.RemoveNamespaceFromXml(xml), "validNFe", "chNFe");
            }

            if (xml.Contains("<DocumentErrors>"))
            {
                chAut = objManipulation.TagSeek(uUtil.RemoveNamespaceFromXml(xml), "DocumentKey", "DocumentErrors");
            }

            if (string.IsNullOrEmpty(chAut))
                chAut = objManipulation.TagSeek(xml.ToString(), "chCTe");
            if (string.IsNullOrEmpty(chAut))
                chAut = objManipulation.TagSeekWithAttribute(xml.ToString(), "chNFe");
            if (string.IsNullOrEmpty(chAut))
                chAut = objManipulation.TagSeekWithAttribute(xml.ToString(), "chaveOriginal");

            // A "not identified" error text is taken to begin with the 44-character key. A shorter
            // text throws.
            if (string.IsNullOrWhiteSpace(chAut) && xml.Contains("<nfeCancInut>||Erro não identificado"))
                chAut = xml.Substring(0, 44);

            if (string.IsNullOrEmpty(chAut))
                chAut = objManipulation.TagSeekWithAttribute(xml.ToString(), "chave");

            return chAut;
        }

        /// <summary>
        /// Busca destino da pasta para gravar o arquivo de integração.
        /// </summary>
        /// <param name="cnpj">CNPJ do emitente</param>
        /// <param name="serie">Série da NF-e</param>
        /// <param name="config">Configuração da integração</param>
        /// <returns>Pasta para gravar o arquivo</returns>
        public string GetFolder(string cnpj, string serie, DefaultIntegrationVO config)
        {
            // An empty result means no rule matched, and RecordFile then uses config.FilePath.
            string folder = string.Empty;

            // Rules are tried in dictionary order, and the first match wins: either an exact CNPJ
            // or a rule CNPJ contained in the issuer CNPJ.
            if (config.ListEspecification.Count > 0)
            {
                foreach (EspecificationDestFileVO espec in config.ListEspecification.Values)
                {
                    if (espec.Search == "exata" && espec.Cnpj == cnpj)
                    {
                        // The exact match is looked up by CNPJ, so the dictionary key is expected
                        // to equal the rule's Cnpj.
                        EspecificationDestFileVO especValid = config.ListEspecification[cnpj];
                        if (especValid.BreakForSerie)
                        {
                            folder = especValid.RepositoryPath;
                            folder += separator + serie;
                        }
                        else folder = especValid.RepositoryPath;
                        break;
                    }
                    else if (espec.Search == "parcial" && cnpj.IndexOf(espec.Cnpj) > -1)
                    {
                        EspecificationDestFileVO especValid = espec;
                        if (especValid.BreakForSerie)
                        {
                            folder = especValid.RepositoryPath;
                            folder += separator + serie;
                        }
                        else folder = especValid.RepositoryPath;
                        break;
                    }
                }
            }

            return folder;
        }

        /// <summary>
        /// Busca codificação de caractéres de acordo com a configuração.
        /// </summary>
        /// <param name="config">Configuração da integração</param>
        /// <returns>Codificação de caractéres</returns>
        private Encoding GetEncode(DefaultIntegrationVO config)
        {
            switch (config.Encode)
            {
                case Format.UTF8:
                    return Encoding.UTF8;
                case Format.ANSI:
                    // Encoding.Default is the machine's ANSI code page, so ANSI output differs
                    // between servers.
                    return Encoding.Default;
                case Format.ASCII:
                    return Encoding.ASCII;
                default:
                    return Encoding.UTF8;
            }
        }

        /// <summary>
        /// This static lock covers picking a unique name and writing the file together. Without it,
        /// two workers could choose the same name and overwrite each other.
        /// </summary>
        private static object _lockObjectWriteFile = new object();
        /// <summary>
        /// Grava o arquivo de integração.
        /// </summary>
        /// <param name="folder">Pasta para gravação</param>
        /// <param name="fileName">Nome do arquivo</param>
        /// <param name="data">Conteúdo do arquivo para gravar</param>
        /// <param name="config">Configuração da integração</param>
        public void RecordFile(string folder, string fileName, StringBuilder data, DefaultIntegrationVO config, bool isErrorIntegration)
        {
            // No subfolder separator is added before fileName, so VerifyAndCreateFolder is relied
            // on to return a path ending in a separator.
            if (string.IsNullOrEmpty(folder)) folder = config.FilePath;
            bool recorded = true;

            // A date subfolder is added, e.g. 2019-03-01 with the hyphen setting, otherwise
            // 2019_03_01.
            if (config.HaveHierarchy) folder = folder + separator +
                    (config.HyphenSeparator == true ? DateTime.Now.ToString("yyyy-MM-dd") : DateTime.Now.ToString("yyyy_MM_dd"));

            folder = uIO.VerifyAndCreateFolder(folder);

            if (folder != null)
            {
                string fileType = config.FileType;
                // Error integrations follow SchemaErrorIntegrationType and ignore FileType.
                if (isErrorIntegration)
                {
                    if (config.SchemaErrorIntegrationType == SchemaErrorIntegrationType.Xml)
                        fileType = "xml";
                    else
                        fileType = "txt";
                }

                lock (_lockObjectWriteFile)
                {
                    fileName = uIO.VerifyAndDuplicateFile(folder, fileName, fileType);

                    _log.DebugFormat("Gravando arquivo {0} no diretório {1}", fileName, folder);

                    recorded = uIO.WriteFileWithStreamWriter(folder + fileName, data.ToString(), GetEncode(config));
                }

                if (recorded)
                    _log.DebugFormat("Arquivo {0} salvo com sucesso no diretório {1}", fileName, folder);
            }

            // When the write fails or the folder cannot be created, the file goes to the work
            // folder instead. The result of that fallback write is not checked.
            if (!recorded || folder == null)
            {
                _log.DebugFormat("Falha ao gravar o arquivo {0} no diretório {1}. Salvando arquivo no diretório {2}",
                                fileName, folder, PathTemp);

                uIO.WriteFileWithStreamWriter(uIO.VerifyAndCreateFolder(PathTemp) + fileName, data.ToString(), GetEncode(config));
            }
        }

        #region Additional Repositories

        /// <summary>
        /// Copia o arquivo de integração para pastas adicionais.       
        /// </summary>
        /// <param name="fileName">Nome do arquivo</param>
        /// <param name="data">Conteúdo do arquivo para gravar</param>
        /// <param name="config">Configuração da integração</param>
        public void SaveIntegrationToAdditionalRepositories(string fileName, StringBuilder data, DefaultIntegrationVO config, bool isErrorIntegration)
        {
            // The isErrorIntegration argument is not passed on: the copies always use FileType.
            // RecordFile also creates the folder again.
            foreach (string folder in config.AdditionalRepositories)
            {
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);

                RecordFile(folder, fileName, data, config, false);
            }
        }

        #endregion
        #endregion
    }
}
