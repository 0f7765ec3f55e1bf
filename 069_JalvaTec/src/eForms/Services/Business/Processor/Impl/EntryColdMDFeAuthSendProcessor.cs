/*
 * Supplies the MDF-e specific parts of a cold-archive send for documents from an entry folder. It
 * takes the cold connection from the job's MDFeColdConnectionID and cuts the protMDFe and MDFe
 * fragments from the processor's eXml. It builds the XML data from a synthetic MDF-e job derived
 * from the entry job. GetXmlData reads the connection field that GetColdConnection assigns.
 */
#region

using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;

#endregion

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Cold-archive sender for MDF-e documents taken from an entry folder. The job passed in must
    /// be a TorrelioEntryMDFeJobVO or the constructor cast throws.
    /// </summary>
    public class EntryColdMDFeAuthSendProcessor : AbstractEntryColdAuthSendProcessor
    {
        /// <summary>
        /// Typed reference to the job, kept so the overrides can reach the MDF-e specific settings
        /// without casting again.
        /// </summary>
        private TorrelioEntryMDFeJobVO _entryMDFeJob;
        public EntryColdMDFeAuthSendProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
            this._entryMDFeJob = (TorrelioEntryMDFeJobVO)processorVO.TorrelioJob;
        }

        protected override ColdConnectionVO GetColdConnection()
        {
            // Assigns the inherited connection field as well as returning it. GetXmlData passes
            // that field on, so it uses whatever this method last assigned.
            connection = (ColdConnectionVO)eForms.Services.Business.OutputConnection.OutputConnectionManager.Instance.GetOutputConnection(_entryMDFeJob.XMLConfig.MDFeColdConnectionID);
            return connection;
        }

        protected override string GetAuthorizationXml()
        {
            // Every protMDFe fragment the reader yields is appended in order. If there is none, an
            // empty string is returned.
            xmap.ExecuteXMLReader(processor.eXml, "protMDFe", "protMDFe", true);

            string resultXml = string.Empty;
            while (xmap.Read())
            {
                resultXml += xmap.XMLResult;
            }
            return resultXml;
        }

        protected override string GetDocumentXml()
        {
            xmap.ExecuteXMLReader(processor.eXml, "MDFe", "MDFe", true);

            string resultXml = string.Empty;
            while (xmap.Read())
            {
                resultXml += xmap.XMLResult;
            }

            // Only the exact tag <MDFe> gets the MDF-e namespace, and a root that already has
            // attributes is left as it is. Replace changes every occurrence of that tag.
            if (resultXml.Contains("<MDFe>"))
                resultXml = resultXml.Replace("<MDFe>", "<MDFe xmlns=\"http://www.portalfiscal.inf.br/mdfe\">");

            return resultXml;
        }

        protected override string GetXmlData()
        {
            MDFeXmlDataParameters param = new MDFeXmlDataParameters();
            Util.XMLDataUtil.FillConvertMDFeXmlDataVO(param, GetMDFeJob(_entryMDFeJob, connection));

            param.FilePath = processor.InputFileName;
            // Each helper takes the previous result, so the nProt, the original description and
            // the reprint message are layered onto the same XML in this order.
            param.Xml = HelperXml.GetXmlWithNprot(processor);
            param.Xml = HelperXml.GetXmlWithDescDocOriginal(processor.LogDocID, param.Xml);
            param.Xml = HelperXml.GetXmlWithRePrintMessage(-1, param.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, false);
            param.ExtraDoc = processor.ExtraDoc;
            param.DocumentKey = processor.DocumentKey;
            param.ConvertCodesToString = false; // Não Converter para string NF-e ou CT-e ou MDFe

            return XmlDataService.GetXmlDataMDFe(param);
        }

        protected override ColdInstanceVO GetColdInstance()
        {
            // EntryExecutor must be a ThreadTORRELIOJobVO, or the cast throws.
            return ((ThreadTORRELIOJobVO)_entryMDFeJob.EntryExecutor).ColdInstance;
        }

        /// <summary>
        /// Builds an in-memory MDF-e job from the entry job for data generation. Its name, id,
        /// dynamic field and portrait form come from the entry job, and its thread job carries only
        /// the executor id. One printer object serves as both the normal and the contingency
        /// printer, and TotalPrint is 1.
        /// </summary>
        public TorrelioMDFeJobVO GetMDFeJob(TorrelioEntryMDFeJobVO entryMDFeJob, ColdConnectionVO coldConn)
        {
            TorrelioMDFeJobVO mdfeJob = new TorrelioMDFeJobVO();
            mdfeJob.jobName = entryMDFeJob.jobName;
            mdfeJob.id = entryMDFeJob.id;
            mdfeJob.Grouped = true;
            ThreadTORRELIOJobVO ThreadTORRELIOJob = new ThreadTORRELIOJobVO();
            ThreadTORRELIOJob.id = ((ThreadTORRELIOJobVO)entryMDFeJob.EntryExecutor).id;
            mdfeJob.ThreadTORRELIOJob = ThreadTORRELIOJob;
            PrinterVO printer = new PrinterVO();
            printer.name = "Teste"; // Caso contrário dai exceção no tratamento de fila -> torrelioMDFeJob.Grouped = true; var printerName = torrelioMDFeJob.Printer.name;
            mdfeJob.Printer = printer;
            mdfeJob.PrinterContingency = printer;
            mdfeJob.TotalPrint = 1;
            mdfeJob.PortraitFormularyMDFe = entryMDFeJob.FormularyMDFe;
            mdfeJob.DynamicField = entryMDFeJob.DynamicField;
            return mdfeJob;
        }
    }
}
