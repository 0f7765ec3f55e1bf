/*
 * Builds FDF text from a table of register rows, one field per row, where each row gives an
 * attribute name, a value and optionally a datatype and an identify flag. The constructor runs
 * GenerateFDF at once, so FdfContent, NfNumber, QrCode and the two QR lists are filled when
 * construction ends. Values are escaped for PDF literal strings, barcode datatypes are encoded by
 * BarcodeWrapper and QR datatypes produce images keyed by field name. Rows from a __RESUME_START
 * tag to a __RESUME_END tag are buffered, then written as separate fields or collapsed into one,
 * depending on the end row. SincronizeAcroFieldsWithRegisters can afterwards align field-name
 * casing with a PDF mask.
 */
using JalvaTec.eForms.VO.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using iTextSharp.text.pdf;

namespace JalvaTec.eForms.Services.FDF
{
    public class FDF
    {
        private DataTable _registers;
        public BarcodeWrapper BarcodeWrapper { get; set; } = null;
        public string NfNumber { get; set; }
        public Dictionary<string, byte[]> QrCode { get; set; }
        public string FdfContent { get; set; } = string.Empty;
        public List<string> QrCodeFieldList { get; set; }
        public List<string> QrCodeUrlList { get; set; }

        /// <summary>
        /// States of the resume-span machine in GenerateFDF. Beginned means span rows are being
        /// buffered, and FinalizedSucess or FinalizedFailed follow the end row, depending on
        /// whether it had a value. Finished means outside any span.
        /// </summary>
        private enum fieldAction
        {

            Beginned,

            FinalizedSucess,

            FinalizedFailed,

            Finished

        }


        public FDF(DataTable registers)
        {
            _registers = registers;
            QrCode = new Dictionary<string, byte[]>();
            QrCodeFieldList = new List<string>();
            QrCodeUrlList = new List<string>();
            BarcodeWrapper = new BarcodeWrapper();
            FdfContent = GenerateFDF();
        }


