/*
 * Adds a FileType attribute to the B2B element already in the builder, so it must run after the
 * command that wrote that element. It takes the text from the last B2B start tag to the end,
 * inserts the attribute after the element name, and swaps that tail back with
 * StringBuilder.Replace. A blank or whitespace field 1 leaves the builder unchanged.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDadosAdicB2BFileTypeCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the file type value in the split record.
        /// </summary>
        private static readonly int _fileType = 1;

        public CTeDadosAdicB2BFileTypeCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] dados = Data.Split(Separator);

            try
            {
                if (!string.IsNullOrWhiteSpace(dados[_fileType]))
                {
                    string currentValue = sb.ToString();
                    string currentB2bTag = String.Empty;
                    string valueToReplace = String.Empty;

                    // A bare "<B2B>" means no attributes yet; otherwise the tag already carries
                    // one, such as Type. Tail "<B2B>abc</B2B>" with field "PDF" becomes "<B2B
                    // FileType=\"PDF\">abc</B2B>".
                    if (currentValue.Contains("<B2B>"))
                    {
                        currentB2bTag = currentValue.Substring(currentValue.LastIndexOf("<B2B>"));
                        valueToReplace = currentB2bTag.Replace("<B2B>", String.Format("<B2B FileType=\"{0}\">", dados[_fileType]));
                    }
                    else
                    {
                        // If neither start tag is present, LastIndexOf returns -1, Substring
                        // throws, and the general catch records the error.
                        currentB2bTag = currentValue.Substring(currentValue.LastIndexOf("<B2B "));
                        valueToReplace = currentB2bTag.Replace("<B2B ", String.Format("<B2B FileType=\"{0}\" ", dados[_fileType]));
                    }

                    sb.Replace(currentB2bTag, valueToReplace);
                }
            }
            catch (IndexOutOfRangeException up)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTeSimp400.DadosAdicB2BFileType, "<B2B>", "", "Faltou campos necessários", up.Message));
            }
            catch (Exception e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTeSimp400.DadosAdicB2BFileType, "<B2B>", "", "Erro não identificado", e.Message));
            }
        }

    }
}
