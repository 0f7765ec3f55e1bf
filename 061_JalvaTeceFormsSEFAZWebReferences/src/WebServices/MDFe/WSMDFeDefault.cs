using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using JalvaTec.eForms.SEFAZ.WebReferences.Interface;
using JalvaTec.eForms.SEFAZ.WebReferences.Helper;

namespace JalvaTec.eForms.SEFAZ.WebReferences.WebServices.MDFe
{
    public class WSMDFeDefault : IWSCallerMDFe
    {
        #region Instance

        public static WSMDFeDefault _instance;
        public static WSMDFeDefault Instance
        {
            get
            {
                return _instance ?? (_instance = new WSMDFeDefault());
            }
        }

        #endregion

        #region Receipt

        public virtual object GetWSMDFeReceipt(WSParams wsParams)
        {
            var cliWeb = new MDFeRecepcao.MDFeRecepcao { Url = wsParams.Url, Timeout = wsParams.TimeOut };

            // Adiciona o certificado
            if (wsParams.Certificate != null)
                cliWeb.ClientCertificates.Add(wsParams.Certificate);

            // Adiciona o proxy se necessário
            if (wsParams.UseProxy)
                cliWeb.Proxy = wsParams.Proxy;

            // Valida o certificado apresentado pelo servidor do Web Service
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            // tratativa para forçar utilizar as versões mais atualizadas caso o .net seja maior que 4.0  
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | (SecurityProtocolType)(0xc0 | 0x300 | 0xc00 | 0x3000);

            var auth = new MDFeRecepcao.mdfeCabecMsg
            {
                cUF = wsParams.Uf.ToString(),
                versaoDados = wsParams.ReceiptVersion
            };

            // Adiciona o Header de autenticação
            cliWeb.mdfeCabecMsgValue = auth;

            return cliWeb;
        }

