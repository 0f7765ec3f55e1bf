/*
 * Adds a FileType attribute to the most recent B2B opening tag already in the buffer. It edits
 * text that CTeDadosAdicB2BCommand wrote, so that command has to run first. A blank or whitespace
 * field 1 leaves the buffer unchanged.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeDadosAdicB2BFileTypeCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        static readonly int _fileType = 1;

        public CTeDadosAdicB2BFileTypeCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var dadosarray = Data.Split(Separator);
            try
            {
                if (!string.IsNullOrWhiteSpace(dadosarray[_fileType]))
                {
                    var r = sb.ToString();
                    string textoAAlterar = string.Empty;
                    string textoNovo = string.Empty;
                    // A bare B2B tag anywhere in the buffer takes this branch. The text from its
                    // last occurrence to the end is rewritten. For example, <B2B>x</B2B> with PDF
                    // becomes <B2B FileType="PDF">x</B2B>.
                    if (r.Contains("<B2B>"))
                    {
                        textoAAlterar = r.Substring(r.LastIndexOf("<B2B>"));
                        textoNovo = textoAAlterar.Replace("<B2B>", $"<B2B FileType=\"{dadosarray[_fileType]}\">");
                    }
                    else
                    {
                        // The tag already has attributes, so FileType goes right after the name:
                        // <B2B Type="A">x becomes <B2B FileType="PDF" Type="A">x. With no B2B tag
                        // at all, LastIndexOf gives -1, Substring throws, and the generic handler
                        // logs it.
                        textoAAlterar = r.Substring(r.LastIndexOf("<B2B "));
                        textoNovo = $"<B2B FileType=\"{dadosarray[_fileType]}\" " + textoAAlterar.Substring("<B2B".Length);
                    }
                    sb.Replace(textoAAlterar, textoNovo);
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicB2BFileType, "<B2B>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicB2BFileType, "<B2B>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
