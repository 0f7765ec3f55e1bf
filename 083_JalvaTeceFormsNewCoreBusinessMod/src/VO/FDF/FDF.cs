/*
 * Builds FDF text for filling a PDF form from a table of rows with attribute and value columns and
 * optional datatype and identify columns. The constructor generates the text at once and stores it
 * in FdfContent, filling NfNumber and the QR code members as it goes. Each value is escaped and
 * may be turned into a barcode or recorded as a QR code. Rows between a __RESUME_START and a
 * __RESUME_END marker are held back and written either as separate fields or as one combined
 * field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.FDF
{
    public class FDF
    {
        /// <summary>
        /// Source rows; a missing datatype or identify column is tolerated through the try blocks
        /// below.
        /// </summary>
        private DataTable _registers;

        public BarcodeWrapper BarcodeWrapper{ get; set; }

        public string NfNumber{ get; set; }

        /// <summary>
        /// Keyed by attribute name, so a repeated QR attribute overwrites its image here while both
        /// QR lists keep every entry.
        /// </summary>
        public Dictionary<string, byte[]> QrCode{ get; set; }

        public string FdfContent{ get; set; }

        public List<string> QrCodeFieldList{ get; set; }

        public List<string> QrCodeUrlList{ get; set; }

        /// <summary>
        /// Mask field names per form name, filled by SincronizeAcroFieldsWithRegisters so each
        /// form's mask is read once per instance.
        /// </summary>
        private Dictionary<string, List<string>> _maskFields = new Dictionary<string, List<string>>();
        
        public FDF(DataTable registers)
        {
            _registers     = registers;
            QrCode         = new Dictionary<string, byte[]>();
            QrCodeFieldList     = new List<string>();
            QrCodeUrlList     = new List<string>();
            BarcodeWrapper = new BarcodeWrapper();
            // Runs last because GenerateFDF writes into the lists and BarcodeWrapper set above.
            FdfContent     = GenerateFDF();
        }

        public string GenerateFDF()
        {
            var fdfContent    = new StringBuilder();
            var resumeText    = new StringBuilder();
            var resumeFdfText = new StringBuilder();
            var value         = new StringBuilder();
            // Block state: Finished writes each row straight out, Beginned buffers rows, and the
            // two Finalized states mark a block that has just ended.
            var actionStatus  = fieldAction.Finished;

            // The header opens object 1 and a /Fields array that the rows fill and the footer
            // closes.
            fdfContent.AppendLine("%FDF-1.2");
            fdfContent.AppendLine("");
            fdfContent.AppendLine("1 0 obj");
            fdfContent.AppendLine("<<");
            fdfContent.AppendLine("/FDF");
            fdfContent.AppendLine("<<");
            fdfContent.AppendLine("/Fields");
            fdfContent.AppendLine("[");

            foreach (DataRow dr in _registers.Rows)
            {
                var attributeName = dr["attribute"].ToString();
                var type          = string.Empty;

                try
                {
                    type = dr["datatype"].ToString();
                }
                catch
                {
                }

                value.Length = 0;
                value.Append(dr["value"].ToString().Replace("&amp;", "&"));
                // Backslashes are escaped before parentheses, otherwise the backslashes added for
                // parentheses would be doubled; "a(b" becomes "a\(b".
                value.Replace("\\", "\\\\");
                value.Replace(")", "\\)").Replace("(", "\\(");
                // Real line breaks are dropped and only the TORRELIOBreakLineHere marker becomes a line
                // break, so breaks must be sent as the marker.
                value.Replace("\n", "");
                value.Replace("TORRELIOBreakLineHere", "\n");

                var result = value.ToString();

                bool identify;
                try
                {
                    // An empty identify value, or one Convert.ToBoolean cannot read, counts as
                    // false.
                    identify = dr["identify"].ToString().Length != 0 ? Convert.ToBoolean(dr["identify"]) : false;
                }
                catch
                {
                    identify = false;
                }

                if (identify)
                {
                    // Works on the already escaped value, so escape backslashes go too: "12\(3/4"
                    // gives NfNumber "12(34". The last identify row wins.
                    string value2 = result;
                    value2 = value2.Replace(@"\", "");
                    value2 = value2.Replace(@"/", "");
                    value2 = value2.Replace(@":", "");
                    value2 = value2.Replace(@"*", "");
                    value2 = value2.Replace(@"?", "");
                    value2 = value2.Replace(@"""", "");
                    value2 = value2.Replace(@">", "");
                    value2 = value2.Replace(@"<", "");
                    value2 = value2.Replace(@"|", "");
                    NfNumber = value2.Trim();
                }

                // Empty values skip conversion, so a QRCODE row without a value records nothing.
                if (!string.IsNullOrEmpty(result))
                {
                    switch (type)
                    {
                        case "CB_128":
                            result = BarcodeWrapper.Code128(result);
                            break;
                        case "CB_128A":
                            result = BarcodeWrapper.Code128A(result);
                            break;
                        case "CB_128B":
                            result = BarcodeWrapper.Code128B(result);
                            break;
                        case "CB_128C":
                            result = BarcodeWrapper.Code128C(result);
                            break;
                        case "CB_2-5":
                            result = BarcodeWrapper.Code25(result);
                            break;
                        case "CB_3-9":
                            result = BarcodeWrapper.Code39(result);
                            break;
                        case "QRCODE":
                            // The field still carries the raw text; only the image and the name
                            // and URL lists are recorded.
                            QrCode[attributeName] = JalvaTec.eForms.VO.Util.QrCode.QRGen(result);
                            QrCodeFieldList.Add(attributeName);
                            QrCodeUrlList.Add(result);
                            break;
                        case "LOGOTIPO":
                            result = string.Empty;
                            break;
                    }
                }

                // A start marker flushes a previous block only if it ended with a non-empty end
                // marker; in any other state the buffers are dropped and buffering restarts.
                if (attributeName.IndexOf("__RESUME_START") != -1)
                {
                    if (actionStatus == fieldAction.FinalizedSucess)
                        fdfContent.AppendLine(resumeFdfText.ToString());
                    actionStatus  = fieldAction.Beginned;
                    resumeFdfText = new StringBuilder();
                    resumeText    = new StringBuilder();
                }

                if (actionStatus == fieldAction.Finished)
                    fdfContent.AppendLine("<< /T(" + attributeName + ") /V(" + result + ") >>");

                // On the row after an end marker: a non-empty end writes the buffered fields, an
                // empty end writes one field named after this row holding the concatenated block
                // values. This row's own value is not written in either case.
                if (actionStatus == fieldAction.FinalizedSucess)
                {
                    fdfContent.AppendLine(resumeFdfText.ToString());
                    actionStatus = fieldAction.Finished;
                }
                else if (actionStatus == fieldAction.FinalizedFailed)
                {
                    fdfContent.AppendLine("<< /T(" + attributeName + ") /V(" + resumeText.ToString() + ") >>");
                    actionStatus = fieldAction.Finished;
                }

                // Rows inside a block, including both marker rows, are kept as FDF fields and as
                // plain concatenated text.
                if (actionStatus == fieldAction.Beginned)
                {
                    resumeFdfText.Append("<< /T(" + attributeName + ") /V(" + result + ") >>");
                    resumeText.Append(result);
                }

                if (attributeName.IndexOf("__RESUME_END") != -1)
                    actionStatus = result != "" ? fieldAction.FinalizedSucess : fieldAction.FinalizedFailed;
            }

            // Covers a block whose end marker is the last row; a block still open, or ended empty,
            // at this point writes nothing.
            if (actionStatus == fieldAction.FinalizedSucess)
                fdfContent.AppendLine(resumeFdfText.ToString());

            fdfContent.AppendLine("]");
            fdfContent.AppendLine(">>");
            fdfContent.AppendLine(">>");
            fdfContent.AppendLine("endobj");
            fdfContent.AppendLine("trailer");
            fdfContent.AppendLine("<< /Root 1 0 R >>");
            fdfContent.AppendLine("%%EOF");

            var retorno = fdfContent.ToString();
            
            // Value markers were already replaced per row, so this pass only reaches markers
            // elsewhere in the text, such as attribute names.
            retorno = retorno.Replace("TORRELIOBreakLineHere", "\n");
            return retorno;
        }

        /// <summary>
        /// Without a mask the content comes back unchanged. Otherwise every "T(name)" whose name
        /// matches a mask field ignoring case is rewritten in the mask's casing: mask field "Total"
        /// turns "/T(TOTAL)" into "/T(Total)". The cache is keyed only by formName, so a different
        /// mask passed under the same name reuses the first list.
        /// </summary>
        public string
            SincronizeAcroFieldsWithRegisters(string fdfContent, byte[] maskBuffer,
                                              string formName)
        {
            if (maskBuffer == null)
                return fdfContent;

            List<string> maskFields = new List<string>();

            if (_maskFields.ContainsKey(formName))
            {
                maskFields = _maskFields[formName];
            }
            else
            {
                maskFields = GetMaskFields(maskBuffer);
                _maskFields[formName] = maskFields;
            }

            string fdfContentModified = fdfContent;
            string fdfContentUpper = fdfContent.ToUpper();

            foreach (string item in maskFields)
            {
                if (fdfContentUpper.Contains(item.ToUpper()))
                {
                    string oldValue = "T(" + item + ")";
                    string newValue = "T(" + item + ")";

                    fdfContentModified = Regex.Replace(fdfContentModified,
                                                       Regex.Escape(oldValue), newValue,
                                                       RegexOptions.IgnoreCase);
                }
            }

            return fdfContentModified;
        }

        private List<string> GetMaskFields(byte[] maskBuffer)
        {
            List<string> fields = new List<string>();
            
            // iTextSharp reads the mask; field names come from the stamper's AcroFields, and the
            // stamper writes into an unused memory stream.
            var reader = new PdfReader(maskBuffer);
            var stamper = new PdfStamper(reader, new MemoryStream());
            var form = stamper.AcroFields;

            foreach (KeyValuePair<string, AcroFields.Item> kvp in form.Fields)
            {
                fields.Add(kvp.Key);
            }

            return fields;
        }

        private enum fieldAction
        {
            Beginned         = 0,
            FinalizedSucess  = 1,
            FinalizedFailed  = 2,
            Finished         = 3,
        }
    }
}
