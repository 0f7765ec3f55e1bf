/*
 * Returns only the groups that follow a named group in an XMLDataFile document.
 * GetContentFileWithoutProcesseds finds the Groups element whose fileName attribute matches the
 * given name, ignoring case, and builds a bare XMLDataFile root that holds only the groups after
 * it.
 */
using System;
using System.Xml.Linq;
using System.Text;
using System.Linq;
using JalvaTec.eForms.Utilities.Extensions;

namespace JalvaTec.eForms.EPrint.Core.Domain.Xmls
{
    public class FormatXmlData
    {
        private string _content;

        public FormatXmlData(string contentFile)
        {
            _content = contentFile;
        }

        public string GetContentFileWithoutProcesseds(string lastGroupProcessed)
        {
            // An empty name, or one the Exists check does not find in the raw text, returns the
            // content untouched without parsing it.
            if (lastGroupProcessed.EmptyNullOrWhiteSpace())
                return _content;

            if (!_content.Exists(lastGroupProcessed))
                return _content;

            var doc = XDocument.Parse(_content);
            var groups = doc.FindElement("XMLDataFile").FindChildren("Groups").ToList();
            var sbFormattedGroups = new StringBuilder();
            bool lastGroupWasFound = false;
            foreach (var group in groups)
            {
                string fileName = group.FindAttribute("fileName").ValueOrDefault();
                // The matching group is left out itself, and so is any later group with the same
                // name.
                if (fileName.ToLower() == lastGroupProcessed.ToLower())
                {
                    lastGroupWasFound = true;
                    continue;
                }
                if (lastGroupWasFound)
                {
                    sbFormattedGroups.Append(group.ToString());
                }
            }

            // The new root keeps no attributes from the original root. If the match was the last
            // group, or no group's attribute matched, the result is an empty XMLDataFile element.
            return "<XMLDataFile>" + sbFormattedGroups.ToString() + "</XMLDataFile>";
        }        
    }
}
