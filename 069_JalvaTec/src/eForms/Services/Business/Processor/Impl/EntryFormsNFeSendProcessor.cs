/*
 * NFe variant of the Forms send processor. It splits the stored eXml into its protNFe
 * authorization and NFe document parts. It builds the XML data by mapping the NFe entry job into
 * an NFe print job with a primary form and a nested second form, adding reprint text and a status
 * watermark.
 */
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class EntryFormsNFeSendProcessor : AbstractEntryFormsSendProcessor
    {
        public EntryFormsNFeSendProcessor(ProcessorVO processorVO) : base(processorVO)
        {
        }

        public override string Name { get { return "EntryFormsNFeSend"; } }

        protected override string GetAuthorizationXml()
        {
            // Both extractors re-parse eXml and return the element FindElement locates, serialized
            // as XML text.
            return XDocument.Parse(_formsProcessor.eXml).FindElement("protNFe").ToString();
        }

        protected override string GetDocumentXml()
        {
            return XDocument.Parse(_formsProcessor.eXml).FindElement("NFe").ToString();
        }

        protected override string GetXmlData(JalvaTec.eForms.VO.Printer.PrinterVO printer)
        {
            NFeXmlDataParameters xmlDataParams = new NFeXmlDataParameters();
            // The cast throws InvalidCastException when the job is not a TorrelioEntryNFeJobVO.
            XMLDataUtil.FillConvertNFeXmlDataVO(xmlDataParams, GetNFeJob((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryNFeJobVO)_formsProcessor.TorrelioJob, printer));
            xmlDataParams.FilePath = _formsProcessor.InputFileName;
            xmlDataParams.Xml = HelperXml.GetXmlWithNprot(_formsProcessor);
            xmlDataParams.Xml = HelperXml.GetXmlWithRePrintMessage(-1, xmlDataParams.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, false);

            if (_formsProcessor.LogDocumentService.HasStatus(_formsProcessor.LogDocID, LogDocumentStatusEnum.EntryCancelled))
                xmlDataParams.WaterMark = "cancelled_watermark.png";

            // Checked after the cancelled status, so a document with both statuses gets the
            // forbidden watermark.
            if (_formsProcessor.LogDocumentService.HasStatus(_formsProcessor.LogDocID, LogDocumentStatusEnum.Forbidden))
                xmlDataParams.WaterMark = "forbidden_watermark.png";

            return XmlDataService.GetXmlDataNFe(xmlDataParams);
        }

        /// <summary>
        /// Copies job identity, PJL header and footer, medical-data flag and dynamic fields from
        /// the entry job, and always marks the job Grouped. Only the executor's id is carried into
        /// the thread object.
        /// </summary>
        public JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO GetNFeJob(TorrelioEntryNFeJobVO entryJob, JalvaTec.eForms.VO.Printer.PrinterVO printer)
        {
            JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO job = new JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO();
            job.jobName = entryJob.jobName;
            job.id = entryJob.id;
            job.Grouped = true;
            job.PjlHeaderData = entryJob.PjlHeaderData;
            job.pjlFooterData = entryJob.pjlFooterData;
            job.IgnoreMedicalData = entryJob.XMLConfig.IgnoreMedicalData;

            ThreadTORRELIOJobVO thread = new ThreadTORRELIOJobVO();
            thread.id = entryJob.EntryExecutor.id;

            job.ThreadTORRELIOJob = thread;

            FormularyPrinter printerFormulary;
            // Without a resolved printer, a placeholder with Id 0 and the name "Teste" is used.
            // Both forms share it as printer and contingency printer.
            if (printer != null)
            {
                printerFormulary = new FormularyPrinter();
                printerFormulary.Id = printer.id;
                printerFormulary.Name = printer.name;
            }
            else
            {
                printerFormulary = new FormularyPrinter();
                printerFormulary.Id = 0;
                printerFormulary.Name = "Teste";
            }

            FormularyVO form = new FormularyVO();
            form.IsDanfe = true;
            form.InsertInCold = true;
            form.TorrelioJob = job;
            form.Norder = 1;
            form.Path = entryJob.XMLConfig.Formulary1;
            form.NumberItems = entryJob.XMLConfig.QtyItemsFormulary1;
            form.TotalPrint = 1;
            form.Printer = printerFormulary;
            form.PrinterContingency = printerFormulary;
            form.RawData = entryJob.XMLConfig.RawData;

            // The second form, Norder 2 from Formulary2, is nested under the primary form through
            // ParentFormulary and the primary's Formularies list. Only the primary is added to
            // job.Formulary.
            FormularyVO socialForm = new FormularyVO();
            socialForm.IsDanfe = true;
            socialForm.InsertInCold = true;
            socialForm.TorrelioJob = job;
            socialForm.Norder = 2;
            socialForm.Path = entryJob.XMLConfig.Formulary2;
            socialForm.NumberItems = entryJob.XMLConfig.QtyItemsFormulary2;
            socialForm.TotalPrint = 1;
            socialForm.Printer = printerFormulary;
            socialForm.PrinterContingency = printerFormulary;
            socialForm.ParentFormulary = form;
            socialForm.RawData = entryJob.XMLConfig.RawData;

            form.Formularies.Add(socialForm);

            job.Formulary.Add(form);
            job.DynamicField = entryJob.DynamicField;

            return job;
        }
    }
}
