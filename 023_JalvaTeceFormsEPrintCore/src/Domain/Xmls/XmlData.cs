/*
 * Reads an XML data document whose XMLDataFile root holds Groups elements with Form children, and
 * turns it into print groups and formularies. The constructor taking a config and file path serves
 * GetPrintGroupList and the methods it calls, which read _config and _xmlFilePath. The constructor
 * taking a watermark folder serves GetFormularyList, which needs only _waterMarkFolder. Register
 * data for a group's forms comes from the node directly after that Groups element. Groups sharing
 * a file name are merged, and the overlay-lot and N-up helpers pick formularies back out of the
 * built groups.
 */
using JalvaTec.eForms.EPrint.Core.Domain.Configs;
using JalvaTec.eForms.EPrint.Core.Domain.Formularies;
using JalvaTec.eForms.Utilities.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;

namespace JalvaTec.eForms.EPrint.Core.Domain.Xmls
{
    public class XmlData
    {
        private XDocument _xDoc;
        private string _xmlFilePath;
        private EPrintConfig _config;
        /// <summary>
        /// True only for a file path ending in .adf in any letter case; it lets the config's PDF
        /// command replace each form's own command.
        /// </summary>
        private bool _isAdf;
        private string _waterMarkFolder;

        public XmlData(string xmlDataText, string xmlFilePath, EPrintConfig config)
        {
            _xmlFilePath = xmlFilePath;
            _xDoc = XDocument.Parse(xmlDataText);
            _config = config;
            _isAdf = Path.GetExtension(xmlFilePath).ToLower() == ".adf";
        }

        public XmlData(string xmlDataText, string waterMarkFolder)
        {
            _xDoc = XDocument.Parse(xmlDataText);
            _waterMarkFolder = waterMarkFolder;
        }


        public virtual List<PrintGroup> GetPrintGroupList()
        {
            List<PrintGroup> printGroupList = new List<PrintGroup>();
            IEnumerable<XElement> groupNodes = _xDoc.FindElement("XMLDataFile").FindChildren("Groups");

            // Groups with the same resolved name land in one PrintGroup, with their formularies
            // appended in document order.
            foreach (XElement groupNode in groupNodes)
            {
                string groupName = GetGroupName(groupNode);
                PrintGroup printGroup = GetPrintGroupObject(printGroupList, groupName, groupNode);
                List<PrintFormulary> printFormularyList = GetPrintFormularyList(printGroup.FileName, groupNode);
                printGroup.Formularies.AddRange(printFormularyList);
            }

            return printGroupList;
        }


        public virtual string GetGroupName(XElement group)
        {
            string groupName = group.FindAttribute("fileName").ValueOrDefault();
            // A group without a usable fileName attribute falls back to the data file's own name,
            // so unnamed groups in one file merge.
            groupName = groupName.EmptyNullOrWhiteSpace() ? Path.GetFileName(_xmlFilePath) : groupName;
            return groupName;
        }

        public virtual PrintGroup GetPrintGroupObject(List<PrintGroup> groups, string groupName, XElement groupNode)
        {
            // Header and footer PJL data come only from the first Groups element with this name;
            // later duplicates keep those values.
            PrintGroup printGroup = groups.Find(x => x.FileName == groupName);
            if (printGroup == null)
            {
                printGroup = new PrintGroup();
                printGroup.PjlHeaderData = groupNode.FindAttribute("pjlHeaderData").ValueOrDefault();
                printGroup.PjlFooterData = groupNode.FindAttribute("pjlFooterData").ValueOrDefault();
                printGroup.FileName = groupName;
                groups.Add(printGroup);
            }
            return printGroup;
        }
        public virtual PrintGroup GetPrintGroupOvlLot(List<PrintGroup> groups)
        {
            // Returns null when no group has an overlay-lot formulary, or when all such
            // formularies sit in groups that print separately.
            if (groups.Exists(x => x.Formularies.Exists(z => z.PrintCommand.IsOvlLot)))
            {
                List<PrintFormulary> overlayList = new List<PrintFormulary>();

                foreach (PrintGroup item in groups)
                {
                    if (!item.PrintSeparately)
                    {
                        List<PrintFormulary> pfl = item.Formularies.FindAll(x => x.PrintCommand.IsOvlLot);
                        overlayList.AddRange(pfl);
                    }
                }

                if (overlayList.Count > 0)
                {
                    // This is non-null here, because overlayList only gets entries from groups
                    // that meet this same condition; the new group borrows its name and PJL data
                    // from the first of them.
                    PrintGroup printGroup = groups.Find(x => x.PrintSeparately == false && x.Formularies.Exists(z => z.PrintCommand.IsOvlLot));
                    PrintGroup overlayGroup = new PrintGroup
                    {
                        FileName = printGroup.FileName,
                        PjlFooterData = printGroup.PjlFooterData,
                        PjlHeaderData = printGroup.PjlHeaderData
                    };
                    overlayGroup.Formularies.AddRange(overlayList);
                    return overlayGroup;
                }
            }
            return null;
        }

