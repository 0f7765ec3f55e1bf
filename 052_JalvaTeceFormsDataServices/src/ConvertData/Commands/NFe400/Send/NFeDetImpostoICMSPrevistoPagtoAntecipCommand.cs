/*
 * Turns the first line of Data into an ICMSPrevistoPagtoAntecip XML element and appends it to the
 * caller's StringBuilder, taking vICMSPrevisto from the second column of the separated record.
 * Failures inside the element are reported to Engine as TransformError entries instead of being
 * thrown. The closing tag is written in finally, so the element is closed even after an error.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoICMSPrevistoPagtoAntecipCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Column position in the split record; column 0 is never read.
        /// </summary>
        private static readonly int vICMSPrevisto = 1;

        public NFeDetImpostoICMSPrevistoPagtoAntecipCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// Execute the command
        /// </summary>
        /// <param name="sb">Holds the XML result of transformation</param>
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<ICMSPrevistoPagtoAntecip>");

                // Only the first line is used, and Split runs before try, so empty Data gives a
                // null line whose Split throws out of Execute after the opening tag was written.
                var line = reader.ReadLine();
                var value = line.Split(Separator);

                try
                {
                    AddTag("vICMSPrevisto", value[vICMSPrevisto], sb, NotaDetImpostoICMSPrevistoPagtoAntecip, "<ICMSPrevistoPagtoAntecip>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMSPrevistoPagtoAntecip, "<ICMSPrevistoPagtoAntecip>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMSPrevistoPagtoAntecip, "<ICMSPrevistoPagtoAntecip>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</ICMSPrevistoPagtoAntecip>");
                }
            }
        }
    }
}
