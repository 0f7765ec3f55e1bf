/*
 * Emits a <gMonoRet> element whose only child, vCBSMonoRet, is field 1 of the first line of Data,
 * passed to AddTag under NotaDetImpostogCBSMonoAdValoremgMonoRet. Any exception from the try is
 * recorded on Engine as a TransformError with NumberLine instead of propagating. The closing tag
 * is appended in finally.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogCBSMonoAdValoremgMonoRetCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        static readonly int vCBSMonoRet = 1;

        public NFeDetImpostogCBSMonoAdValoremgMonoRetCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<gMonoRet>");

                String[] linha = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("vCBSMonoRet", linha[vCBSMonoRet], sb, NotaDetImpostogCBSMonoAdValoremgMonoRet, "<gMonoRet>");
                }
                catch (IndexOutOfRangeException i)
                {
                    // Example: a line with no separator splits into one field, so linha[1] throws
                    // before any tag is added; the element is written empty and this error is
                    // recorded.
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogCBSMonoAdValoremgMonoRet, "<gMonoRet>", string.Empty, "Faltou campos necessários", i.Message));
                }
                catch (Exception e)
                {

                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogIBSMonoAdRemgMonoPadrao, "<gMonoRet>", string.Empty, "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</gMonoRet>");
                }
            }
        }
    }
}
