/*
 * Builds a gRed element with pRedAliq and pAliqEfet from fields 1 and 2 of the line. The XML
 * matches NFeDetImpostogIBSCBSgIBSMungRedCommand, and only the NotaDetImpostogIBSCBSgIBSUFgRed
 * constant passed to AddTag and TransformError differs. Errors become TransformError entries
 * through Engine.CreateError, and the closing tag is always appended.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostogIBSCBSgIBSUFgRedCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line. Index 0 is not read, so a complete line needs at least
        /// three fields.
        /// </summary>
        private static readonly int pRedAliq = 1;
        private static readonly int pAliqEfet = 2;

        public NFeDetImpostogIBSCBSgIBSUFgRedCommand(string data) : base(data) { }
        public void Execute(StringBuilder sb)
        {

            using (System.IO.StringReader yc = new System.IO.StringReader(this.Data))
            {
                sb.Append("<gRed>");
                string[] args = yc.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    // Fields are written in order. If pAliqEfet is missing, pRedAliq stays in the
                    // output before the error is logged.
                    AddTag("pRedAliq", args[pRedAliq], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUFgRed, "<gRed>");
                    AddTag("pAliqEfet", args[pAliqEfet], sb, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUFgRed, "<gRed>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUFgRed, "<gRed>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUFgRed, "<gRed>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // The finally block keeps <gRed> balanced even when args[2] throws.
                    sb.Append("</gRed>");
                }
            }
        }
    }
}
