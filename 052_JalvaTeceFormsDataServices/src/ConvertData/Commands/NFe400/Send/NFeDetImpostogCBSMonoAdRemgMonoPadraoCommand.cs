/*
 * Converts the first line of Data into a <gMonoPadrao> element with qBCMono, adRemCBS and vCBSMono
 * children, taken from fields 1 to 3 and passed to AddTag under
 * NotaDetImpostogCBSMonoAdRemgMonoPadrao. A line too short for index 3, or any other exception
 * from the AddTag calls, is recorded on Engine as a TransformError carrying NumberLine. The
 * finally block appends the closing tag so the element stays paired.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogCBSMonoAdRemgMonoPadraoCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        static readonly int qBCMono = 1;
        static readonly int adRemCBS = 2;
        static readonly int vCBSMono = 3;

        public NFeDetImpostogCBSMonoAdRemgMonoPadraoCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<gMonoPadrao>");

                String[] linha = sr.ReadLine().Split(Separator);

                try
                {
                    AddTag("qBCMono", linha[qBCMono], sb, NotaDetImpostogCBSMonoAdRemgMonoPadrao, "<gMonoPadrao>");
                    AddTag("adRemCBS", linha[adRemCBS], sb, NotaDetImpostogCBSMonoAdRemgMonoPadrao, "<gMonoPadrao>");
                    AddTag("vCBSMono", linha[vCBSMono], sb, NotaDetImpostogCBSMonoAdRemgMonoPadrao, "<gMonoPadrao>");
                }
                catch (IndexOutOfRangeException i)
                {
                    // Example: a three-field line has indices 0 to 2, so linha[vCBSMono] throws
                    // after the qBCMono and adRemCBS calls have run; this error is recorded before
                    // the closing tag is added.
                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogCBSMonoAdRemgMonoPadrao, "<gMonoPadrao>", string.Empty, "Faltou campos necessários", i.Message));
                }
                catch (Exception e)
                {

                    this.Engine.CreateError(new TransformError(this.NumberLine, NotaDetImpostogCBSMonoAdRemgMonoPadrao, "<gMonoPadrao>", string.Empty, "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</gMonoPadrao>");
                }
            }
        }
    }
}