        public virtual List<PrintFormulary> GetNupFormularies(List<PrintGroup> groups)
        {
            List<PrintFormulary> formularies = new List<PrintFormulary>();
            // Collects N-up formularies from every group, including separately printed ones; the
            // result is empty, never null, when there are none.
            bool isAnyNup = groups.Exists(x => x.Formularies.Exists(z => z.PrintCommand.IsNup));
            if (isAnyNup)
            {
                foreach (PrintGroup item in groups)
                {
                    formularies.AddRange(item.Formularies.FindAll(x => x.PrintCommand.IsNup));
                }
            }
            return formularies;
        }

        public virtual List<PrintFormulary> GetFormularyList()
        {
            List<PrintFormulary> formularies = new List<PrintFormulary>();
            // Builds XML-type formularies without a printer, command or config, for use with the
            // watermark-folder constructor.
            IEnumerable<XElement> groupNodeList = _xDoc.FindElement("XMLDataFile").FindChildren("Groups");

            foreach (XElement groupNode in groupNodeList)
            {
                IEnumerable<XElement> formularyNodeList = groupNode.FindChildren("Form");

                foreach (XElement formularyNode in formularyNodeList)
                {
                    PrintFormulary pf = new PrintFormulary();

                    pf.ContentType = FormularyContentTypeEnum.Xml;
                    pf.Name = GetFormularyName(pf, formularyNode);
                    pf.AutomaticFields = formularyNode.FindChild("AutomaticFields").ValueOrDefault();
                    string waterMarkString = formularyNode.FindChild("WaterMark").ValueOrDefault();
                    if (waterMarkString.NotEmptyNullOrWhiteSpace()) pf.WaterMark = CombineWithinFolder(_waterMarkFolder, waterMarkString);
                    // The registers are the first node after the form's parent Groups element, so
                    // all forms of one group share the same register text.
                    pf.Registers = formularyNode.Parent.NodesAfterSelf().First().ToString();
                    formularies.Add(pf);
                }
            }

            return formularies;
        }

        public virtual List<PrintFormulary> GetPrintFormularyList(string groupName, XElement groupNode)
        {
            List<PrintFormulary> printFormulariesList = new List<PrintFormulary>();
            IEnumerable<XElement> formularyNodes = groupNode.FindChildren("Form");

            foreach (XElement formularyNode in formularyNodes)
            {
                PrintFormulary printFormulary = BuildPrintFormulary(formularyNode, groupName);
                printFormulariesList.Add(printFormulary);
            }

            return printFormulariesList;
        }

