using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services.Protocols;
using JalvaTec.eForms.SEFAZ.WebReferences.Helper;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeBAAutorizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeBARetAutorizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeBAConsulta400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeBAConsultaCadastro400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeBAInutilizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeBAReBApcaoEvento400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeBAStatusServico400;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.Default;

namespace JalvaTec.eForms.SEFAZ.WebReferences.WebServices.BA._400
{
    internal class WSBahia400 : WSDefault400
    {
        public static WSBahia400 _instance;

        public static WSBahia400 Instance
        {
            get { return _instance ?? (_instance = new WSBahia400()); }
        }

        #region Sobrescrita dos métodos da classe WSDefault400
        #region Métodos de Autorização

        /// <summary>
        /// Método para obter as informações do WebService de Autorização da NFe.
        /// </summary>
        /// <param name="wsParams">Instância do objeto da classe WSParams</param>
        /// <returns></returns>
        public override object GetWSAuthorize(WSParams wsParams)
        {
            var wsAuthBA = new NFeAutorizacao4();

            wsAuthBA.Url = wsParams.Url;
            wsAuthBA.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                wsAuthBA.ClientCertificates.Add((X509Certificate)wsParams.Certificate);

            ServicePointManager.ServerCertificateValidationCallback = null;
            if (wsParams.UseProxy)
                wsAuthBA.Proxy = wsParams.Proxy;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType) (wsParams.UseSSL3 ? 16368 : 16320);

            return wsAuthBA;
        }

