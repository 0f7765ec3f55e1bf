/*
 * Parses an XML data document into print groups and forms, turns each form's registers into FDF
 * text through FDF, and assembles the results into a PaginasFDF XML document. The constructor
 * parses the text and runs GenerateFdfData at once, filling two pairs of parallel lists. One pair
 * holds FDF texts with form names, one entry per form; the other holds QR field names with URLs.
 * Mount then removes duplicate QR fields, builds the four container elements and routes each FDF
 * into one of them by field-name prefix. Group elements that share a fileName merge into one
 * Groups object.
 */
using log4net;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.EPrint.Core.Domain.Formularies;
using JalvaTec.eForms.VO.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.FDF
{
    /// <summary>
    /// One form of a print group. It holds its name, content type and PJL header and footer text,
    /// plus either XML register text or a base64 PDF.
    /// </summary>
    public class Formularys
    {
        public virtual string Name { get; set; }

        public virtual string AutomaticFields { get; set; }

        public virtual string Registers { get; set; }

        public virtual string PdfBase64 { get; set; }

        public virtual string GroupFileName { get; set; }

        public virtual string PjlHeaderData { get; set; }

        public virtual string PjlFooterData { get; set; }

        public virtual FormularyContentTypeEnum ContentType { get; set; }

        /// <summary>
        /// True when the form has PJL header or footer text.
        /// </summary>
        public virtual bool PrintSeparately
        {
            get => PjlHeaderData.NotEmptyNullOrWhiteSpace() || PjlFooterData.NotEmptyNullOrWhiteSpace();
        }

        /// <summary>
        /// Reads the combined register XML through DataSet schema inference and returns the table
        /// named register, whose columns come from the register elements' child names. The indexer
        /// returns null when no register element exists.
        /// </summary>
        public virtual DataTable GetRegistersTable()
        {
            string xmlText = this.BuildXmlDataWithRegisters();
            DataSet xmlDS = new DataSet();
            xmlDS.ReadXml(new MemoryStream(Encoding.UTF8.GetBytes(xmlText)));
            DataTable xmlRegisters = xmlDS.Tables["register"];
            return xmlRegisters;
        }

        public virtual string BuildXmlDataWithRegisters()
        {
            string registerNode = this.GetRegisterFromAutomaticFields();
            // Registers and the automatic-field registers sit side by side under one XMLDataFile
            // root, so a single read yields both.
            string xmlData = $"<?xml version=\"1.0\" encoding=\"utf-8\"?><XMLDataFile>{Registers}{registerNode}</XMLDataFile>";
            return xmlData;
        }

        public virtual string GetRegisterFromAutomaticFields()
        {
            string xmlFromAutomaticFields = string.Empty;
            if (AutomaticFields.NotEmptyNullOrWhiteSpace())
            {
                // Drops everything before the first <register>, such as a wrapper's opening tag,
                // and everything after the last </register>, such as its closing tag.
                // Without a <register>, nothing is added.
                int index = AutomaticFields.IndexOf("<register>");
                if (index != -1)
                {
                    xmlFromAutomaticFields = AutomaticFields.Remove(0, index);
                    int end = xmlFromAutomaticFields.LastIndexOf("</register>");
                    // Without a closing tag, everything from the first <register> on is kept.
                    if (end != -1)
                        xmlFromAutomaticFields = xmlFromAutomaticFields.Substring(0, end + "</register>".Length);
                }
            }

            return xmlFromAutomaticFields;
        }
    }

    /// <summary>
    /// Forms sharing one output file name, with the PJL text of the first group element that used
    /// that name.
    /// </summary>
    public class Groups
    {
        public virtual string FileName { get; set; }

        public virtual string PjlHeaderData { get; set; }

        public virtual string PjlFooterData { get; set; }

        public virtual List<Formularys> Formularies { get; set; }

        public virtual bool PrintSeparately
        {
            // True when any form prints separately; an empty group gives false.
            get => this.Formularies.Exists(x => x.PrintSeparately);
        }

        public Groups() { Formularies = new List<Formularys>(); }
    }

    public class FdfGenerator
    {
        private readonly XDocument _xDoc;
        /// <summary>
        /// Each FDF text in _fdfList pairs with the form name at the same index in _formularyList,
        /// and QR field names pair with URLs the same way.
        /// </summary>
        private List<string> _fdfList;
        private List<string> _formularyList;
        private List<string> _qrCodeFieldList;
        private List<string> _qrCodeUrlList;

        public FdfGenerator(string xmlDataText)
        {
            _xDoc = XDocument.Parse(xmlDataText);
            _fdfList = new List<string>();
            _formularyList = new List<string>();
            _qrCodeFieldList = new List<string>();
            _qrCodeUrlList = new List<string>();
            GenerateFdfData();
        }

        /// <summary>
        /// Walks the Groups children of XMLDataFile in document order. A fileName seen before
        /// reuses its Groups object, so its forms are appended to the earlier ones and the result
        /// has one entry per distinct name.
        /// </summary>
        public virtual List<Groups> FormularyGroups()
        {
            List<Groups> groupList = new List<Groups>();
            IEnumerable<XElement> printGroups = _xDoc.FindElement("XMLDataFile").FindChildren("Groups");
            foreach (XElement group in printGroups)
            {
                string groupName = GetGroupName(group);
                Groups groupThisIteration = GetPrintGroupObject(groupList, groupName, group);
                List<Formularys> formularyList = GetPrintFormularyList(groupThisIteration.FileName, group);
                groupThisIteration.Formularies.AddRange(formularyList);
            }

            return groupList;
        }

        public virtual string GetGroupName(XElement group) => group.FindAttribute("fileName").ValueOrDefault();

        public virtual Groups GetPrintGroupObject(
            List<Groups> groups,
            string groupName,
            XElement groupNode)
        {

            // Looked up by file name in the list being built. A group is created and added only on
            // the first occurrence, so later elements with the same name do not change its PJL
            // text.
            Groups group = groups.Find(x => x.FileName == groupName);

            if (group == null)
            {
                group = new Groups()
                {
                    PjlHeaderData = groupNode.FindAttribute("pjlHeaderData").ValueOrDefault(),
                    PjlFooterData = groupNode.FindAttribute("pjlFooterData").ValueOrDefault(),
                    FileName = groupName
                };
                groups.Add(group);
            }

            return group;
        }

        public virtual List<Formularys> GetPrintFormularyList(string groupName, XElement groupNode)
        {
            List<Formularys> formularyList = new List<Formularys>();
            IEnumerable<XElement> formularyNodes = groupNode.FindChildren("Form");
            foreach (XElement formulary in formularyNodes)
            {
                Formularys printObject = BuildPrintFormulary(formulary, groupName);
                formularyList.Add(printObject);
            }

            return formularyList;
        }

        public virtual Formularys BuildPrintFormulary(XElement formularyNode, string groupName)
        {
            // Content type is resolved first because it selects how the register data is read.
            Formularys formulary = new Formularys() { ContentType = GetContentType(formularyNode) };

            formulary.Name = GetFormularyName(formulary, formularyNode);
            formulary.AutomaticFields = formularyNode.FindChild("AutomaticFields").ValueOrDefault();
            formulary.PjlHeaderData = formularyNode.FindChild("pjlHeaderData").ValueOrDefault();
            formulary.PjlFooterData = formularyNode.FindChild("pjlFooterData").ValueOrDefault();
            formulary.GroupFileName = groupName;
            
            if (formulary.ContentType == FormularyContentTypeEnum.Xml)
            {
                // Register data is taken from the first node after the form's parent element, so
                // every form under one Groups element reads the same node; First throws when no
                // node follows.
                XNode xmlRegistersNode = formularyNode.Parent.NodesAfterSelf().First();
                formulary.Registers = xmlRegistersNode.ToString();
            }
            else
            {
                XNode pdfRegistersNode = formularyNode.Parent.NodesAfterSelf().First();
                // For PDF forms, the base64 content is the value child of the first register in
                // that node.
                XElement pdfRegister = pdfRegistersNode.ToElement().FindChildren("register").First();
                formulary.PdfBase64 = pdfRegister.FindChild("value").ValueOrDefault();
            }

            return formulary;
        }

        public virtual FormularyContentTypeEnum GetContentType(XElement formularyNode)
        {
            // Compared upper-cased, so pdf or Pdf give Pdf; any other value gives Xml.
            string contentType = formularyNode.FindChild("ContentType").ValueOrDefault().ToUpper();
            if (contentType == "PDF") return FormularyContentTypeEnum.Pdf;
            return FormularyContentTypeEnum.Xml;
        }

        public virtual string GetFormularyName(Formularys formulary, XElement formularyNode) => formularyNode.FindAttribute("name").ValueOrDefault();

        /// <summary>
        /// Appends, per form in group order, the FDF text and form name and then the form's QR
        /// fields and URLs; the FDF instance is discarded afterwards.
        /// </summary>
        public void GenerateFdfData()
        {
            foreach (Groups groups in this.FormularyGroups())
            {
                foreach (Formularys formulary in groups.Formularies)
                {
                    DataTable formularyTable = formulary.GetRegistersTable();
                    FDF fdf = new FDF(formularyTable);
                    _fdfList.Add(fdf.FdfContent);
                    _formularyList.Add(formulary.Name);

                    if (fdf.QrCodeFieldList.Count > 0)
                        _qrCodeFieldList.AddRange(fdf.QrCodeFieldList);

                    if (fdf.QrCodeUrlList.Count > 0)
                        _qrCodeUrlList.AddRange(fdf.QrCodeUrlList);

                    fdf.QrCodeFieldList.Clear();
                    fdf.QrCodeUrlList.Clear();
                }
            }
        }

        public string Mount()
        {
            // Duplicates are removed before the containers are filled, and the containers must
            // exist before any Insert method looks them up by name.
            this.DistinctListValues();
            InitializeFDFDocument(out XDocument xDoc);
            InsertFDFValues(xDoc);
            return xDoc.ToString();
        }

        /// <summary>
        /// Field names are de-duplicated, keeping each name in first-seen order with its URL.
        /// </summary>
        public void DistinctListValues()
        {
            List<string> ListCopy = new List<string>();
            ListCopy.AddRange(_qrCodeFieldList);
            List<string> urlCopy = new List<string>(_qrCodeUrlList);
            _qrCodeFieldList.Clear();
            _qrCodeUrlList.Clear();
            // E.g. fields A, B, A with URLs u1, u2, u3 become A, B with u1, u2.
            for (int i = 0; i < ListCopy.Count; i++)
            {
                if (_qrCodeFieldList.Contains(ListCopy[i]))
                    continue;
                _qrCodeFieldList.Add(ListCopy[i]);
                _qrCodeUrlList.Add(urlCopy[i]);
            }
        }

        public void InsertFDFValues(XDocument xDoc)
        {
            // Starts at one and advances for every FDF whatever its container, so pageCount - 1
            // indexes the matching form name and the pagina attribute counts all forms.
            int pageCount = 1;

            foreach (string fdfPage in _fdfList)
            {
                // Bill prefixes are checked first, so a DOCUMENTO_BOLETO_ field goes to the bills
                // container rather than matching the general DOCUMENTO_ test. A prefix may appear
                // anywhere in the text.
                if (fdfPage.Contains("<< /T(BOLETO_") || fdfPage.Contains("<< /T(DOCUMENTO_BOLETO_"))
                    InsertBillValues(xDoc, pageCount, fdfPage);
                else if (fdfPage.Contains("<< /T(DOCUMENTO_"))
                    InsertExtraDocValues(xDoc, pageCount, fdfPage);
                else
                    InsertDocumentValues(xDoc, pageCount, fdfPage);
                pageCount++;
            }

            InsertQrCodeValues(xDoc);
        }

        private void InsertDocumentValues(XDocument xDoc, int pageCount, string fdfPage)
        {
            XElement fdfFilePage = XElement.Parse($"<FDF pagina=\"{pageCount}\" formulario=\"{_formularyList[pageCount - 1]}\"/>");
            // SetValue stores the FDF text as escaped element content.
            fdfFilePage.SetValue(fdfPage);
            xDoc.FindElement("FDFs").Add(fdfFilePage);
        }

        private void InsertExtraDocValues(XDocument xDoc, int pageCount, string fdfPage)
        {
            XElement fdfFilePage = XElement.Parse($"<FDFDoc formulario=\"{_formularyList[pageCount - 1]}\"/>");
            fdfFilePage.SetValue(fdfPage);
            xDoc.FindElement("FDFDocs").Add(fdfFilePage);
        }

        private void InsertBillValues(XDocument xDoc, int pageCount, string fdfPage)
        {
            XElement fdfFilePage = XElement.Parse($"<FDFBoleto formulario=\"{_formularyList[pageCount - 1]}\"/>");
            fdfFilePage.SetValue(fdfPage);
            xDoc.FindElement("FDFBoletos").Add(fdfFilePage);
        }

        private void InsertQrCodeValues(XDocument xDoc)
        {
            // One QrCode element per remaining field, named by the field, with its URL as content.
            for (int i = 0; i < _qrCodeFieldList.Count; i++)
            {
                XElement qrCodeField = XElement.Parse($"<QrCode nome=\"{_qrCodeFieldList[i]}\"/>");
                qrCodeField.SetValue(_qrCodeUrlList[i]);
                xDoc.FindElement("QrCodes").Add(qrCodeField);
            }
        }

        private void InitializeFDFDocument(out XDocument xDoc)
        {
            // Creates the PaginasFDF root with QrCodes, FDFs, FDFBoletos and FDFDocs children in
            // that order; the Insert methods find these containers by name.
            xDoc = XDocument.Parse("<PaginasFDF></PaginasFDF>");
            XElement qrCodeNode = XElement.Parse("<QrCodes></QrCodes>");
            XElement fdfNode = XElement.Parse("<FDFs></FDFs>");
            XElement billFdf = XElement.Parse("<FDFBoletos></FDFBoletos>");
            XElement extraDocFdf = XElement.Parse("<FDFDocs></FDFDocs>");
            xDoc.FindElement("PaginasFDF").Add(qrCodeNode);
            xDoc.FindElement("PaginasFDF").Add(fdfNode);
            xDoc.FindElement("PaginasFDF").Add(billFdf);
            xDoc.FindElement("PaginasFDF").Add(extraDocFdf);
        }
    }
}
