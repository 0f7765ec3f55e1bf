/*
 * Parses an XMLDataFile document, merges its Groups nodes by fileName, turns each Form's registers
 * into FDF text through FDF, and Mount wraps every page into a PaginasFDF XML document. The
 * constructor does the parsing and generation, so Mount only assembles output. _fdfList and
 * _formularyList are filled together, so position i in one matches position i in the other and
 * page numbers are position plus one. QR field names and URLs are gathered across all forms in
 * parallel lists and deduplicated by name before output.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using JalvaTec.eForms.New.Core.Util;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.FDF
{
    public class FdfGenerator
    {
        ///Xml data
        private readonly XDocument _xDoc;

        ///Fdf montado
        private List<string> _fdfList;

        ///Nome de cada formulario
        private List<string> _formularyList;

        ///Nome de cada qrcode
        private List<string> _qrCodeFieldList;

        ///Valor de cada qrcode
        private List<string> _qrCodeUrlList;

        /// <summary>
        /// XDocument.Parse throws on malformed text, and generation runs before the constructor
        /// returns.
        /// </summary>
        public FdfGenerator(string xmlDataText)
        {
            _xDoc           = XDocument.Parse(xmlDataText);
            _fdfList        = new List<string>();
            _formularyList  = new List<string>();
            _qrCodeFieldList = new List<string>();
            _qrCodeUrlList  = new List<string>();
            GenerateFdfData();
        }
        /// <summary>
        /// Groups nodes sharing a fileName merge into one Groups object in first-seen order, and
        /// each node's forms are appended in document order.
        /// </summary>
        public virtual List<Groups> FormularyGroups()
        {
            var groups = new List<Groups>();

            var groupsNode = _xDoc.FindElement("XMLDataFile").FindChildren("Groups");

            foreach (var groupNode in groupsNode)
            {
                var groupName = GetGroupName(groupNode);

                var printGroup = GetPrintGroupObject(groups, groupName, groupNode);

                var printFormularyList = GetPrintFormularyList(printGroup.FileName, groupNode);

                printGroup.Formularies.AddRange(printFormularyList);
            }

            return groups;
        }

        public virtual string GetGroupName(XElement group)
        {
            return group.FindAttribute("fileName").ValueOrDefault();
        }

        public virtual Groups GetPrintGroupObject(List<Groups> groups, string groupName, XElement groupNode)
        {
            // Linear search by name; PJL header and footer come from the first node with that
            // name, and later nodes' attributes are ignored.
            var printGroup = groups.Find(x => x.FileName == groupName);

            if (printGroup == null)
            {
                printGroup = new Groups()
                {
                    PjlHeaderData = groupNode.FindAttribute("pjlHeaderData").ValueOrDefault(),
                    PjlFooterData = groupNode.FindAttribute("pjlFooterData").ValueOrDefault(),
                    FileName      = groupName,
                };
                groups.Add(printGroup);
            }

            return printGroup;
        }

        public virtual List<Formularys> GetPrintFormularyList(string groupName, XElement groupNode)
        {
            var printFormularyList = new List<Formularys>();

            var formulariesNode = groupNode.FindChildren("Form");

            foreach (var formularyNode in formulariesNode)
            {
                Formularys printFormulary = BuildPrintFormulary(formularyNode, groupName);

                printFormularyList.Add(printFormulary);
            }

            return printFormularyList;
        }

        /// <summary>
        /// ContentType is set first because the branch below depends on it. Data comes from the
        /// first node after the form's parent, so all forms in one Groups node share the same
        /// following node; First throws when there is none.
        /// </summary>
        public virtual Formularys BuildPrintFormulary(XElement formularyNode, string groupName)
        {
            var printFormulary = new Formularys()
            {
                ContentType = GetContentType(formularyNode)
            };

            printFormulary.Name = GetFormularyName(printFormulary, formularyNode);
            printFormulary.AutomaticFields = formularyNode.FindChild("AutomaticFields").ValueOrDefault();
            printFormulary.PjlHeaderData = formularyNode.FindChild("pjlHeaderData").ValueOrDefault();
            printFormulary.PjlFooterData = formularyNode.FindChild("pjlFooterData").ValueOrDefault();
            printFormulary.GroupFileName = groupName;

            if (printFormulary.ContentType == FormularyContentTypeEnum.Xml)
            {
                // Registers holds that whole node's markup, later wrapped by
                // Formularys.BuildXmlDataWithRegisters.
                printFormulary.Registers = formularyNode.Parent.NodesAfterSelf().First().ToString();
            }
            else
            {
                // For Pdf the node is reparsed as an element, and the value of its first register
                // child gives the base64 PDF; First throws when there is no register.
                var node     = formularyNode.Parent.NodesAfterSelf().First();
                var element  = ToElement(node);
                var register = element.FindChildren("register").First();

                printFormulary.PdfBase64 = register.FindChild("value").ValueOrDefault();
            }

            return printFormulary;
        }

        public XElement ToElement(XNode node)
            {
            // Round-trips through text, so a node whose text is not a single element fails to
            // parse.
            return XElement.Parse(node.ToString());
            }

        public virtual FormularyContentTypeEnum GetContentType(XElement formularyNode)
        {
            // Compared in upper case, so "pdf" or "PDF" gives Pdf and any other value gives Xml.
            string type = formularyNode.FindChild("ContentType").ValueOrDefault().ToUpper();

            if (type == FormularyContentTypeEnum.Pdf.ToString().ToUpper())
                return FormularyContentTypeEnum.Pdf;

            return FormularyContentTypeEnum.Xml;
        }

        public virtual string GetFormularyName(Formularys formulary, XElement formularyNode)
        {
            return formularyNode.FindAttribute("name").ValueOrDefault();
        }

        /// <summary>
        /// Pages are produced group by group in form order. The QR name and URL lists of each FDF
        /// are appended together, which keeps name i paired with URL i.
        /// </summary>
        public void GenerateFdfData()
        {
            foreach (var formularyGroup in FormularyGroups())
            {
                foreach (var formulary in formularyGroup.Formularies)
                {
                    var dataTable = formulary.GetRegistersTable();
                    var fdf = new FDF(dataTable);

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
        /// <summary>
        /// The result holds QrCodes, FDFs, FDFBoletos and FDFDocs under PaginasFDF in that order.
        /// </summary>
        public string Mount()
        {
            // Field names are deduplicated together with their URLs, so the two lists stay in
            // step when InsertQrCodeValues pairs them by index.
            DistinctListValues();

            XDocument xDoc;

            InitializeFDFDocument(out xDoc);

            InsertFDFValues(xDoc);

            return xDoc.ToString();
        }

        /// <summary>
        /// Keeps the first URL for each field name: names A, B, A with URLs u1, u2, u3 become A, B
        /// with u1, u2. Running it again changes nothing.
        /// </summary>
        public void DistinctListValues()
        {
            var qrCodeFieldList = new List<string>();
            var qrCodeUrlList   = new List<string>();

            for (int i = 0; i < _qrCodeFieldList.Count; i++)
            {
                if (qrCodeFieldList.Contains(_qrCodeFieldList[i]))
                    continue;

                qrCodeFieldList.Add(_qrCodeFieldList[i]);
                qrCodeUrlList.Add(_qrCodeUrlList[i]);
            }

            _qrCodeFieldList.Clear();
            _qrCodeFieldList.AddRange(qrCodeFieldList);
            _qrCodeUrlList.Clear();
            _qrCodeUrlList.AddRange(qrCodeUrlList);
        }

        public void InsertFDFValues(XDocument xDoc)
        {
            // One-based page number, also used as index plus one into _formularyList.
            int count = 1;

            foreach (var fdfPage in _fdfList)
            {
                // The BOLETO_ checks come first because "<< /T(DOCUMENTO_BOLETO_" also contains
                // "<< /T(DOCUMENTO_". The counter grows for every page, so pagina values in FDFs
                // skip numbers taken by the other kinds.
                if (fdfPage.Contains("<< /T(BOLETO_") || fdfPage.Contains("<< /T(DOCUMENTO_BOLETO_"))
                    InsertBillValues(xDoc, count, fdfPage);
                else if (fdfPage.Contains("<< /T(DOCUMENTO_"))
                    InsertExtraDocValues(xDoc, count, fdfPage);
                else
                    InsertDocumentValues(xDoc, count, fdfPage);

                count++;
            }

            InsertQrCodeValues(xDoc);
        }

        private void InsertDocumentValues(XDocument xDoc, int pageCount, string fdfPage)
        {
            // Only plain pages carry a pagina attribute.
            XElement tagFdf = XElement.Parse(string.Format("<FDF pagina=\"{0}\" formulario=\"{1}\"/>", pageCount, _formularyList[pageCount - 1]));

            // SetValue stores the FDF as text, so "<<" and other markup characters are escaped in
            // the output.
            tagFdf.SetValue(fdfPage);

            xDoc.FindElement("FDFs").Add(tagFdf);
        }

        private void InsertExtraDocValues(XDocument xDoc, int pageCount, string fdfPage)
        {
            XElement tagDocs = XElement.Parse("<FDFDoc formulario=\"" + _formularyList[pageCount - 1] + "\"/>");

            tagDocs.SetValue(fdfPage);

            xDoc.FindElement("FDFDocs").Add(tagDocs);
        }

        private void InsertBillValues(XDocument xDoc, int pageCount, string fdfPage)
        {
            XElement tagBillet = XElement.Parse("<FDFBoleto formulario=\"" + _formularyList[pageCount - 1] + "\"/>");

            tagBillet.SetValue(fdfPage);

            xDoc.FindElement("FDFBoletos").Add(tagBillet);
        }

        private void InsertQrCodeValues(XDocument xDoc)
        {
            // Pairs names and URLs by index, relying on DistinctListValues having trimmed both
            // lists together.
            for (int i = 0; i < _qrCodeFieldList.Count; i++)
            {
                XElement qrCode = XElement.Parse("<QrCode nome=\"" + _qrCodeFieldList[i] + "\"/>");

                qrCode.SetValue(_qrCodeUrlList[i]);

                xDoc.FindElement("QrCodes").Add(qrCode);
            }
        }

        private void InitializeFDFDocument(out XDocument xDoc)
        {
            // The four containers must exist before InsertFDFValues, which finds them by name.
            xDoc = XDocument.Parse("<PaginasFDF>" +
                                   "</PaginasFDF>");

            XElement qrcodes    = XElement.Parse("<QrCodes>" +
                                                 "</QrCodes>");

            XElement fdfs       = XElement.Parse("<FDFs>" +
                                                 "</FDFs>");

            XElement fdfBoletos = XElement.Parse("<FDFBoletos>" +
                                                 "</FDFBoletos>");

            XElement fdfDocs    = XElement.Parse("<FDFDocs>" +
                                                 "</FDFDocs>");

            xDoc.FindElement("PaginasFDF").Add(qrcodes);
            xDoc.FindElement("PaginasFDF").Add(fdfs);
            xDoc.FindElement("PaginasFDF").Add(fdfBoletos);
            xDoc.FindElement("PaginasFDF").Add(fdfDocs);
        }
    }
}