        public virtual PrintFormulary BuildPrintFormulary(XElement formularyNode, string groupName)
        {
            PrintFormulary printFormulary = new PrintFormulary();

            printFormulary.ContentType = GetContentType(formularyNode);
            // PrinterName must be set before GetFormularyName, which splits it on # and writes
            // back the part before the #.
            printFormulary.PrintCommand = GetPrintCommand(formularyNode, groupName);
            printFormulary.PrinterName = GetPrinterName(formularyNode);
            printFormulary.Name = GetFormularyName(printFormulary, formularyNode);
            printFormulary.AutomaticFields = formularyNode.FindChild("AutomaticFields").ValueOrDefault();
            string waterMarkString = formularyNode.FindChild("WaterMark").ValueOrDefault();
            if(waterMarkString.NotEmptyNullOrWhiteSpace()) printFormulary.WaterMark = CombineWithinFolder(_config.FormularyFolder, waterMarkString);
            printFormulary.DocumentUser = formularyNode.FindChild("DocumentUser").ValueOrDefault();
            printFormulary.PjlHeaderData = formularyNode.FindChild("pjlHeaderData").ValueOrDefault();
            printFormulary.PjlFooterData = formularyNode.FindChild("pjlFooterData").ValueOrDefault();
            printFormulary.GroupFileName = groupName;

            // XML content keeps the whole following node as text; PDF content reads the value of
            // the first register element inside it as Base64 PDF data.
            if (printFormulary.ContentType == FormularyContentTypeEnum.Xml)
            {
                printFormulary.Registers = formularyNode.Parent.NodesAfterSelf().First().ToString();
            }
            else
            {
                XNode theRestSuchAsValuesNode = formularyNode.Parent.NodesAfterSelf().First();
                XElement pdfRegisterNode = theRestSuchAsValuesNode.ToElement().FindChildren("register").First();
                printFormulary.PdfBase64 = pdfRegisterNode.FindChild("value").ValueOrDefault();
            }

            return printFormulary;
        }

        private static string CombineWithinFolder(string baseFolder, string fileName)
        {
            // Returns the combined path only if it resolves inside the base folder, and null
            // otherwise; for example, base C:\forms with ..\x.png resolves to C:\x.png and gives
            // null, and a rooted file name is checked the same way.
            string combined = Path.Combine(baseFolder, fileName);
            // An empty base stands for the current directory, since GetFullPath rejects an empty
            // string.
            string basePath = Path.GetFullPath(baseFolder.Length == 0 ? "." : baseFolder);
            // The trailing separator keeps a sibling folder such as C:\formsX from passing the
            // prefix check for C:\forms.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString())) basePath += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(combined);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) ? combined : null;
        }

        public virtual FormularyContentTypeEnum GetContentType(XElement formularyNode)
        {
            // Matches PDF in any letter case; any other text yields Xml.
            string contentType = formularyNode.FindChild("ContentType").ValueOrDefault().ToUpper();
            if (contentType == FormularyContentTypeEnum.Pdf.ToString().ToUpper())
                return FormularyContentTypeEnum.Pdf;
            else
                return FormularyContentTypeEnum.Xml;
        }

        public virtual PrintCommand GetPrintCommand(XElement formularyNode, string groupName)
        {
            // For .adf files with the PDF document command enabled, every form gets the config
            // command instead of its own RawData.
            if (_config.IsPdfDocCommand && _isAdf) return new PrintCommand(_config.PdfDocCommand, groupName);
            else return new PrintCommand(formularyNode.FindChild("RawData").ValueOrDefault(), groupName);
        }

        public virtual string GetPrinterName(XElement formularyNode)
        {
            // A configured static printer name overrides the one given in each form.
            if (_config.StaticPrinterName.NotEmptyNullOrWhiteSpace()) return _config.StaticPrinterName;
            return formularyNode.FindChild("PrinterName").ValueOrDefault();
        }

        public virtual string GetFormularyName(PrintFormulary formulary, XElement formularyNode)
        {
            string name = formularyNode.FindAttribute("name").ValueOrDefault();
            // For example, printer HP01#PCLB becomes HP01, and with ForcePclBuilder the name INV
            // becomes INV@PCLB; any parts after a second # are dropped.
            if (formulary.PrinterName.Exists("#"))
            {
                string[] printerParts = formulary.PrinterName.Split('#');
                formulary.PrinterName = printerParts[0];
                if (_config.ForcePclBuilder && printerParts[1].NotEmptyNullOrWhiteSpace())
                    name += "@" + printerParts[1];
            }
            return name;
        }
    }
}
