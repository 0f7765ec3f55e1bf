/*
 * Defines the processor value objects for entry, event and integration work. EntryProcessorVO adds
 * fields used during entry-document handling. Its DocSearchAddRequest builds a situation-consult
 * request for an NFe or CTe connection, files it with the shared DocSearchManager, and keeps the
 * returned protocol in DocSearchProtocol. EventProcessorVO and IntegrationProcessorVO add nothing
 * to ProcessorVO but are distinct types that processors cast to, as the manifest-event processor
 * does with EventProcessorVO.
 */
using log4net;
using System.Threading;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System.Diagnostics;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business;
using JalvaTec.eForms.Services.Business;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.SEFAZ.WebReferences;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using JalvaTec.eForms.SEFAZ.WebReferences.Enum;
using JalvaTec.eForms.Core;

namespace JalvaTec.eForms.Services.Business.Processor.Core
{
    public class EntryProcessorVO : ProcessorVO
    {
        public string digValDoc;
        public string tpAmb;
        public string tpEmis;
        public string versao;
        public bool HasToleratedReturn;
        public int CountReprocessTolerated;
        public int CountReprocessConsultInAlert;
        public string RetConsultXml;

        /// <summary>
        /// Returns true once a request has been filed and DocSearchProtocol holds its protocol.
        /// Returns false when building or filing fails, which is logged at debug level, or when the
        /// connection is neither NfeConnectionVO nor CteConnectionVO. DocSearchProtocol is cleared
        /// first, so after a false return it stays empty. Every branch returns during the first
        /// pass, so the loop body runs at most once.
        /// </summary>
        public bool DocSearchAddRequest(OutputConnectionVO connection)
        {
            var uf = 0;
            DocSearchProtocol = string.Empty;
            while (string.IsNullOrEmpty(DocSearchProtocol))
            {
                if (connection is NfeConnectionVO)
                {
                    var connectionNFe = (NfeConnectionVO)connection;
                    uf = connectionNFe.uf;
                    // The NFe branch serialises web-service parameters for the consult service,
                    // built from the connection's UF, its consultation settings and the job's
                    // certificate name; that string goes to AddRequest as the query.
                    var wsParams = WSNFeManager.GetWSParams(WSKindEnum.Consult, connectionNFe, uf, connectionNFe.nfeConsultation, connectionNFe.CabConsultation, TorrelioJob.CertName, string.Empty, connectionNFe.CabReceipt);
                    var query = wsParams.Serialize();

                    try
                    {
                        var consultRequest = HelperXml.CreateXmlConsult(connectionNFe, DocumentKey);
                        // Only the consSitNFe node of the generated request is sent, as its outer
                        // XML.
                        var consXml = HelperXml.GetXmlNode(consultRequest, "consSitNFe");

                        DocSearchProtocol = DocSearchManager.Instance.DocSearch.AddRequest(uf, TorrelioJob.CertName, query, consXml.OuterXml);

                        return true;
                    }
                    catch
                    {
                        _log.Debug(MessageFactory.Geral.GetMessage((int)Messages.Failed));
                        return false;
                    }
                }
                else if (connection is CteConnectionVO)
                {
                    var connectionCTe = ((CteConnectionVO)connection);
                    uf = connectionCTe.uf;
                    // For CTe the query comes from WSCTeManager.GetWsRecepEventoSynchronous
                    // instead, and the consSitCTe node is extracted the same way.
                    var query = WSCTeManager.GetWsRecepEventoSynchronous(TorrelioJob.CertName, connectionCTe);

                    try
                    {
                        var consultRequest = HelperXml.CreateXmlConsultCTe(connectionCTe, DocumentKey);
                        var consXml = HelperXml.GetXmlNode(consultRequest, "consSitCTe");

                        DocSearchProtocol = DocSearchManager.Instance.DocSearch.AddRequest(uf, TorrelioJob.CertName, query, consXml.OuterXml);

                        return true;
                    }
                    catch
                    {
                        _log.Debug(MessageFactory.Geral.GetMessage((int)Messages.Failed));
                        return false;
                    }
                }

                // Reached only when the connection is neither NFe nor CTe. It waits 3 seconds
                // and then returns false, as no request can be filed for this connection.
                if (string.IsNullOrEmpty(DocSearchProtocol))
                    Thread.Sleep(3000);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Logger for the entry-documents category, assigned when the object is created, like
        /// OutputConnectionService below, which is resolved from ConnectorServiceFactory.
        /// </summary>
        public ILog _log = LogFactory.Instance.GetLogger(LogFactory.EntryDocuments);
        public IOutputConnectionService OutputConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
    }

    /// <summary>
    /// Empty subtype; AbstractNFeDestManifestEventProcessor casts its ProcessorVO to this type, so
    /// its work must be queued with an EventProcessorVO.
    /// </summary>
    public class EventProcessorVO : ProcessorVO
    {
    }

    public class IntegrationProcessorVO : ProcessorVO
    {
    }
}
