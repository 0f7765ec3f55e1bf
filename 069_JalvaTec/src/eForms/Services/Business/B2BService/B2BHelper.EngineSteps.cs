using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.Business.B2BService
{
    /// <summary>
    /// The B2B steps over the engine's processor and job types: the print data of a B2B document,
    /// the slip e-mail process and the files of a B2B directory process.
    /// </summary>
    public static partial class B2BHelper
    {
        /// <summary>The print data of the document for its PDF; SendPDF tells whether any was built.</summary>
        public static void GenerateXmlDataForB2B(NewProcessVO process, B2BDataVO b2bData)
        {
            string xmlData = null;
            if (b2bData.Job is TorrelioNfeJobVO nfeJob)
            {
                xmlData = GenerateNFeXmlData(nfeJob, process, process.ExtraDoc);
            }
            else if (b2bData.Job is TorrelioCteJobVO cteJob)
            {
                var convert = new CTeXmlDataParameters();
                XMLDataUtil.FillConvertCTeXmlDataVO(convert, cteJob);
                convert.Xml = HelperXml.GetXmlWithNprot(process.Document, process.AutXml);
                convert.ExtraDoc = process.ExtraDoc;
                convert.DocumentKey = process.DocumentKey;
                xmlData = XmlDataService.GetXmlDataCTe(convert);
            }
            else if (b2bData.Job is TorrelioMDFeJobVO mdfeJob)
            {
                var convert = new MDFeXmlDataParameters();
                XMLDataUtil.FillConvertMDFeXmlDataVO(convert, mdfeJob);
                convert.Xml = HelperXml.GetXmlWithNprot(process.Document, process.AutXml);
                convert.ExtraDoc = process.ExtraDoc;
                convert.DocumentKey = process.DocumentKey;
                xmlData = XmlDataService.GetXmlDataMDFe(convert);
            }

            b2bData.XmlData = xmlData;
            b2bData.SendPDF = !string.IsNullOrEmpty(xmlData);
        }

        /// <summary>
        /// The event type and sequence of a B2B event, read from its XML; a correction letter
        /// (110110) gets its print data as the CC-e lot builds it, under the document's PDF rule
        /// (FileType 1 or 2, or none and the job sends PDF with XML).
        /// </summary>
        public static void GenerateXmlDataForB2BEvent(NewProcessVO process, B2BDataVO b2bData)
        {
            string xml = b2bData.XML ?? process.Document;
            var root = ParseOrNull(xml);
            b2bData.EventType = root == null ? null : DynamicValue(root, "tpEvento");
            b2bData.SeqEvento = root == null ? null : DynamicValue(root, "nSeqEvento");

            bool pdfWanted = string.IsNullOrEmpty(b2bData.FileType) ? (b2bData.Job as TORRELIOEletronicJobVO)?.SendPDFWithXML == true : b2bData.FileType == "1" || b2bData.FileType == "2";
            if (b2bData.EventType != "110110" || !pdfWanted)
                return;

            if (b2bData.Job is TorrelioNfeJobVO nfeJob)
                b2bData.XmlData = HelperXml.CreateXmlDataFromProcEventNFe(xml, nfeJob, null);
            else if (b2bData.Job is TorrelioCteJobVO cteJob)
                b2bData.XmlData = HelperXml.CreateXmlDataFromProcEventCTe(xml, cteJob);
            b2bData.SendPDF = !string.IsNullOrEmpty(b2bData.XmlData);
        }

        /// <summary>The print data of an NFe process with the given additional data.</summary>
        public static string GenerateNFeXmlData(TorrelioNfeJobVO job, NewProcessVO process, string extraDoc)
        {
            var convert = new NFeXmlDataParameters();
            XMLDataUtil.FillConvertNFeXmlDataVO(convert, job);
            convert.Xml = HelperXml.GetXmlWithNprot(process.Document, process.AutXml);
            convert.ExtraDoc = extraDoc;
            convert.DocumentKey = process.DocumentKey;
            return XmlDataService.GetXmlDataNFe(convert);
        }

        /// <summary>
        /// One slip e-mail covers every NFe of the slip document, so its process is queued once, with
        /// the last of them, over the slip's own data (document and B2B addresses); a slip without
        /// B2B addresses queues none.
        /// </summary>
        public static void CreateB2BBoletoProcess(NewProcessVO process, ProcessorVO boletoProcessor, ProcessorEnum processType, List<DAOMethodInvocationItem> sameTransactionMethods, ILog log, bool isLastProcess)
        {
            if (!isLastProcess || !HasTag(boletoProcessor.ExtraDoc, "B2B"))
                return;

            var baseProcess = new NewProcessVO
            {
                JobID = boletoProcessor.TorrelioJob.id,
                ConnectionID = process.ConnectionID,
                LogDocId = process.LogDocId,
                ProcessDataID = boletoProcessor.ProcessDataID,
                RegistryProcessID = boletoProcessor.RegistryProcessID,
                DocumentKey = process.DocumentKey
            };
            CreateB2BProcess(baseProcess, processType, sameTransactionMethods, log);
        }

        /// <summary>
        /// Saves the B2B XML in every B2BDirectory folder of the additional data and, when print data
        /// was built, its PDF in every B2BPDFDirectory folder; the process then ends Processed.
        /// </summary>
        public static void CreateB2BFiles(B2BDataVO b2bData)
        {
            var dadosAdic = string.IsNullOrWhiteSpace(b2bData.AdditionalDataXML) ? null : XDocument.Parse(b2bData.AdditionalDataXML);
            MessagesManager.InsertLogMessage(b2bData.ProcessId, b2bData.LogDocId, Messages.SalvandoDocumentoNoDiretorioEspecificado, StatusMessages.Informativo);

            string fileName = GetFileName(b2bData);
            foreach (var directory in DirectoryValues(dadosAdic, "B2BDirectory"))
            {
                Directory.CreateDirectory(directory);
                File.WriteAllText(Path.Combine(directory, fileName), b2bData.ProcXML, Encoding.UTF8);
            }

            if (!string.IsNullOrEmpty(b2bData.XmlData))
            {
                foreach (var directory in DirectoryValues(dadosAdic, "B2BPDFDirectory"))
                {
                    Directory.CreateDirectory(directory);
                    CreatePDFFile(b2bData.DocumentKey, b2bData.XmlData, (TORRELIOEletronicJobVO)b2bData.Job, b2bData, true, directory,
                        b2bData.HasCancelledStatus, b2bData.HasClosedStatus);
                }
            }

            MessagesManager.InsertLogMessage(b2bData.ProcessId, b2bData.LogDocId, Messages.DocumentoSalvoDiretorio, StatusMessages.Sucesso);
            ((IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process)).SetProcessStatus(b2bData.ProcessId, NewProcessStatus.Processed);
        }

        private static IEnumerable<string> DirectoryValues(XDocument dadosAdic, string tag)
        {
            if (dadosAdic == null)
                return Enumerable.Empty<string>();
            return dadosAdic.Descendants().Where(e => e.Name.LocalName == tag).Select(e => e.Value.Trim()).Where(x => x.Length > 0).Distinct().ToList();
        }
    }
}
