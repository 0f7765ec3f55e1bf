/*
 * Adds a FileType attribute to a B2B opening tag that an earlier command has already written into
 * the builder, so a B2B line must be processed before this one. It takes field 1 of the line,
 * finds the last B2B opening tag in the text built so far and rewrites it in place. A blank or
 * whitespace field 1 leaves the builder unchanged.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSDadosAdicB2BFileTypeCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        static readonly int _fileType = 1;

        public CTeOSDadosAdicB2BFileTypeCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var head = Data.Split(Separator);
            try
            {
                if (!string.IsNullOrWhiteSpace(head[_fileType]))
                {
                    var txt = sb.ToString();
                    string busca = string.Empty;
                    string substitui = string.Empty;
                    // The bare "<B2B>" form is tried first; otherwise the tag is expected to
                    // already carry attributes. Example: a builder ending in "<B2B>x</B2B>" with
                    // field 1 "PDF" becomes "<B2B FileType="PDF">x</B2B>".
                    if (txt.Contains("<B2B>"))
                    {
                        busca = txt.Substring(txt.LastIndexOf("<B2B>"));
                        substitui = busca.Replace("<B2B>", string.Format("<B2B FileType=\"{0}\">", head[_fileType]));
                    }
                    else
                    {
                        // If no "<B2B " exists either, LastIndexOf gives -1, Substring throws
                        // ArgumentOutOfRangeException, and the general catch records an
                        // unidentified error.
                        busca = txt.Substring(txt.LastIndexOf("<B2B "));
                        substitui = busca.Replace("<B2B ", string.Format("<B2B FileType=\"{0}\" ", head[_fileType]));
                    }
                    sb.Replace(busca, substitui);
                }
            }
            catch (IndexOutOfRangeException ioore)
            {
                Engine.CreateError(new TransformError(NumberLine, DadosAdicB2BFileType, "<B2B>", "", "Faltou campos necessários", ioore.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, DadosAdicB2BFileType, "<B2B>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
