/*
 * Builds and calls the NFe event-receipt client for this endpoint set. GetWSEventReceipt creates a
 * NFeRecepcaoEvento4 proxy from the WSParams values and changes process-wide ServicePointManager
 * options. CallWSEventReceipt takes that proxy, sends the envEvento node of SendXml, and disposes
 * the proxy once the reply has passed through WSHelper.VerifyWSReturn.
 */
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services.Protocols;
using JalvaTec.eForms.SEFAZ.WebReferences.Helper;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeANRecepcaoEvento400;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.Default;

namespace JalvaTec.eForms.SEFAZ.WebReferences.WebServices.AN
{
    internal class WSAmbienteNacional400 : WSDefault400
    {
        public static WSAmbienteNacional400 _instance;

        public static WSAmbienteNacional400 Instance
        {
            // The object is created on the first read of Instance and the same one is returned
            // afterwards.
            get { return _instance ?? (_instance = new WSAmbienteNacional400()); }
        }

        #region Sobrescrita dos métodos da classe WSDefault400

        #region Métodos do Recepção de Evento

        /// <summary>
        /// Método para chamar o WebService de Recepção de Evento da NFe.
        /// </summary>
        /// <param name="wsParams">Instância da classe WSParams</param>
        /// <returns>System.Object</returns>
        public override object GetWSEventReceipt(WSParams wsParams)
        {
            var wsEventReceiptAN = new NFeRecepcaoEvento4();
            wsEventReceiptAN.Url = wsParams.Url;
            wsEventReceiptAN.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                wsEventReceiptAN.ClientCertificates.Add((X509Certificate) wsParams.Certificate);
            if (wsParams.UseProxy)
                wsEventReceiptAN.Proxy = wsParams.Proxy;

            // ServicePointManager settings are static, so this reset and the protocol choice below
            // apply to every later HTTPS request in the process, not only to this proxy.
            ServicePointManager.ServerCertificateValidationCallback = null;
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            // When ValidDotVersion returns true, this assignment replaces the Ssl3 value set just
            // above with a cast integer that depends only on UseSSL3.
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType) (wsParams.UseSSL3 ? 16368 : 16320);

            return wsEventReceiptAN;
        }

        /// <summary>
        /// Método para chamar o WebService de Recepção de Evento da NFe.
        /// </summary>
        /// <param name="wsParams">Instância da classe WSParams</param>
        /// <returns>System.String</returns>
        public override string CallWSEventReceipt(WSParams wsParams)
        {
            // The cast requires GetWSEventReceipt, or any override of it, to return a
            // NFeRecepcaoEvento4; any other type throws InvalidCastException here.
            var wsEventReceiptAN = (NFeRecepcaoEvento4) GetWSEventReceipt(wsParams);
            using (wsEventReceiptAN)
            {
                // The return sits inside using, so the proxy is disposed after the reply is
                // checked, and also when the call throws.
                return WSHelper.VerifyWSReturn(wsEventReceiptAN.nfeRecepcaoEventoNF(WSHelper.GetXmlNode(wsParams.SendXml, "envEvento")));
            }
        }

        #endregion

        #endregion
    }
}
