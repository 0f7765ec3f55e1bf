/*
 * Turns a CTe request file into one or more request strings for processing. Parser first cleans
 * the whole document. It then tests the lowercased path against a fixed list of suffixes, in
 * order, and the first match wins. A path that matches no suffix falls through to the default
 * branch, which splits the document on CTe elements and rewrites verProc. The other properties are
 * only stored and returned.
 */
using Oblato;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.VO.Job;

using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Util;
using JalvaTec.Services.Util;

namespace JalvaTec.Services.Parser.CTE
{
    /// <summary>
    /// Splits one CTe request file into the requests in xmlData and picks ProcessorType from the
    /// file name. DocumentPath, Document and TorrelioJob must be set before Parser is called.
    /// </summary>
    public class CTeParser : IParser
    {
        private string _Document;
        private string _DocumentPath;
        private string _DocumentUser;
        private string _DocumentData;
        private List<string> _xmlData;
        private ProcessorEnum _ProcessorType;
        private JalvaTec.eForms.VO.Job.TorrelioJobVO _TorrelioJob;


        public string DocumentPath
        {
            get { return _DocumentPath; }
            set { _DocumentPath = value; }
        }
        public string DocumentUser
        {
            get { return _DocumentUser; }
            set { _DocumentUser = value; }
        }

        public string Document
        {
            get { return _Document; }
            set { _Document = value; }
        }

        public string DocumentData
        {
            get { return _DocumentData; }
            set { _DocumentData = value; }
        }

        public TorrelioJobVO TorrelioJob
        {
            get { return _TorrelioJob; }
            set { _TorrelioJob = value; }
        }

        public List<string> xmlData
        {
            get { return _xmlData; }
            set { _xmlData = value; }
        }

        public ProcessorEnum ProcessorType
        {
            get { return _ProcessorType; }
            set { _ProcessorType = value; }
        }

        public void Parser()
        {
            // CTeSend is the default and is kept only when no suffix matches.
            _ProcessorType = ProcessorEnum.CTeSend;
            XmlManipulation xMan = new XmlManipulation();
            _xmlData = new List<string>();

            string doc = string.Empty;

            // Cleaning runs in this order: canonical form, character replacement, then accent
            // removal if either the global setting or the job's flag enables it.
            doc = xMan.MakeXmlCanonical(this.Document);
            doc = HelperXml.ReplaceCharactersInXML(doc);
            if (GeneralSettings.Instance.ConversionParametersConfig.RemoveSpecialAndAccentedCharEnabled || this.TorrelioJob.RemoveSpecialAndAccentedCharacters)
                doc = HelperXml.RemoveSpecialAndAccentedCharactersFromXml(doc);

            // The suffix tests are substring matches. For example, nota-ped-can.xml gives
            // CTeCancel with the whole document as one request.
            if (_DocumentPath.ToLower().IndexOf("-ped-can.xml") > -1)
            {
                _ProcessorType = ProcessorEnum.CTeCancel;
                xmlData.Add(doc);
            }
            else if (_DocumentPath.ToLower().IndexOf("-ped-inu.xml") > -1)
            {
                _ProcessorType = ProcessorEnum.CTeNullify;
                xmlData.Add(doc);
            }
            else if (_DocumentPath.ToLower().IndexOf("-imp.xml") > -1)
            {
                _ProcessorType = ProcessorEnum.FormsSend;
                xmlData.Add(doc);
            }
            else if (_DocumentPath.ToLower().IndexOf("-reimp.xml") > -1)
            {
                _ProcessorType = ProcessorEnum.FormsSend;
                xmlData.Add(doc);
            }
            else if (_DocumentPath.ToLower().IndexOf("-cons.xml") > -1)
            {
                _ProcessorType = ProcessorEnum.CTeConsult;
                xmlData.Add(doc);
            }
            else if (_DocumentPath.ToLower().IndexOf("-ped-can-inu.xml") > -1)
            {
                _ProcessorType = ProcessorEnum.CTeCancelOrInut;
                xmlData.Add(doc);
            }
            else if (_DocumentPath.ToLower().IndexOf("-ped-abort.xml") > -1)
            {
                _ProcessorType = ProcessorEnum.CTeAbort;

                xMan.ExecuteXMLReader(doc, "abort", "chave");

                // If the document contains forceAutomateType or xJust, it stays one request taken
                // from XMLBase. Otherwise, each chave read becomes its own abort element, so two
                // keys give two requests.
                if (doc.Contains("forceAutomateType") || doc.Contains("xJust")) xmlData.Add(xMan.XMLBase);
                else
                {
                    while (xMan.Read())
                    {
                        xmlData.Add($"<abort><chave>{xMan.XMLResult}</chave></abort>");
                    }
                }
            }
            else
            {
                xMan.ExecuteXMLReader(doc, "CTe", "CTe", true);

                // Trim runs before the closing tag is added, so trailing whitespace in the version
                // text is dropped inside the element.
                string VersionProc = $"<verProc>JalvaTec CTe {Util.RegConfig.Instance.VersionThirdLevel}".Trim() + "</verProc>";

                while (xMan.Read())
                {
                    string newDoc = xMan.XMLResult;

                    // Outside the central ambient, every split document must contain a verProc
                    // element, since IndexOf would return -1 and Substring would throw.
                    if (!Util.GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        int indx1 = newDoc.IndexOf(@"<verProc>");
                        // 10 is the length of </verProc>, so the span ends just after the closing
                        // tag. For example, an opening tag at 100 and a closing tag at 120 give
                        // indx2 = 130 and a 30-character span.
                        int indx2 = newDoc.IndexOf(@"</verProc>") + 10;
                        string replaceString = newDoc.Substring(indx1, indx2 - indx1);
                        // Replace swaps every occurrence of that exact text, not only the first.
                        newDoc = newDoc.Replace(replaceString, VersionProc);
                    }

                    xmlData.Add(newDoc);
                }
            }
        }
    }
}
