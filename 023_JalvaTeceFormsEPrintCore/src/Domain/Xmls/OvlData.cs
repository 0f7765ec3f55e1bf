/*
 * Splits an XMLDataFile document into one text file per printer. For each Groups element, the
 * constructor works out a printer name and a file name. It then either starts a new OvlFile or
 * appends the group's XML to the existing file for that printer, comparing printer names without
 * regard to case. Each printer's file name is fixed by the first group seen for it.
 */
using JalvaTec.eForms.Utilities.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace JalvaTec.eForms.EPrint.Core.Domain.Xmls
{
    public class OvlData
    {
        public List<OvlFile> Files { get; set; }

        public OvlData(string filePath, string content, string staticPrinterName)
        {
            Files = new List<OvlFile>();

            var doc = XDocument.Parse(content);
            var groups = doc.FindElement("XMLDataFile").FindChildren("Groups");
            foreach (var group in groups)
            {
                string printerName = GetPrinterName(staticPrinterName, group);
                string fileName = GetGroupName(filePath, printerName, group);
                var file = Files.Find(x => x.PrinterName.ToLower() == printerName.ToLower());
                if (file == null)
                {
                    file = new OvlFile();
                    file.PrinterName = printerName;
                    file.FileName = fileName;
                    file.FileContent = group.ToString();
                    Files.Add(file);
                }
                else
                {
                    file.FileContent = file.FileContent + group.ToString();
                }
            }
        }

        /// <summary>
        /// A non-blank static name overrides the group's own name. Otherwise the first Form child's
        /// PrinterName is used, and First throws if the group has no Form child. Everything from
        /// the first "#" on is dropped, so "LP01#2" becomes "LP01".
        /// </summary>
        public string GetPrinterName(string staticPrinterName, XElement group)
        {
            string printerName = staticPrinterName;
            if (String.IsNullOrWhiteSpace(printerName))
                printerName = group.FindChildren("Form").First().FindChild("PrinterName").ValueOrDefault();

            if (printerName.Contains("#"))
            {
                int threadIndex = printerName.IndexOf("#");
                printerName = printerName.Substring(0, threadIndex);
            }

            return printerName;
        }

        public string GetGroupName(string filePath, string printerName, XElement group)
        {
            string groupName = group.FindAttribute("fileName").ValueOrDefault();
            if (String.IsNullOrWhiteSpace(groupName))
                groupName = Path.GetFileName(filePath).Remove(Path.GetFileName(filePath).IndexOf("@"));
            else
                groupName = Path.GetFileNameWithoutExtension(groupName);

            return groupName + "@" + printerName + "@";
        }               
    }
}
