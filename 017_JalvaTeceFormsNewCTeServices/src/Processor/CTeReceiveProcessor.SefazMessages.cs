using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Util;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    public partial class CTeReceiveProcessor : AbstractReceiveProcessor
    {
        public CTeProcessorDTO processorDTO { get; set; }

        /// <summary>
        /// Monta um retorno de consulta de recibo a partir do XML de consulta dos documentos.
        /// </summary>
        /// <param name="documentsToFakeReturn">Lista de Documentos</param>
        /// <returns>XML retConsReciCTe montado</returns>
        private string CreateRetConsReciFake(List<dynamic> documentsToFakeReturn)
        {
            // Fixed envelope: {0} takes the ambient type, {1} the UF and {2} the concatenated
            // protCTe blocks; nRec, cStat 104 and verAplic are constant.
            var retConsReciCTe = @"<retConsReciCTe><tpAmb>{0}</tpAmb><verAplic>Oblato Enterprise</verAplic><nRec>000000000000000</nRec><cStat>104</cStat><xMotivo>Lote Processado com Sucesso</xMotivo><cUF>{1}</cUF>{2}</retConsReciCTe>";
            string protCTe = string.Empty;

            foreach (dynamic doc in documentsToFakeReturn)
            {
                // doc is dynamic, so XmlConsult and DocumentKey are resolved at runtime and a
                // missing member throws there.
                var docXmlCon = doc.XmlConsult;

                XDocument xDocCon = XDocument.Parse(docXmlCon);

                protCTe += @"<protCTe><infProt> <tpAmb>{0}</tpAmb> <verAplic>{1}</verAplic> <chCTe>{2}</chCTe> <dhRecbto>{3}</dhRecbto> {4} {5} <cStat>{6}</cStat> <xMotivo>{7}</xMotivo> </infProt></protCTe>";
                // nProt and digVal become whole elements only when the stored value is non-empty;
                // otherwise they fill {4} or {5} with nothing, so the element is left out.
                string nProt = !String.IsNullOrEmpty(xDocCon.FindElement("nProt").ValueOrDefault()) ? "<nProt>" + xDocCon.FindElement("nProt").ValueOrDefault() + "</nProt>" : String.Empty;
                string digVal = !String.IsNullOrEmpty(xDocCon.FindElement("digVal").ValueOrDefault()) ? "<digVal>" + xDocCon.FindElement("digVal").ValueOrDefault() + "</digVal>" : String.Empty;
                // A stored cStat of 217 or 613 is reported as 999; any other value, including an
                // empty one, is copied as is.
                string cStat = xDocCon.FindElement("cStat").ValueOrDefault().IsIn("217", "613") ? "999" : xDocCon.FindElement("cStat").ValueOrDefault();
                // Pairs the 999 code with its own fixed reason text instead of the stored xMotivo.
                string xMotivo = cStat == "999" ? "Rejeição: Erro não catalogado" : xDocCon.FindElement("xMotivo").ValueOrDefault();

                protCTe = String.Format(protCTe, _cteConnection.AmbientType, xDocCon.FindElement("verAplic").ValueOrDefault(), doc.DocumentKey, xDocCon.FindElement("dhRecbto").ValueOrDefault(), nProt, digVal, cStat, xMotivo);
            }

            retConsReciCTe = String.Format(retConsReciCTe, _cteConnection.AmbientType, _cteConnection.Uf, protCTe);

            return retConsReciCTe;
        }
        private void LogSefazMessageToAllDocuments(string xml)
        {
            if (!string.IsNullOrWhiteSpace(xml))
            {
                int globalSefazMessageCode = 0;
                // Parse throws on malformed input and that exception leaves the method, because
                // only the number conversion below is guarded.
                XDocument xDoc = XDocument.Parse(xml);

                try
                {
                    // If cMsg cannot be converted to an int, the exception is swallowed and the
                    // code stays 0. For example, "abc" yields 0, so nothing is logged.
                    globalSefazMessageCode = Convert.ToInt32(xDoc.FindElement("cMsg", true, false).ValueOrDefault());
                }
                catch
                {

                }

                string globalSefazMessage = xDoc.FindElement("xMsg", true, false).ValueOrDefault();

                // Logs only when there is both a message text and a positive code.
                if (!string.IsNullOrWhiteSpace(globalSefazMessage) && globalSefazMessageCode > 0)
                {
                    // Writes the same informative message once for every key in IdentifyList, each
                    // as a separate database call.
                    _cteProcessor.IdentifyList.ForEach(key =>
                    {
                        IProcessor recProcessor = _cteProcessor.DicProcessors[key];

                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(
                             recProcessor.ProcessorData.ProcessID
                    , recProcessor.ProcessorData.LogDocID
                    , MessageKindEnum.CTe
                    , StatusMessages.Informativo
                    , globalSefazMessageCode
                    , globalSefazMessage
                    , MessageType.Geral
                        ));
                    });
                }
            }
        }
        /// <summary>
        /// Single-document form of LogSefazMessageToAllDocuments, with the same conversion and
        /// filtering rules, for a response XML that has already been parsed.
        /// </summary>
        private void LogSefazMessageToDocument(XDocument xDoc, string key)
        {
            int globalSefazMessageCode = 0;
            try
            {
                globalSefazMessageCode = Convert.ToInt32(xDoc.FindElement("cMsg", true, false).ValueOrDefault());
            }
            catch
            {

            }
            string globalSefazMessage = xDoc.FindElement("xMsg", true, false).ValueOrDefault();

            if (!string.IsNullOrWhiteSpace(globalSefazMessage) && globalSefazMessageCode > 0)
            {
                IProcessor recProcessor = this._cteProcessor.DicProcessors[key];

                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(
                     recProcessor.ProcessorData.ProcessID
            , recProcessor.ProcessorData.LogDocID
            , MessageKindEnum.CTe
            , StatusMessages.Informativo
            , globalSefazMessageCode
            , globalSefazMessage
            , MessageType.Geral
                ));
            }
        }
        /// <summary>
        /// Saves only BatchStatus, using whatever value the caller assigned to _batch beforehand.
        /// UpdateBatchToProcessed and UpdateBatchLaunched have the same body.
        /// </summary>
        private void UpdateBatchStatus()
        {
            _servicesPool.BatchService.UpdateById(_batch, _batch.GetPropertyInfo(() => _batch.BatchStatus));
        }
        private void UpdateBatchToProcessed()
        {
            _servicesPool.BatchService.UpdateById(_batch, _batch.GetPropertyInfo(() => _batch.BatchStatus));
        }
        private void UpdateBatchLaunched()
        {
            _servicesPool.BatchService.UpdateById(_batch, _batch.GetPropertyInfo(() => _batch.BatchStatus));
        }
        /// <summary>
        /// Records SEFAZ unavailability for one document. In a central ambient it also writes a
        /// SefazUnavailable status entry before the message, and otherwise it writes only the
        /// message.
        /// </summary>
        private void CreateStatusSefazDisabledLog(string key)
        {
            IProcessor recProcessor = this._cteProcessor.DicProcessors[key];

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.Create(
                      recProcessor.ProcessorData.ProcessID
          , recProcessor.ProcessorData.LogDocID
          , default(int?)
          , LogDocumentStatusEnum.SefazUnavailable));

                // The message code is taken from Messages.SEFAZ_INDISPONIBILIZADA via GetHashCode.
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(
                        recProcessor.ProcessorData.ProcessID
             , recProcessor.ProcessorData.LogDocID
             , MessageKindEnum.Geral
             , StatusMessages.Informativo
             , Messages.SEFAZ_INDISPONIBILIZADA.GetHashCode()));
            }
            else
            {
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(
                      recProcessor.ProcessorData.ProcessID
          , recProcessor.ProcessorData.LogDocID
          , MessageKindEnum.Geral
          , StatusMessages.Informativo
                    , Messages.SEFAZ_INDISPONIBILIZADA.GetHashCode()));
            }
        }
        /// <summary>
        /// Saves BatchStatus and ProcessIdList together in one update, so both must be set on
        /// _batch first.
        /// </summary>
        private void UpdateProcessIdList()
        {
            this._servicesPool.BatchService.UpdateById(_batch,
                _batch.GetPropertyInfo(() => _batch.BatchStatus),
                _batch.GetPropertyInfo(() => _batch.ProcessIdList));
        }
    }
}
