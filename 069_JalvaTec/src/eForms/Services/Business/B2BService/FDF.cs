using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using log4net;
using JalvaTec.Security;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Services.Business.B2BService
{
    /// <summary>
    /// Classe responsável por layouts FDF.
    /// </summary>
    public class FDF
    {
        /// <summary>
        /// Propriedade que contém o Log da classe
        /// </summary>
        private static readonly ILog _log = LogFactory.Instance.GetLogger(LogFactory.B2B);
        /// <summary>
        /// Field names per form name, read from the PDF only the first time a name is seen; a mask
        /// changed under the same name keeps its old list until restart.
        /// </summary>
        private static readonly Dictionary<string, List<string>> _maskFields = new Dictionary<string, List<string>>();

        /// <summary>
        /// Verifica o que deve fazer com o atributo dentro do método GenerateFDFString.
        /// Finished significa que o atributo deve ser usado na string FDF.
        /// Beginned significa que um resumo está sendo criado.
        /// FinalizedSucess significa que o resumo deve ser usado na string FDF.
        /// FinalizedFailed significa que o resumo deve ser descartado.
        /// </summary>
        enum fieldAction
        {
            Beginned,

            FinalizedSucess,
            FinalizedFailed,
            Finished
        }

        /// <summary>
        /// Recebe um datatatble e monta uma string FDF
        /// </summary>
        public static string GenerateFDFString(DataTable dt, DocumentPage page)
        {
            StringBuilder sbFDF = new StringBuilder();
            StringBuilder sbTransitionalData = new StringBuilder();
            StringBuilder sbTransitionalField = new StringBuilder();
            StringBuilder attributeValue = new StringBuilder();
            fieldAction actresum = fieldAction.Finished;

            sbFDF.AppendLine("%FDF-1.2");
            sbFDF.AppendLine("");
            sbFDF.AppendLine("1 0 obj");
            sbFDF.AppendLine("<<");
            sbFDF.AppendLine("/FDF");
            sbFDF.AppendLine("<<");
            sbFDF.AppendLine("/Fields");
            sbFDF.AppendLine("[");

            // Each row gives one "<< /T(name) /V(value) >>" entry, in row order. QRCODE and
            // LOGOTIPO rows store their data on the page and emit an empty value.
            foreach (DataRow row in dt.Rows)
            {
                string attribute = row["attribute"].ToString();
                string datatype = string.Empty;

                // A table without the datatype column throws here; datatype stays empty and the
                // value is used as plain text.
                try
                {
                    datatype = row["datatype"].ToString();
                }
                catch
                {
                } //versões antigas não possuíam datatype

                attributeValue.Length = 0;
                // Backslashes are escaped first so those added before parentheses are not doubled:
                // a(b\c becomes a\(b\\c. Only LF is removed; the break marker turns into a newline
                // last, so it survives.
                attributeValue.Append(row["value"].ToString().Replace("&amp;", "&"));
                attributeValue.Replace(@"\", @"\\");
                attributeValue.Replace(")", @"\)").Replace("(", @"\(");
                attributeValue.Replace("\n", ""); //quebra não necessária
                attributeValue.Replace(">", "\\>");
                attributeValue.Replace("<", "\\<");
                attributeValue.Replace("TORRELIOBreakLineHere", "\n");
                var value = attributeValue.ToString();

                switch (datatype)
                {
                    case "CB_128A":
                        value = VO.Util.BarcodeWrapper.Code128A(value);
                        break;
                    case "CB_128B":
                        value = VO.Util.BarcodeWrapper.Code128B(value);
                        break;
                    case "CB_128C":
                        value = VO.Util.BarcodeWrapper.Code128C(value);
                        break;
                    case "CB_2-5":
                        value = VO.Util.BarcodeWrapper.Code25(value);
                        break;
                    case "CB_3-9":
                        value = VO.Util.BarcodeWrapper.Code39(value);
                        break;
                    case "QRCODE":
                        page.QrCode[attribute] = VO.Util.QrCode.QRGen(row["value"].ToString().Replace("&amp;", "&").Replace("TORRELIOBreakLineHere", "\n"));
                        value = string.Empty;
                        break;
                    // The value must be Base64 or FormatException escapes; a later LOGOTIPO row
                    // overwrites the page logo.
                    case "LOGOTIPO":
                        page.Logo = Convert.FromBase64String(value);
                        value = string.Empty;
                        break;
                }

                // Rows from __RESUME_START through __RESUME_END are buffered. The row after the
                // end is consumed by the flush: on success the buffered entries replace it; on
                // failure one entry named after it gets all buffered values joined. Example: START
                // "a", row "b", END "", then X gives << /T(X) /V(ab) >>.
                if (attribute.IndexOf("__RESUME_START") != -1)
                {
                    if (actresum == fieldAction.FinalizedSucess)
                        sbFDF.AppendLine(sbTransitionalField.ToString());
                    actresum = fieldAction.Beginned;
                    sbTransitionalField = new StringBuilder();
                    sbTransitionalData = new StringBuilder();
                }

                if (actresum == fieldAction.Finished)
                    sbFDF.AppendLine("<< /T(" + attribute + ") /V(" + value + ") >>");

                if (actresum == fieldAction.FinalizedSucess)
                {
                    sbFDF.AppendLine(sbTransitionalField.ToString());
                    actresum = fieldAction.Finished;
                }
                else if (actresum == fieldAction.FinalizedFailed)
                {
                    sbFDF.AppendLine("<< /T(" + attribute + ") /V(" + sbTransitionalData + ") >>");
                    actresum = fieldAction.Finished;
                }

                if (actresum == fieldAction.Beginned)
                {
                    sbTransitionalField.Append("<< /T(" + attribute + ") /V(" + value + ") >>");
                    sbTransitionalData.Append(value);
                }

                if (attribute.IndexOf("__RESUME_END") != -1)
                {
                    // An empty value on the end row marks the summary as failed.
                    actresum = (value != "" ? fieldAction.FinalizedSucess : fieldAction.FinalizedFailed);
                }
            }

            // An end tag on the last row has no following row to flush a successful summary.
            if (actresum == fieldAction.FinalizedSucess)
                sbFDF.AppendLine(sbTransitionalField.ToString());

            sbFDF.AppendLine("]");
            sbFDF.AppendLine(">>");
            sbFDF.AppendLine(">>");
            sbFDF.AppendLine("endobj");
            sbFDF.AppendLine("trailer");
            sbFDF.AppendLine("<< /Root 1 0 R >>");
            sbFDF.AppendLine("%%EOF");
            var strfdf = sbFDF.ToString();
            // Values already had the marker replaced; this pass also covers attribute names.
            strfdf = strfdf.Replace("TORRELIOBreakLineHere", "\n");
            return strfdf;
        }

        /// <summary>
        /// Método que atualiza os campos padrões da string FDF com os campos existentes dentro do arquivo de máscara que está sendo gerado.
        /// </summary>
        /// <param name="fdfContent">string contendo o conteúdo do arquivo Fdf a ser projetado</param>
        /// <param name="maskBuffer">arquivo de Máscara PDF da página que está em execução</param>
        /// <param name="formName">nome do formulário usado como chave do cache de campos da máscara</param>
        /// <returns></returns>
        public static string SincronizeAcroFieldsWithRegisters(string fdfContent, byte[] maskBuffer, string formName)
        {
            // Rewrites each T(name) to the mask's exact casing, matched case-insensitively, so
            // T(NOME) becomes T(Nome) when the mask field is Nome. With no mask the content is
            // returned unchanged.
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

            //objeto que irá realizar as substituições.
            string strfdf = fdfContent;
            string strfdfUpper = fdfContent.ToUpper();

            //verificando cada acrofield da máscara.
            foreach (string acrofield in maskFields)
            {
                //verifica se existe um campo com essa nomenclatura.
                if (strfdfUpper.Contains(acrofield.ToUpper()))
                {
                    //gravando primeira alternativa.
                    string fdfField = "T(" + acrofield + ")";
                    string toReplace = @"T(" + acrofield + ")";
                    strfdf = Regex.Replace(strfdf, Regex.Escape(fdfField), toReplace, RegexOptions.IgnoreCase);
                }
            }

            return strfdf;
        }

        private static List<string> GetMaskFields(byte[] maskBuffer)
        {
            var maskFields = new List<string>();
            var reader = new iTextSharp.text.pdf.PdfReader(maskBuffer);
            // The stamper writes to a throwaway MemoryStream; it is created only to read the
            // AcroFields names.
            var acroFields = new iTextSharp.text.pdf.PdfStamper(reader, new System.IO.MemoryStream()).AcroFields;
            foreach (var field in acroFields.Fields) {
                maskFields.Add(field.Key);
            }
            return maskFields;
        }
    }
}
