using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    /// <summary>
    /// Writes the ICMSUFDest element; every index from 1 to 9 is read directly, so a line needs at
    /// least 10 fields even for the optional tags.
    /// </summary>
    public class NFeDetImpostoICMSUFDestCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int vBCUFDest = 1;
        private static readonly int vBCFCPUFDest = 2;
        private static readonly int pFCPUFDest = 3;
        private static readonly int pICMSUFDest = 4;
        private static readonly int pICMSInter = 5;
        private static readonly int pICMSInterPart = 6;
        private static readonly int vFCPUFDest = 7;
        private static readonly int vICMSUFDest = 8;
        private static readonly int vICMSUFRemet = 9;

        public NFeDetImpostoICMSUFDestCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// Execute the command
        /// </summary>
        /// <param name="sb">Holds the XML result of transformation</param>
        public void Execute(StringBuilder sb)
        {
            // The opening tag is written before the try and closed in finally, so a missing field
            // leaves a partial but closed element.
            using (var reader = new StringReader(Data))
            {
                sb.Append("<ICMSUFDest>");

                var line = reader.ReadLine();
                var value = line.Split(Separator);

                try
                {
                    // Valor da BC do ICMS na UF de destino 
                    AddTag("vBCUFDest", value[vBCUFDest], sb, NotaDetImpostoICMSUFDest, "<ICMSUFDest>");
                    // Valor da BC do FCP na UF de destino 
                    AddOptionalTag("vBCFCPUFDest", value[vBCFCPUFDest], sb);
                    // Percentual adicional inserido na alíquota interna da UF de destino, relativo ao Fundo de Combate à Pobreza (FCP) 
                    AddOptionalTag("pFCPUFDest", value[pFCPUFDest], sb);
                    // Alíquota interna da UF de destino 
                    AddTag("pICMSUFDest", value[pICMSUFDest], sb, NotaDetImpostoICMSUFDest, "<ICMSUFDest>");
                    // Alíquota interestadual das UF envolvidas 
                    AddTag("pICMSInter", value[pICMSInter], sb, NotaDetImpostoICMSUFDest, "<ICMSUFDest>");
                    // Required like its neighbours; a missing field here stops output before the
                    // FCP and partilha values.
                    AddTag("pICMSInterPart", value[pICMSInterPart], sb, NotaDetImpostoICMSUFDest, "<ICMSUFDest>");
                    // Valor do ICMS relativo ao Fundo de Combate à Pobreza (FCP) 
                    AddOptionalTag("vFCPUFDest", value[vFCPUFDest], sb);
                    // Valor do ICMS de partilha para a UF do destinatário 
                    AddTag("vICMSUFDest", value[vICMSUFDest], sb, NotaDetImpostoICMSUFDest, "<ICMSUFDest>");
                    // Valor do ICMS de partilha para a UF do remetente 
                    AddTag("vICMSUFRemet", value[vICMSUFRemet], sb, NotaDetImpostoICMSUFDest, "<ICMSUFDest>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // The first missing index ends the conversion; later tags are not written.
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMSUFDest, "<ICMSUFDest>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMSUFDest, "<ICMSUFDest>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</ICMSUFDest>");
                }
            }
        }
    }
}