        public string GenerateFDF()
        {

            StringBuilder _fdfFileContent = new StringBuilder();

            StringBuilder fieldStatement = new StringBuilder();

            StringBuilder secondFieldStatement = new StringBuilder();

            StringBuilder _value = new StringBuilder();

            fieldAction fieldControl = fieldAction.Finished;

            _fdfFileContent.AppendLine("%FDF-1.2");
            _fdfFileContent.AppendLine("");
            _fdfFileContent.AppendLine("1 0 obj");
            _fdfFileContent.AppendLine("<<");
            _fdfFileContent.AppendLine("/FDF");
            _fdfFileContent.AppendLine("<<");
            _fdfFileContent.AppendLine("/Fields");
            _fdfFileContent.AppendLine("[");

            foreach (DataRow _registro in _registers.Rows)
            {
                string _tag = _registro["attribute"].ToString();

                string _dataTypeValue = string.Empty;

                // A table without a datatype column leaves the datatype empty, so the value falls
                // to the default case unchanged.
                try
                {
                    _dataTypeValue = _registro["datatype"].ToString();
                }
                catch { }

                _value.Length = 0;
                _value.Append(_registro["value"].ToString().Replace("&amp;", "&"));

                // Backslashes are doubled before parentheses are escaped, so the backslashes added
                // for parentheses are not doubled again; e.g. a(b) becomes a\(b\). Raw newlines
                // are then dropped, and only the marker becomes a line break.
                _value.Replace(@"\", @"\\");
                _value.Replace(")", @"\)").Replace("(", @"\(");
                _value.Replace("\n", "");
                _value.Replace("TORRELIOBreakLineHere", "\n");

                string _registroValor = _value.ToString();


                var identify = false;

                try
                {
                    // An empty identify cell means false; a value Convert.ToBoolean rejects is
                    // swallowed and also leaves false.
                    identify = _registro["identify"].ToString().Length == 0 ? false : Convert.ToBoolean(_registro["identify"]);
                }
                catch { }

                if (identify)
                {
                    // Strips from the already escaped value the characters Windows forbids in file
                    // names, so escape backslashes go too: 12/3(4) was escaped to 12/3\(4\) and
                    // ends as 123(4). When several rows are flagged, the last one sets NfNumber.
                    string _registroValorQrCode = _registroValor;

                    _registroValorQrCode = _registroValorQrCode.Replace(@"\", @"");
                    _registroValorQrCode = _registroValorQrCode.Replace(@"/", @"");
                    _registroValorQrCode = _registroValorQrCode.Replace(@":", @"");
                    _registroValorQrCode = _registroValorQrCode.Replace(@"*", @"");
                    _registroValorQrCode = _registroValorQrCode.Replace(@"?", @"");
                    _registroValorQrCode = _registroValorQrCode.Replace(@"""", @"");
                    _registroValorQrCode = _registroValorQrCode.Replace(@">", @"");
                    _registroValorQrCode = _registroValorQrCode.Replace(@"<", @"");
                    _registroValorQrCode = _registroValorQrCode.Replace(@"|", @"");

                    this.NfNumber = _registroValorQrCode.Trim();
                }

                // Empty values skip encoding and are written as empty fields.
                if (!String.IsNullOrEmpty(_registroValor))
                {
                    switch (_dataTypeValue)
                    {
                        case "CB_128": _registroValor = JalvaTec.eForms.VO.Util.BarcodeWrapper.Code128(_registroValor); break;
                        case "CB_128A": _registroValor = JalvaTec.eForms.VO.Util.BarcodeWrapper.Code128A(_registroValor); break;
                        case "CB_128B": _registroValor = JalvaTec.eForms.VO.Util.BarcodeWrapper.Code128B(_registroValor); break;
                        case "CB_128C": _registroValor = JalvaTec.eForms.VO.Util.BarcodeWrapper.Code128C(_registroValor); break;
                        case "CB_2-5": _registroValor = JalvaTec.eForms.VO.Util.BarcodeWrapper.Code25(_registroValor); break;
                        case "CB_3-9": _registroValor = JalvaTec.eForms.VO.Util.BarcodeWrapper.Code39(_registroValor); break;
                        case "QRCODE":
                            // The image is stored under the tag, so a repeated tag overwrites the
                            // earlier image, while both lists keep every occurrence in row order.
                            QrCode[_tag] = JalvaTec.eForms.VO.Util.QrCode.QRGen(_registroValor);

                            QrCodeFieldList.Add(_tag);
                            QrCodeUrlList.Add(_registroValor);
                            break;
                        // The logo field is written with an empty value.
                        case "LOGOTIPO":  _registroValor = string.Empty; break;
                        default: break;
                    }
                }

                // A start tag flushes a successful span that is still pending and opens a new
                // buffer. The start row itself is buffered below, as is the end row.
                if (_tag.IndexOf("__RESUME_START") != -1)
                {
                    if (fieldControl == fieldAction.FinalizedSucess)
                        _fdfFileContent.AppendLine(secondFieldStatement.ToString());
                    fieldControl = fieldAction.Beginned;
                    secondFieldStatement = new StringBuilder();
                    fieldStatement = new StringBuilder();
                }

                if (fieldControl == fieldAction.Finished)
                    _fdfFileContent.AppendLine("<< /T(" + _tag + ") /V(" + _registroValor + ") >>");
                if (fieldControl == fieldAction.FinalizedSucess)
                {
                    _fdfFileContent.AppendLine(secondFieldStatement.ToString());
                    fieldControl = fieldAction.Finished;
                }
                else if (fieldControl == fieldAction.FinalizedFailed)
                {
                    // A failed span collapses into one field named by the row after the end row,
                    // whose value is all buffered values joined. E.g. rows A__RESUME_START x, B y,
                    // C__RESUME_END empty, D z give one entry with tag D and value xy.
                    _fdfFileContent.AppendLine("<< /T(" + _tag + ") /V(" + fieldStatement.ToString() + ") >>");
                    fieldControl = fieldAction.Finished;
                }


                if (fieldControl == fieldAction.Beginned)
                {
                    // Buffered entries are appended without separators, so a successful span is
                    // written as a single line.
                    secondFieldStatement.Append("<< /T(" + _tag + ") /V(" + _registroValor + ") >>");
                    fieldStatement.Append(_registroValor);
                }

                if (_tag.IndexOf("__RESUME_END") != -1)
                {
                    // An end row whose value is non-empty after encoding marks the span
                    // successful.
                    fieldControl = _registroValor != "" ? fieldAction.FinalizedSucess : fieldAction.FinalizedFailed;
                }

            }

            // An end tag on the last row has no following row to flush a successful span.
            if (fieldControl == fieldAction.FinalizedSucess)
                _fdfFileContent.AppendLine(secondFieldStatement.ToString());

            _fdfFileContent.AppendLine("]");
            _fdfFileContent.AppendLine(">>");
            _fdfFileContent.AppendLine(">>");
            _fdfFileContent.AppendLine("endobj");
            _fdfFileContent.AppendLine("trailer");
            _fdfFileContent.AppendLine("<< /Root 1 0 R >>");
            _fdfFileContent.AppendLine("%%EOF");

            string fdfData = _fdfFileContent.ToString();
            // Applies the line-break marker to the whole text, reaching tags, which did not go
            // through the value replacements.
            fdfData = fdfData.Replace("TORRELIOBreakLineHere", "\n");

            return fdfData;

        }
        
        /// <summary>
        /// Mask field names are cached per form name for the life of this instance, so a later call
        /// with the same form name reuses the list without reading its buffer.
        /// </summary>
        Dictionary<string, List<string>> _maskFields = new Dictionary<string, List<string>>();
        /// <summary>
        /// Rewrites each T(name) whose name matches a mask field case-insensitively so it uses the
        /// mask's exact casing; e.g. mask field Nome turns &lt;&lt; /T(NOME) into &lt;&lt;
        /// /T(Nome). A null mask returns the content unchanged.
        /// </summary>
        public string SincronizeAcroFieldsWithRegisters(string fdfContent, byte[] maskBuffer, string formName)
        {
            if (maskBuffer == null) return fdfContent;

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

            string updatedFdfContent = fdfContent;
            string upperFdfContent = fdfContent.ToUpper();

            foreach (string field in maskFields)
            {
                // The upper-cased check skips fields absent from the text. The escaped pattern
                // then matches the literal T(name), parentheses included.
                if (upperFdfContent.Contains(field.ToUpper()))
                {
                    string pattern = "T(" + field + ")";
                    string replacement = "T(" + field + ")";
                    updatedFdfContent = System.Text.RegularExpressions.Regex.Replace(updatedFdfContent, System.Text.RegularExpressions.Regex.Escape(pattern), replacement, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                }
            }

            return updatedFdfContent;

        }

        /// <summary>
        /// Opens the PDF with iTextSharp, stamping into a memory stream, and returns the full names
        /// of all its AcroForm fields.
        /// </summary>
        private List<string> GetMaskFields(byte[] maskBuffer)
        {
            List<string> maskFields = new List<string>();

            
            PdfReader reader = new PdfReader(maskBuffer);
            PdfStamper pdfStamper = new PdfStamper(reader, new System.IO.MemoryStream());
            AcroFields acroFields = pdfStamper.AcroFields;

            foreach (KeyValuePair<string, AcroFields.Item> item in acroFields.Fields)
            {
                maskFields.Add(item.Key);
            }

            return maskFields;
        }
    }
}