        public virtual string CallWSMDFeReceipt(WSParams wsParams)
        {
            var cliWeb = (MDFeRecepcao.MDFeRecepcao)GetWSMDFeReceipt(wsParams);

            using (cliWeb)
                return WSHelper.VerifyWSReturn(cliWeb.mdfeRecepcaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "enviMDFe")));
        }

        #endregion

        #region RetReceipt

        public virtual object GetWSMDFeRetReceipt(WSParams wsParams)
        {
            var cliWeb = new MDFeRetRecepcao.MDFeRetRecepcao { Url = wsParams.Url, Timeout = wsParams.TimeOut };

            // Adiciona o certificado
            if (wsParams.Certificate != null)
                cliWeb.ClientCertificates.Add(wsParams.Certificate);

            // Adiciona o proxy se necessário
            if (wsParams.UseProxy)
                cliWeb.Proxy = wsParams.Proxy;

            // Valida o certificado apresentado pelo servidor do Web Service
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            // tratativa para forçar utilizar as versões mais atualizadas caso o .net seja maior que 4.0  
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | (SecurityProtocolType)(0xc0 | 0x300 | 0xc00 | 0x3000);

            var auth = new MDFeRetRecepcao.mdfeCabecMsg
            {
                cUF = wsParams.Uf.ToString(),
                versaoDados = wsParams.ReceiptVersion
            };

            // Adiciona o Header de autenticação
            cliWeb.mdfeCabecMsgValue = auth;

            return cliWeb;
        }

        public virtual string CallWSMDFeRetReceipt(WSParams wsParams)
        {
            var cliWeb = (MDFeRetRecepcao.MDFeRetRecepcao)GetWSMDFeRetReceipt(wsParams);

            using (cliWeb)
                return WSHelper.VerifyWSReturn(cliWeb.mdfeRetRecepcao(WSHelper.GetXmlNode(wsParams.SendXml, "consReciMDFe")));
        }

        #endregion

        #region Consult

        public virtual object GetWSMDFeConsult(WSParams wsParams)
        {
            var cliWeb = new MDFeConsulta.MDFeConsulta { Url = wsParams.Url, Timeout = wsParams.TimeOut };

            // Adiciona o certificado
            if (wsParams.Certificate != null)
                cliWeb.ClientCertificates.Add(wsParams.Certificate);

            // Adiciona o proxy se necessário
            if (wsParams.UseProxy)
                cliWeb.Proxy = wsParams.Proxy;

            // Valida o certificado apresentado pelo servidor do Web Service
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            // tratativa para forçar utilizar as versões mais atualizadas caso o .net seja maior que 4.0  
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | (SecurityProtocolType)(0xc0 | 0x300 | 0xc00 | 0x3000);

            var auth = new MDFeConsulta.mdfeCabecMsg
            {
                cUF = wsParams.Uf.ToString(),
                versaoDados = wsParams.ReceiptVersion
            };

            // Adiciona o Header de autenticação
            cliWeb.mdfeCabecMsgValue = auth;

            return cliWeb;
        }

        public virtual string CallWSMDFeConsult(WSParams wsParams)
        {
            var cliWeb = (MDFeConsulta.MDFeConsulta)GetWSMDFeConsult(wsParams);

            using (cliWeb)
                return WSHelper.VerifyWSReturn(cliWeb.mdfeConsultaMDF(WSHelper.GetXmlNode(wsParams.SendXml, "consSitMDFe")));
        }

        #endregion

        #region ServiceStatus

        public virtual object GetWSMDFeServiceStatus(WSParams wsParams)
        {
            var cliWeb = new MDFeStatusServico.MDFeStatusServico { Url = wsParams.Url, Timeout = wsParams.TimeOut };

            // Adiciona o certificado
            if (wsParams.Certificate != null)
                cliWeb.ClientCertificates.Add(wsParams.Certificate);

            // Adiciona o proxy se necessário
            if (wsParams.UseProxy)
                cliWeb.Proxy = wsParams.Proxy;

            // Valida o certificado apresentado pelo servidor do Web Service
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            // tratativa para forçar utilizar as versões mais atualizadas caso o .net seja maior que 4.0  
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | (SecurityProtocolType)(0xc0 | 0x300 | 0xc00 | 0x3000);

            var auth = new MDFeStatusServico.mdfeCabecMsg
            {
                cUF = wsParams.Uf.ToString(),
                versaoDados = wsParams.ReceiptVersion
            };

            // Adiciona o Header de autenticação
            cliWeb.mdfeCabecMsgValue = auth;

            return cliWeb;
        }

        public virtual string CallWSMDFeServiceStatus(WSParams wsParams)
        {
            var cliWeb = (MDFeStatusServico.MDFeStatusServico)GetWSMDFeServiceStatus(wsParams);

            using (cliWeb)
                return WSHelper.VerifyWSReturn(cliWeb.mdfeStatusServicoMDF(WSHelper.GetXmlNode(wsParams.SendXml, "consStatServMDFe")));
        }

        #endregion

        #region EventReceipt

        public virtual object GetWSMDFeEventReceipt(WSParams wsParams)
        {
            var cliWeb = new MDFeRecepcaoEvento.MDFeRecepcaoEvento {
                Url = wsParams.Url, Timeout = wsParams.TimeOut
            };

            // Adiciona o certificado
            if (wsParams.Certificate != null)
                cliWeb.ClientCertificates.Add(wsParams.Certificate);

            // Adiciona o proxy se necessário
            if (wsParams.UseProxy)
                cliWeb.Proxy = wsParams.Proxy;

            // Valida o certificado apresentado pelo servidor do Web Service
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
               
            // tratativa para forçar utilizar as versões mais atualizadas caso o .net seja maior que 4.0  
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | (SecurityProtocolType)(0xc0 | 0x300 | 0xc00 | 0x3000);

            var auth = new MDFeRecepcaoEvento.mdfeCabecMsg
            {
                cUF = wsParams.Uf.ToString(),
                versaoDados = wsParams.ReceiptVersion
            };
            
            // Adiciona o Header de autenticação
            cliWeb.mdfeCabecMsgValue = auth;

            return cliWeb;
        }

        public virtual string CallWSMDFeEventReceipt(WSParams wsParams)
        {
            var cliWeb = (MDFeRecepcaoEvento.MDFeRecepcaoEvento)GetWSMDFeEventReceipt(wsParams);

            using (cliWeb)
                return WSHelper.VerifyWSReturn(cliWeb.mdfeRecepcaoEvento(WSHelper.GetXmlNode(wsParams.SendXml, "eventoMDFe")));
        }

        #endregion

        #region DistribuicaoDFe

        public virtual object GetWSMDFeDistribuicaoDFe(WSParams wsParams)
        {
            var cliWeb = new MDFeDistribuicaoDFe.MDFeDistribuicaoDFe { Url = wsParams.Url, Timeout = wsParams.TimeOut };

            // Adiciona o certificado
            if (wsParams.Certificate != null)
                cliWeb.ClientCertificates.Add(wsParams.Certificate);

            // Adiciona o proxy se necessário
            if (wsParams.UseProxy)
                cliWeb.Proxy = wsParams.Proxy;

            // Valida o certificado apresentado pelo servidor do Web Service
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            
            // tratativa para forçar utilizar as versões mais atualizadas caso o .net seja maior que 4.0  
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | (SecurityProtocolType)(0xc0 | 0x300 | 0xc00 | 0x3000);

            var auth = new MDFeDistribuicaoDFe.mdfeCabecMsg
            {
                cUF = wsParams.Uf.ToString(),
                versaoDados = wsParams.ReceiptVersion
            };

            // Adiciona o Header de autenticação
            cliWeb.mdfeCabecMsgValue = auth;

            return cliWeb;
        }

        public virtual string CallWSMDFeDistribuicaoDFe(WSParams wsParams)
        {
            var cliWeb = (MDFeDistribuicaoDFe.MDFeDistribuicaoDFe)GetWSMDFeDistribuicaoDFe(wsParams);
                       
            using (cliWeb)
                return WSHelper.VerifyWSReturn(cliWeb.mdfeDistDFeInteresse(WSHelper.GetXmlNode(wsParams.SendXml, "mdfeConsultaDFe")));
        }

        #endregion

        #region ConsultDocNotClosed

        public virtual object GetWSMDFeConsultDocNotClosed(WSParams wsParams)
        {
            var cliWeb = new MDFeConsNaoEnc.MDFeConsNaoEnc { Url = wsParams.Url, Timeout = wsParams.TimeOut };

            // Adiciona o certificado
            if (wsParams.Certificate != null)
                cliWeb.ClientCertificates.Add(wsParams.Certificate);

            // Adiciona o proxy se necessário
            if (wsParams.UseProxy)
                cliWeb.Proxy = wsParams.Proxy;

            // Valida o certificado apresentado pelo servidor do Web Service
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            // tratativa para forçar utilizar as versões mais atualizadas caso o .net seja maior que 4.0  
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | (SecurityProtocolType)(0xc0 | 0x300 | 0xc00 | 0x3000);

            var auth = new MDFeConsNaoEnc.mdfeCabecMsg
            {
                cUF = wsParams.Uf.ToString(),
                versaoDados = wsParams.ReceiptVersion
            };

            // Adiciona o Header de autenticação
            cliWeb.mdfeCabecMsgValue = auth;

            return cliWeb;
        }

        public virtual string CallWSMDFeConsultDocNotClosed(WSParams wsParams)
        {
            var cliWeb = (MDFeConsNaoEnc.MDFeConsNaoEnc)GetWSMDFeConsultDocNotClosed(wsParams);

            using (cliWeb)
                return WSHelper.VerifyWSReturn(cliWeb.mdfeConsNaoEnc(WSHelper.GetXmlNode(wsParams.SendXml, "consMDFeNaoEnc")));
        }

        #endregion
    }
}
