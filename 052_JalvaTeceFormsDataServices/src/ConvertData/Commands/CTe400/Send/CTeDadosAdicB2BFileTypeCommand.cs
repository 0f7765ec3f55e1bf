/*
 * Adds a FileType attribute to the last B2B start tag already in the output by editing the
 * StringBuilder text. It must therefore run after CTeDadosAdicB2BCommand has written that tag. A
 * blank or whitespace-only field 1 leaves the output unchanged. The value is escaped with
 * SecurityElement.Escape before insertion.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Security;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDadosAdicB2BFileTypeCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        // Indices das propriedade
        private static readonly int _fileType = 1;

        public CTeDadosAdicB2BFileTypeCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var _tagsData = Data.Split(Separator);

            try
            {
                // IsNullOrWhiteSpace also skips a field holding only spaces.
                if (!string.IsNullOrWhiteSpace(_tagsData[_fileType]))
                {
                    var xmlResult = sb.ToString();
                    var oldSubstring = string.Empty;
                    var newSubstring = string.Empty;

                    // Bare form. Example: output ending "<B2B>data</B2B>" with value PDF has that
                    // suffix rewritten to "<B2B FileType="PDF">data</B2B>".
                    if (xmlResult.Contains("<B2B>"))
                    {
                        oldSubstring = xmlResult.Substring(xmlResult.LastIndexOf("<B2B>"));
                        newSubstring = oldSubstring.Replace("<B2B>", string.Format("<B2B FileType=\"{0}\">", SecurityElement.Escape(_tagsData[_fileType])));
                    }
                    else
                    {
                        // Attributed form: the existing attributes are kept and FileType is
                        // inserted right after "<B2B". If neither form is present, LastIndexOf
                        // returns -1, Substring throws, and the general catch logs it.
                        oldSubstring = xmlResult.Substring(xmlResult.LastIndexOf("<B2B "));
                        newSubstring = string.Format("<B2B FileType=\"{0}\" ", SecurityElement.Escape(_tagsData[_fileType])) + oldSubstring.Substring("<B2B".Length);
                    }

                    // The old suffix runs from the chosen start tag to the end of the builder.
                    sb.Replace(oldSubstring, newSubstring);
                }
            }
            catch (IndexOutOfRangeException iEx)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.DadosAdicB2BFileType, "<B2B>", "", "Faltou campos necessários", iEx.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.DadosAdicB2BFileType, "<B2B>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
