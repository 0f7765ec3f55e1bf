/*
 * Builds an FDF document from a table whose rows have attribute and value columns and optional
 * datatype and identify columns, then matches its field names to a PDF mask's form fields.
 * GenerateFDF walks the rows once. It escapes each value, turns barcode types into encoded strings
 * and moves QR code and logo data into properties. It also groups rows between resume markers into
 * blocks that are either written out or collapsed. SincronizeAcroFieldsWithRegisters then works on
 * the produced text, using a per-form cache of mask field names shared by every instance.
 * NfNumber, QrCode and Logo are filled only by GenerateFDF.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using JalvaTec.eForms.EPrint.Core.Utils;
using iTextSharp.text.pdf;

namespace JalvaTec.eForms.EPrint.Core.Domain.Pdfs
{
    public class FDF
    {
        /// <summary>
        /// This field is static, so field lists are cached per form name for the life of the
        /// process, across all FDF instances. The first mask read for a name is reused afterwards,
        /// even if a different buffer is passed.
        /// </summary>
        private static readonly Dictionary<string, List<string>> _maskFields = new Dictionary<string, List<string>>();

        private readonly DataTable _registers;

        public BarcodeWrapper BarcodeWrapper { get; set; }

        public string NfNumber { get; set; }

        public Dictionary<string, byte[]> QrCode { get; set; }

        public byte[] Logo { get; set; }

        public FDF(DataTable registers)
        {
            _registers = registers;
            QrCode = new Dictionary<string, byte[]>();
            BarcodeWrapper = new BarcodeWrapper();
        }

        /// <summary>
        /// Writes the header, one "&lt;&lt; /T(name) /V(value) &gt;&gt;" entry per emitted row, and
        /// the trailer. A row whose attribute contains __RESUME_START opens a block, and every row
        /// up to one containing __RESUME_END is buffered, both as entries and as concatenated plain
        /// values. If the end row's value is non-empty, the buffered entries are written when the
        /// next row arrives, and that next row is not written on its own unless it is a start
        /// marker. If the end value is empty, the next row is written once with the concatenated
        /// values as its value. A failed block directly followed by a new start marker is dropped.
        /// </summary>
        public string GenerateFDF()
        {
            var content = new StringBuilder();
            var contentBuilder = new StringBuilder();
            var resumeContentBuilder = new StringBuilder();
            var resumeFailString = new StringBuilder();
            fieldAction resumeFieldAction = fieldAction.Finished;

            content.AppendLine("%FDF-1.2");
            content.AppendLine("");
            content.AppendLine("1 0 obj");
            content.AppendLine("<<");
            content.AppendLine("/FDF");
            content.AppendLine("<<");
            content.AppendLine("/Fields");
            content.AppendLine("[");
            foreach (DataRow dr in _registers.Rows)
            {
                string attribute = dr["attribute"].ToString();
                var tt = string.Empty;
                try
                {
                    // A table without a datatype column throws here. The catch leaves the type
                    // empty, so no barcode or image handling applies to the row.
                    tt = dr["datatype"].ToString();
                }
                catch
                {
                    // ignored
                }

                try
                {
                    // The builder is reused for every row, so it is emptied before the new value
                    // goes in.
                    resumeFailString.Length = 0;
                }
                catch (Exception)
                {
                    throw;
                }
                // "&amp;" is turned back into "&" first. Backslashes are then doubled before the
                // parentheses and angle brackets get their escaping backslash, so the added
                // escapes are not doubled again: a(b)\ becomes a\(b\)\\. Raw newlines are dropped,
                // and only the line-break marker becomes a real newline, after the escaping.
                resumeFailString.Append(dr["value"].ToString().Replace("&amp;", "&"));
                resumeFailString.Replace(@"\", @"\\");
                resumeFailString.Replace(")", @"\)").Replace("(", @"\(");
                resumeFailString.Replace("\n", "");
                resumeFailString.Replace(">", @"\>");
                resumeFailString.Replace("<", @"\<");
                resumeFailString.Replace("TORRELIOBreakLineHere", "\n");

                string value = resumeFailString.ToString();

                bool isNfNumber = false;

                try
                {
                    // Convert.ToBoolean accepts "True" or "false" in any case. A value such as "1"
                    // throws, and the catch treats it as false.
                    if (dr.Table.Columns.Contains("identify") && dr["identify"].ToString().Length > 0)
                    {
                        isNfNumber = Convert.ToBoolean(dr["identify"]);
                    }
                }
                catch
                {
                    // ignored
                }

                // Removes the characters Windows does not allow in file names. If several rows are
                // marked as identify, the last one wins.
                if (isNfNumber)
                {
                    var nfNumber = value;
                    nfNumber = nfNumber.Replace("\\", "");
                    nfNumber = nfNumber.Replace("/", "");
                    nfNumber = nfNumber.Replace(":", "");
                    nfNumber = nfNumber.Replace("*", "");
                    nfNumber = nfNumber.Replace("?", "");
                    nfNumber = nfNumber.Replace("\"", "");
                    nfNumber = nfNumber.Replace(">", "");
                    nfNumber = nfNumber.Replace("<", "");
                    nfNumber = nfNumber.Replace("|", "");

                    NfNumber = nfNumber.Trim();
                }

                // An empty value skips all formatting, so empty QR or logo rows leave QrCode and
                // Logo unchanged.
                if (!string.IsNullOrEmpty(value))
                {
                    switch (tt)
                    {
                        case "CB_128":
                            value = BarcodeWrapper.FormatCode128(value);
                            break;
                        case "CB_128A":
                            value = BarcodeWrapper.FormatCode128A(value);
                            break;
                        case "CB_128B":
                            value = BarcodeWrapper.FormatCode128B(value);
                            break;
                        case "CB_128C":
                            value = BarcodeWrapper.FormatCode128C(value);
                            break;
                        case "CB_2-5":
                            value = BarcodeWrapper.FormatCode25(value);
                            break;
                        case "CB_3-9":
                            value = BarcodeWrapper.FormatCode39(value);
                            break;
                        case "QRCODE":
                            // The QR code is built from the raw cell text, not the escaped value,
                            // and is stored under the attribute name. The field entry itself gets
                            // an empty value.
                            QrCode[attribute] = Utils.QrCode.QRGen(dr["value"].ToString().Replace("&amp;", "&").Replace("TORRELIOBreakLineHere", "\n"));
                            value = string.Empty;
                            break;
                        case "LOGOTIPO":
                            // Invalid Base64 throws FormatException out of GenerateFDF. If there
                            // are several logo rows, the last one wins.
                            Logo = Convert.FromBase64String(value);
                            value = string.Empty;
                            break;
                    }
                }

                // This flushes a block whose end row was the previous row, because setting
                // Beginned here keeps the flush further down from running.
                if (attribute.IndexOf("__RESUME_START") != -1)
                {
                    if (resumeFieldAction == fieldAction.FinalizedSucess)
                        content.AppendLine(resumeContentBuilder.ToString());
                    resumeFieldAction = fieldAction.Beginned;
                    resumeContentBuilder = new StringBuilder();
                    contentBuilder = new StringBuilder();
                }

                // Only rows outside a block are written directly, and never the row right after a
                // block end.
                if (resumeFieldAction == fieldAction.Finished)
                    content.AppendLine("<< /T(" + attribute + ") /V(" + value + ") >>");

                if (resumeFieldAction == fieldAction.FinalizedSucess)
                {
                    content.AppendLine(resumeContentBuilder.ToString());
                    resumeFieldAction = fieldAction.Finished;
                }
                else if (resumeFieldAction == fieldAction.FinalizedFailed)
                {
                    // contentBuilder holds the block's escaped values joined with no separator.
                    // For example, values A and B with an empty end row give /V(AB).
                    content.AppendLine("<< /T(" + attribute + ") /V(" + contentBuilder + ") >>");
                    resumeFieldAction = fieldAction.Finished;
                }

                if (resumeFieldAction == fieldAction.Beginned)
                {
                    resumeContentBuilder.Append("<< /T(" + attribute + ") /V(" + value + ") >>");
                    contentBuilder.Append(value);
                }

                if (attribute.IndexOf("__RESUME_END") != -1)
                {
                    // The test uses the value after type handling, so an end row of type QRCODE or
                    // LOGOTIPO always counts as failed.
                    resumeFieldAction = value != "" ? fieldAction.FinalizedSucess : fieldAction.FinalizedFailed;
                }
            }
            // An end tag on the last row has no following row to flush a successful block.
            if (resumeFieldAction == fieldAction.FinalizedSucess)
                content.AppendLine(resumeContentBuilder.ToString());
            content.AppendLine("]");
            content.AppendLine(">>");
            content.AppendLine(">>");
            content.AppendLine("endobj");
            content.AppendLine("trailer");
            content.AppendLine("<< /Root 1 0 R >>");
            content.AppendLine("%%EOF");

            var newContent = content.ToString();
            // Attribute names were not passed through the marker replacement above, so this final
            // pass also turns markers in field names into newlines.
            newContent = newContent.Replace("TORRELIOBreakLineHere", "\n");

            return newContent;
        }

        /// <summary>
        /// Rewrites every "T(name)" whose name matches a mask field, ignoring case, so that it uses
        /// the mask's own spelling; for example, mask field Total turns T(TOTAL) into T(Total). The
        /// two patterns are the same text, and the change comes only from RegexOptions.IgnoreCase.
        /// With no mask buffer, the content is returned unchanged.
        /// </summary>
        public string SincronizeAcroFieldsWithRegisters(string fdfContent, byte[] maskBuffer, string formName)
        {
            if (maskBuffer == null)
                return fdfContent;

            var maskFields = new List<string>();

            if (_maskFields.ContainsKey(formName))
            {
                maskFields = _maskFields[formName];
            }
            else
            {
                maskFields = GetMaskFields(maskBuffer);
                _maskFields[formName] = maskFields;
            }

            var newFdfContent = fdfContent;
            var fdfContentUpper = fdfContent.ToUpper();

            foreach (string maskField in maskFields)
            {
                // This uppercase check only skips the regex for names that do not appear anywhere.
                // A hit inside other text does no harm, because the regex needs the full T(...)
                // form.
                if (fdfContentUpper.Contains(maskField.ToUpper()))
                {
                    string isNotMaskFieldPattern = "T(" + maskField + ")";
                    string isMaskFieldPattern = "T(" + maskField + ")";
                    newFdfContent = Regex.Replace(newFdfContent,
                        Regex.Escape(isNotMaskFieldPattern), isMaskFieldPattern, RegexOptions.IgnoreCase);
                }
            }

            return newFdfContent;
        }

        private List<string> GetMaskFields(byte[] maskBuffer)
        {
            var result = new List<string>();
            var pdfReader = new PdfReader(maskBuffer);
            // A PdfStamper over a throwaway MemoryStream gives access to the form fields, and only
            // their names are kept.
            AcroFields fields = new PdfStamper(pdfReader, new MemoryStream()).AcroFields;
            foreach (KeyValuePair<string, AcroFields.Item> field in fields.Fields)
            {
                result.Add(field.Key);
            }
            return result;
        }

        /// <summary>
        /// Tracks where GenerateFDF is relative to a resume block; Finished means outside any
        /// block.
        /// </summary>
        private enum fieldAction
        {
            Beginned = 0,
            FinalizedSucess = 1,
            FinalizedFailed = 2,
            Finished = 3,
        }
    }
}