        /// <summary>
        /// Método para chamar o WebService de Autorização NFe.
        /// </summary>
        /// <param name="wsParams">Instância da classe WSParams</param>
        /// <returns>System.String</returns>
        public override string CallWSAuthorize(WSParams wsParams)
        {
            var wsAuthBA = (NFeAutorizacao4) GetWSAuthorize(wsParams);
            using (wsAuthBA)
            {
                if (wsParams.CompactSend)
                    return WSHelper.VerifyWSReturn(wsAuthBA.nfeAutorizacaoLoteZip(wsParams.SendXml));

                return WSHelper.VerifyWSReturn(wsAuthBA.nfeAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "enviNFe")));
            }
        }

        /// <summary>
        /// Método para obter as informações do WebService de Retorno de Autorização da NFe.
        /// </summary>
        /// <param name="wsParams">Instância do objeto da classe WSParams</param>
        /// <returns></returns>
        public override object GetWSRetAuthorize(WSParams wsParams)
        {
            var wsRetAuthBA = new NFeRetAutorizacao4();

            wsRetAuthBA.Url = wsParams.Url;
            wsRetAuthBA.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                wsRetAuthBA.ClientCertificates.Add((X509Certificate)wsParams.Certificate);

            ServicePointManager.ServerCertificateValidationCallback = null;
            if (wsParams.UseProxy)
                wsRetAuthBA.Proxy = wsParams.Proxy;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType) (wsParams.UseSSL3 ? 16368 : 16320);

            return wsRetAuthBA;
        }

        /// <summary>
        /// Método para chamar o WebService de Retorno de Autorização NFe.
        /// </summary>
        /// <param name="wsParams">Instância da classe WSParams</param>
        /// <returns>System.String</returns>
        public override string CallWSRetAuthorize(WSParams wsParams)
        {
            var wsRetAuthBA = (NFeRetAutorizacao4) GetWSRetAuthorize(wsParams);
            using (wsRetAuthBA)
            {
                return WSHelper.VerifyWSReturn(wsRetAuthBA.nfeRetAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "consReciNFe")));
            }
        }

        #endregion

        #region Métodos de Recibo

        /// <summary>
        /// Método para obter as informações do WebService de Recibo da NFe.
        /// </summary>
        /// <param name="wsParams">Instância do objeto da classe WSParams</param>
        /// <returns></returns>
        public override object GetWSReceipt(WSParams wsParams)
        {
            var wsReceiptBA = new NFeAutorizacao4();

            wsReceiptBA.Url = wsParams.Url;
            wsReceiptBA.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                wsReceiptBA.ClientCertificates.Add((X509Certificate)wsParams.Certificate);

            ServicePointManager.ServerCertificateValidationCallback = null;
            if (wsParams.UseProxy)
                wsReceiptBA.Proxy = wsParams.Proxy;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType) (wsParams.UseSSL3 ? 16368 : 16320);

            return wsReceiptBA;
        }

        /// <summary>
        /// Método para chamar o WebService de Recibo NFe.
        /// </summary>
        /// <param name="wsParams">Instância da classe WSParams</param>
        /// <returns>System.String</returns>
        public override string CallWSReceipt(WSParams wsParams)
        {
            var wsReceiptBA = (NFeAutorizacao4) GetWSReceipt(wsParams);
            using (wsReceiptBA)
            {
                return WSHelper.VerifyWSReturn(wsReceiptBA.nfeAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "enviNFe")));
            }
        }

        /// <summary>
        /// Método para obter as informações do WebService de Retorno de Recibo da NFe.
        /// </summary>
        /// <param name="wsParams">Instância do objeto da classe WSParams</param>
        /// <returns></returns>
        public override object GetWSRetReceipt(WSParams wsParams)
        {
            var wsRetReceiptBA = new NFeRetAutorizacao4();

            wsRetReceiptBA.Url = wsParams.Url;
            wsRetReceiptBA.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                wsRetReceiptBA.ClientCertificates.Add((X509Certificate)wsParams.Certificate);
            if (wsParams.UseProxy)
                wsRetReceiptBA.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback = null;
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType) (wsParams.UseSSL3 ? 16368 : 16320);

            return wsRetReceiptBA;
        }

        /// <summary>
        /// Método para chamar o WebService de Retorno de Recibo da NFe.
        /// </summary>
        /// <param name="wsParams">Instância da classe WSParams</param>
        /// <returns>System.String</returns>
        public override string CallWSRetReceipt(WSParams wsParams)
        {
            var wsRetReceiptBA = (NFeRetAutorizacao4) GetWSRetReceipt(wsParams);
            using (wsRetReceiptBA)
            {
                return WSHelper.VerifyWSReturn(wsRetReceiptBA.nfeRetAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "consReciNFe")));
            }
        }

        #endregion

        #region Métodos de Consulta

        /// <summary>
        /// Método para obter as informações do WebService de Consulta da NFe.
        /// </summary>
        /// <param name="wsParams">Instância do objeto da classe WSParams</param>
        /// <returns></returns>
        public override object GetWSConsult(WSParams wsParams)
        {
            var wsConsultBA = new NFeConsultaProtocolo4();

            wsConsultBA.Url = wsParams.Url;
            wsConsultBA.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                wsConsultBA.ClientCertificates.Add((X509Certificate) wsParams.Certificate);
            if (wsParams.UseProxy)
                wsConsultBA.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback = null;
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType) (wsParams.UseSSL3 ? 16368 : 16320);

            return wsConsultBA;
        }

        /// <summary>
        /// Método para chamar o WebService de Consulta da NFe.
        /// </summary>
        /// <param name="wsParams">Instância da classe WSParams</param>
        /// <returns>System.String</returns>
        public override string CallWSConsult(WSParams wsParams)
        {
            var wsConsultaBA = (NFeConsultaProtocolo4) GetWSConsult(wsParams);
            using (wsConsultaBA)
            {
                return WSHelper.VerifyWSReturn(wsConsultaBA.nfeConsultaNF(WSHelper.GetXmlNode(wsParams.SendXml, "consSitNFe")));
            }
        }

        #endregion

        #region Métodos de Inutilização

        /// <summary>
        /// Método para obter as informações do WebService de Inutilização da NFe.
        /// </summary>
        /// <param name="wsParams">Instância do objeto da classe WSParams</param>
        /// <returns></returns>
        public override object GetWSNullify(WSParams wsParams)
        {
            var wsNullifyBA = new NFeInutilizacao4();

            wsNullifyBA.Url = wsParams.Url;
            wsNullifyBA.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                wsNullifyBA.ClientCertificates.Add((X509Certificate) wsParams.Certificate);
            if (wsParams.UseProxy)
                wsNullifyBA.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback = null;
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType) (wsParams.UseSSL3 ? 16368 : 16320);

            return wsNullifyBA;
        }

        /// <summary>
        /// Método para chamar o WebService de Inutilização da NFe.
        /// </summary>
        /// <param name="wsParams">Instância da classe WSParams</param>
        /// <returns>System.String</returns>
        public override string CallWSNullify(WSParams wsParams)
        {
            var wsNullifyBA = (NFeInutilizacao4) GetWSNullify(wsParams);
            using (wsNullifyBA)
            {
                return WSHelper.VerifyWSReturn(wsNullifyBA.nfeInutilizacaoNF(WSHelper.GetXmlNode(wsParams.SendXml, "inutNFe")));
            }
        }

        #endregion

        #region Métodos de Status do Serviço

        /// <summary>
        /// Método para chamar o WebService de Status do Serviço da NFe.
        /// </summary>
        /// <param name="wsParams">Instância da classe WSParams</param>
        /// <returns>System.Object</returns>
        public override object GetWSServiceStatus(WSParams wsParams)
        {
            var wsServiceStatusBA = new NFeStatusServico4();

            wsServiceStatusBA.Url = wsParams.Url;
            wsServiceStatusBA.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                wsServiceStatusBA.ClientCertificates.Add((X509Certificate) wsParams.Certificate);
            if (wsParams.UseProxy)
                wsServiceStatusBA.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback = null;
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType) (wsParams.UseSSL3 ? 16368 : 16320);

            return wsServiceStatusBA;
        }

        /// <summary>
        /// Faz chamada ao WS de Status do Serviços da NFe.
        /// </summary>
        /// <param name="wsParams">Parâmetros.</param>
        /// <returns>Objeto com o retorno do WS de Status do Serviço da NFe do Estado de BA.</returns>
        public override string CallWSServiceStatus(WSParams wsParams)
        {
            var wsServiceStatus = (NFeStatusServico4) GetWSServiceStatus(wsParams);
            using (wsServiceStatus)
            {
                return WSHelper.VerifyWSReturn(wsServiceStatus.nfeStatusServicoNF(WSHelper.GetXmlNode(wsParams.SendXml, "consStatServ")));
            }
        }

        #endregion

        #region Métodos do Recepção de Evento

        /// <summary>
        /// Método para chamar o WebService de Recepção de Evento da NFe.
        /// </summary>
        /// <param name="wsParams">Instância da classe WSParams</param>
        /// <returns>System.Object</returns>
        public override object GetWSEventReceipt(WSParams wsParams)
        {
            var wsEventReceiptBA = new NFeRecepcaoEvento4();
            wsEventReceiptBA.Url = wsParams.Url;
            wsEventReceiptBA.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                wsEventReceiptBA.ClientCertificates.Add((X509Certificate) wsParams.Certificate);
            if (wsParams.UseProxy)
                wsEventReceiptBA.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback = null;
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType) (wsParams.UseSSL3 ? 16368 : 16320);

            return wsEventReceiptBA;
        }

        /// <summary>
        /// Método para chamar o WebService de Recepção de Evento da NFe.
        /// </summary>
        /// <param name="wsParams">Instância da classe WSParams</param>
        /// <returns>System.String</returns>
        public override string CallWSEventReceipt(WSParams wsParams)
        {
            var wsEventReceiptBA = (NFeRecepcaoEvento4) GetWSEventReceipt(wsParams);
            using (wsEventReceiptBA)
            {
                return WSHelper.VerifyWSReturn(wsEventReceiptBA.nfeRecepcaoEventoNF(WSHelper.GetXmlNode(wsParams.SendXml, "envEvento")));
            }
        }

        #endregion

        #region Métodos de Consulta Cadastro

        /// <summary>
        /// Método para chamar o WebService de Consulta Cadastro da NFe.
        /// </summary>
        /// <param name="wsParams">Instância da classe WSParams</param>
        /// <returns>System.Object</returns>
        public override object GetWSRegisterConsult(WSParams wsParams)
        {
            var wsRegisterConsultBA = new CadConsultaCadastro4();
            wsRegisterConsultBA.Url = wsParams.Url;
            wsRegisterConsultBA.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                wsRegisterConsultBA.ClientCertificates.Add((X509Certificate) wsParams.Certificate);
            if (wsParams.UseProxy)
                wsRegisterConsultBA.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback = null;
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType) (wsParams.UseSSL3 ? 16368 : 16320);

            return wsRegisterConsultBA;
        }

        /// <summary>
        /// Método para chamar o WebService de Consulta Cadastro da NFe.
        /// </summary>
        /// <param name="wsParams">Instância da classe WSParams</param>
        /// <returns>System.String</returns>
        public override string CallWSRegisterConsult(WSParams wsParams)
        {
            var wsRegisterConsulta = (CadConsultaCadastro4) GetWSRegisterConsult(wsParams);
            using (wsRegisterConsulta)
            {
                return WSHelper.VerifyWSReturn(wsRegisterConsulta.consultaCadastro(WSHelper.GetXmlNode(wsParams.SendXml, "ConsCad")));
            }
        }

        #endregion
        #endregion
    }
}
