/*
 * Splits an XML data file into n-up and non-n-up parts. Both public walks parse the stored
 * content, visit each Groups element under XMLDataFile and each Form in it, and rebuild XML as
 * text. A Form plus the node that follows its parent becomes a Formulary element. GetNupFiles
 * wraps each Form whose text contains "nup=" in its own file, while GetXmlDataWithoutNupFiles
 * gathers the rest into one document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using JalvaTec.eForms.EPrint.Core.Domain.Formularies;
using JalvaTec.eForms.Utilities.Extensions;

namespace JalvaTec.eForms.EPrint.Core.Domain.Nups
{
    public class NupFileFormat
    {
        private string _fileContent;
        private string _xmlPath;

        public NupFileFormat(string fileContent, string xmlPath)
        {
            this._fileContent = fileContent;
            this._xmlPath = xmlPath;
        }

        public virtual List<NupFile> GetNupFiles()
        {
            List<NupFile> listFiles = new List<NupFile>();

            var doc = XDocument.Parse(this._fileContent);
            var groups = doc.FindElement("XMLDataFile").FindChildren("Groups").ToList();
            foreach (var group in groups)
            {
                var formularies = group.FindChildren("Form");
                // Only the group's opening tag, up to and including the first '>', is kept, so its
                // attributes are copied onto every rebuilt group. The closing "</Groups>" is
                // appended by hand.
                var groupHeader = group.ToString().Substring(0, group.ToString().IndexOf(">") + 1);

                foreach (var formElement in formularies)
                {
                    var form = formElement.ToString();
                    // The test runs on the whole serialized Form, so "nup=" in any child text or
                    // attribute qualifies.
                    if (form.Exists("nup="))
                    {
                        // Only the nup= value is used from this command, so no group file name is
                        // passed.
                        var printCommand = new Domain.Formularies.PrintCommand(formElement.FindChild("RawData").ValueOrDefault(), string.Empty);
                        // The body is the first node after the Form's parent; First throws when
                        // there is none.
                        var body = formElement.Parent.NodesAfterSelf().First().ToString();
                        var formularyXml = this.BuildFormularyXml(form, body);
                        NupFile nupFile = this.BuildNupFile(printCommand.NupGrouper, groupHeader, formularyXml, this._xmlPath);
                        listFiles.Add(nupFile);
                    }
                }
            }

            return listFiles;
        }

        public virtual string GetXmlDataWithoutNupFiles()
        {
            var withoutNups = new StringBuilder();
            var doc = XDocument.Parse(this._fileContent);
            var groups = doc.FindElement("XMLDataFile").FindChildren("Groups").ToList();
            foreach (var group in groups)
            {
                StringBuilder withoutGroupNups = new StringBuilder();
                var formularies = group.FindChildren("Form");
                var groupHeader = group.ToString().Substring(0, group.ToString().IndexOf(">") + 1);

                foreach (var formElement in formularies)
                {
                    var form = formElement.ToString();
                    if (!form.Exists("nup="))
                    {
                        var body = formElement.Parent.NodesAfterSelf().First().ToString();
                        var formularyXml = this.BuildFormularyXml(form, body);
                        withoutGroupNups.Append(formularyXml);
                    }
                }

                // Groups left without any Form are omitted rather than written empty.
                if (withoutGroupNups.Length > 0)
                {
                    withoutNups.Append(groupHeader);
                    withoutNups.Append(withoutGroupNups.ToString());
                    withoutNups.Append("</Groups>");
                }
            }

            if (withoutNups.Length > 0)
            {
                // No XML declaration is added. An empty string means every Form was n-up or there
                // were no groups.
                var finalFile = $"<XMLDataFile>{withoutNups.ToString()}\r\n </XMLDataFile>";
                return finalFile;
            }
            else
                return string.Empty;
        }

        public virtual string BuildFormularyXml(string form, string body)
        {
            StringBuilder formulary = new StringBuilder();
            formulary.Append("<Formulary>");
            formulary.Append("<XMLHead>");
            formulary.Append(form);
            formulary.Append("</XMLHead>");
            formulary.Append(body);
            formulary.Append("</Formulary>");
            return formulary.ToString();
        }

        public virtual NupFile BuildNupFile(string nupGrouperName, string groupHeader, string formularyXml, string filePath)
        {
            var fileContent = groupHeader + formularyXml + "</Groups>";

            // The name is the current HHmmssfff time followed by the source file name, without
            // extension, from its tenth character on. A name shorter than nine characters throws.
            var fileName = DateTime.Now.ToString("HHmmssfff") + Path.GetFileNameWithoutExtension(filePath).Substring(9);

            NupFile nup = new NupFile(fileName, fileContent);
            nup.GrouperName = nupGrouperName;

            // Pausing a millisecond keeps a following call from reading the same HHmmssfff stamp
            // and repeating the file name.
            Thread.Sleep(1);

            return nup;
        }
    }
}
