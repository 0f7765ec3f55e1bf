/*
 * Adds a FileType attribute to the most recently written B2B opening tag by rewriting text already
 * in the builder, so it must run after the B2B command has appended that tag. When field 1 is
 * blank or whitespace, the builder is left untouched.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSDadosAdicB2BFileTypeCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        static readonly int _fileType = 1;

        public CTeOSDadosAdicB2BFileTypeCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var line = Data.Split(Separator);

            try
            {
                if (!String.IsNullOrWhiteSpace(line[_fileType]))
                {
                    var tmp = sb.ToString();
                    var toReplace = String.Empty;
                    var withString = String.Empty;

                    // If a plain <B2B> appears anywhere in the output, the tail from its last
                    // occurrence is rewritten; for example ...<B2B>abc</B2B> with field 1 PDF
                    // becomes ...<B2B FileType="PDF">abc</B2B>.
                    if (tmp.Contains("<B2B>"))
                    {
                        toReplace = tmp.Substring(tmp.LastIndexOf("<B2B>"));
                        withString = toReplace.Replace("<B2B>", String.Format("<B2B FileType=\"{0}\">", line[_fileType]));
                    }
                    else
                    {
                        // Otherwise the opening tag is expected to carry attributes; if no "<B2B "
                        // exists either, LastIndexOf returns -1, Substring throws, and the
                        // catch-all reports it as unidentified.
                        toReplace = tmp.Substring(tmp.LastIndexOf("<B2B "));
                        withString = toReplace.Replace("<B2B ", String.Format("<B2B FileType=\"{0}\" ", line[_fileType]));
                    }
                    sb.Replace(toReplace, withString);
                }
            }
            catch (IndexOutOfRangeException ioex)
            {
                this.Engine.CreateError(new TransformError(NumberLine, DadosAdicB2BFileType, "<B2B>", "", "Faltou campos necessários", ioex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(NumberLine, DadosAdicB2BFileType, "<B2B>", "", "Erro não identificado", ex.Message));
            }

        }
    }
}
